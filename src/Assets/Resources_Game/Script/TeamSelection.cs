/*
 * On Start, registers itself as the static instance, finds TeamContainerNew by name, shows or
 * hides the banner based on a ThirdParties flag, and gives soundContainer to the sound singleton
 * so its icons match the saved setting.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class TeamSelection : MonoBehaviour
{
    public static TeamSelection _obj;

    private GameObject TeamContainer;
    private int teamCounter;
    public GameObject soundContainer;
    private string[] teamName = new string[] { "MI","CSK","KKR","RCB","RR","DD","KXIP","SRH"};
    private float mouseDelta,SwipeSensitivity = 20.0f;
    private float lastMousePosition;
    private bool b_isSwiped;
    private void Start() {
        _obj = this;
        TeamContainer = GameObject.Find("TeamContainerNew");

        if (ThirdParties.i.isBannerActiveOutgame == 1) {
            ThirdParties.i.ShowBanner();
        } else {
            ThirdParties.i.HideBanner();
        }
        // This must come before the toggle, since toggleSoundButton does nothing while
        // soundHandler is null.
        SoundManagaer._obj.soundHandler = soundContainer;
        SoundManagaer._obj.toggleSoundButton();
        Time.timeScale = 1.0f;
    }
   
}
