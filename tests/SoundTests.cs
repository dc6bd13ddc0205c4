using UnityEngine;
using Xunit;

public class SoundTests : GameTest
{
    [Fact]
    public void SoundButtonFlipsMusicPrefShowsItsChildAndMutesEffects()
    {
        Start();
        Load("TeamSelection");

        Run("click SoundButton");
        Assert.Equal(1, PlayerPrefs.GetInt("musicOn"));
        Assert.False(Find("SoundOn").activeSelf);
        Assert.True(Find("SoundOff").activeSelf);
        Assert.All(SoundManagaer._obj.gameSFX, s => Assert.True(s.mute));

        Run("click SoundButton");
        Assert.Equal(0, PlayerPrefs.GetInt("musicOn"));
        Assert.True(Find("SoundOn").activeSelf);
        Assert.All(SoundManagaer._obj.gameSFX, s => Assert.False(s.mute));
    }

    [Fact]
    public void AwakeReadsTheMusicPref()
    {
        PlayerPrefs.SetInt("musicOn", 1);
        Start();
        Load("TeamSelection");

        Assert.True(Find("SoundOff").activeSelf);
        Assert.All(SoundManagaer._obj.gameSFX, s => Assert.True(s.mute));
    }

    [Fact]
    public void IntroMusicFollowsTheRemoteDefaultAndEffectsPlayStopAndMute()
    {
        StartOnline();
        var sound = SoundManagaer._obj;

        sound.PlayIntroMusic();
        Assert.Equal("IntroMusic2", sound.gameSFX[0].clip.name);
        sound.PlaySixHitSound();
        sound.PlayBowledSound();
        Assert.True(sound.gameSFX[0].isPlaying && sound.gameSFX[5].isPlaying && sound.gameSFX[3].isPlaying && sound.gameSFX[4].isPlaying);

        sound.StopAllSounds();
        Assert.All(sound.gameSFX, s => Assert.False(s.isPlaying));
        sound.MuteIntroMusic(false);
        Assert.True(sound.gameSFX[0].mute);
    }

    [Fact]
    public void IntroMusicIsTheFirstClipWithoutRemoteSettings()
    {
        Start();
        SoundManagaer._obj.PlayIntroMusic();
        Assert.Equal("IntroMusic1", SoundManagaer._obj.gameSFX[0].clip.name);
    }
}
