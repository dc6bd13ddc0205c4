/*
 * Keeps one audio controller alive across scene loads and stores the sound on/off choice in the
 * PlayerPrefs key "musicOn", where 0 means on and 1 means off. soundOnOff flips that stored value
 * and the cached flag. toggleSoundButton then copies the flag onto the two child icons of
 * whichever soundHandler a scene has assigned, and mutes or unmutes every gameSFX source. Each
 * Play method starts fixed gameSFX indexes, so the array order set in the Inspector decides which
 * sound each call makes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SoundManagaer : MonoBehaviour 
{
    /// <summary>
    /// Set by the first instance to wake; any later copy destroys its own GameObject, so scenes
    /// reach the surviving one through this field.
    /// </summary>
    public static SoundManagaer _obj;

    public GameObject soundHandler;
    public AudioSource[] gameSFX;
    public AudioClip[] gameMusicClips;

    private bool isSoundOn;

    void Awake()
    {
        //Object already Instantiated So Destroy this current object
        if (_obj) {
            Destroy(this.gameObject);
        } else {
            _obj = this;
            DontDestroyOnLoad(this);
        }


        // A missing key reads as 0, so a first launch starts with sound on; any other stored value
        // leaves isSoundOn at its default of false.
        if (PlayerPrefs.GetInt("musicOn") == 0)
        {
            //Make sound true (I.e: Sound Button On)
            isSoundOn = true;
        }
    }


    public void soundOnOff()
    {

        // Example: stored 0 becomes 1 and isSoundOn becomes false, so the off icon shows and all
        // sources mute.
        if (PlayerPrefs.GetInt("musicOn") == 0)
        {
            PlayerPrefs.SetInt("musicOn", 1);
            isSoundOn = false;
        }
        else
        {
            PlayerPrefs.SetInt("musicOn", 0);
            isSoundOn = true;
        }
        toggleSoundButton();
    }

    void EnableSoundHandler()
    { 
        toggleSoundButton();
    }

    public void toggleSoundButton()
    {
        // While no scene has assigned soundHandler, this does nothing, including the muting below.
        if (soundHandler != null)
        {
            if (isSoundOn)
            {
                soundHandler.transform.GetChild(0).gameObject.SetActive(true);
                soundHandler.transform.GetChild(1).gameObject.SetActive(false);
            }
            else {
                soundHandler.transform.GetChild(0).gameObject.SetActive(false);
                soundHandler.transform.GetChild(1).gameObject.SetActive(true);
            }

            for (int i = 0; i < gameSFX.Length; i++)
            {
                gameSFX[i].mute = (!isSoundOn);
            }

        }
    }

    /// <summary>
    /// The parameter hides the field; only source 0 changes, and the saved setting is left alone.
    /// </summary>
    public void MuteIntroMusic(bool isSoundOn)
    {
        gameSFX[0].mute = (!isSoundOn);
    }

    public void StopAllSounds()
    {
        for (int i = 0; i < gameSFX.Length; i++)
        {
            gameSFX[i].Stop();
        }
    }

    public void StopIntroMusic()
    {
        gameSFX[0].Stop();
    }

    /// <summary>
    /// Playes the intro music.
    /// </summary>
    public void PlayIntroMusic()
    {
        // A missing "DEFAULT" key reads as 0 and picks clip 0; any other value picks clip 1 with a
        // lower spatial blend.
        if(PlayerPrefs.GetInt("DEFAULT") == 0)
        {
            gameSFX[0].clip = gameMusicClips[0];
            gameSFX[0].spatialBlend = 0.35f;
        }
        else
        {
            gameSFX[0].clip = gameMusicClips[1];
            gameSFX[0].spatialBlend = 0.25f;
        }
        
        gameSFX[0].Play();
    }

    public void PlayBallHitSound()
    {
        gameSFX[2].Play();
    }

    public void PlayBowledSound()
    {
        gameSFX[3].Play();
        gameSFX[4].Play();
    }

    public void PlaySixHitSound()
    {
        gameSFX[5].Play();
    }

    public void PlayMileStoneSound()
    {
        gameSFX[6].Play();
    }

    public void PlayCrowdSound()
    {
        gameSFX[7].Play();
    }
}
