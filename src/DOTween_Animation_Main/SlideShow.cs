/*
 * Cycles sprites on one object with a back-and-forth slide. ForwardTween advances the index, sets
 * the sprite and moves the object to x 0. When that finishes, SlideShowCompleted waits five
 * seconds and then calls ReverseTween, which moves it to x 3. After that, ForwardTween runs again.
 * b_playForward is flipped by each tween and records which one just finished.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
public class SlideShow : MonoBehaviour
{
    public Sprite[] _sprites;
    private int index;
    private int max;
    public GameObject currentObj;
    private GameObject nextObj;
    private bool b_playForward;
	private bool b_delay;


    private void Start()
    {
        max = _sprites.Length;
        ForwardTween();

        // Places the object at x 5 and sets scale 1.78 at once through a zero-length tween.
        currentObj.transform.position = new Vector2(5.0f,currentObj.transform.position.y);
        currentObj.transform.DOScale(new Vector2(1.78f, 1.78f) , 0.0f);
    }
    public void SlideShowCompleted(GameObject currentObject)
    {
        currentObj = currentObject;
        if (b_playForward)
        {
            Invoke("ReverseTween", 5.0f);
        }
        else
        {
            Invoke("ForwardTween", 0.0f);
        }
    }
    private void ForwardTween() {
        // The index increases before it is used, so with three sprites the order shown is 1, 2, 0,
        // 1.
        index++;
        if (index >= max) {
            index = 0;
        }
        currentObj.GetComponent<SpriteRenderer>().sprite = _sprites[index];
        b_playForward = !b_playForward;
        currentObj.transform.DOMoveX(0.0f, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
        {
            SlideShowCompleted(currentObj);
        });
    }

    private void ReverseTween()
    {
        b_playForward = !b_playForward;
        currentObj.transform.DOMoveX(3.0f, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
        {
            SlideShowCompleted(currentObj);
        });
    }


}
