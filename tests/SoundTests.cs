using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests : GameTest
{
    [Fact]
    public void SoundButtonFlipsMusicPrefShowsItsChildAndMutesEffects()
    {
        SoundManagaer sound = null;
        Host.Build(() =>
        {
            sound = new GameObject("SoundManager").AddComponent<SoundManagaer>();
            sound.gameSFX = new[] { new GameObject("Music").AddComponent<AudioSource>(), new GameObject("Six").AddComponent<AudioSource>() };
            sound.soundHandler = new GameObject("SoundButton");
            new GameObject("On").transform.SetParent(sound.soundHandler.transform);
            new GameObject("Off").transform.SetParent(sound.soundHandler.transform);
        });

        sound.soundOnOff();

        Assert.Equal(1, PlayerPrefs.GetInt("musicOn"));
        Assert.False(sound.soundHandler.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(sound.soundHandler.transform.GetChild(1).gameObject.activeSelf);
        Assert.True(sound.gameSFX.All(s => s.mute));
    }
}
