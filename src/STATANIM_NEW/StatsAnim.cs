/*
 * Sets counter to Amount divided by 25 at start; for example, 100 gives 4.
 */
using UnityEngine;
using UnityEngine.UI;
public class StatsAnim : MonoBehaviour
{
    public float Amount;
    private float counter;
    void Start()
    {
        counter = Amount / 25;
    }


}
