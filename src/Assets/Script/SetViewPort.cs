/*
 * Stores the world-space position of the screen's top-right corner in GameManager's SCREEN_SIZE.
 */
using UnityEngine;

public class SetViewPort : MonoBehaviour
{

    private void Start()
    {
        GameManager._obj.SCREEN_SIZE = GetComponent<Camera>().ScreenToWorldPoint(new Vector2(Screen.width,Screen.height));
       
        Debug.Log("GameManager._obj.SCREEN_SIZE   :  "+GameManager._obj.SCREEN_SIZE);
    }
}
