/*
 * Checks the two audio components. GTSoundManager should survive from the menu into a race as one
 * instance, cycle countdown beeps on repeated calls and keep clips silent under the mute
 * preferences. SoundController is built by hand with named clips to check play, pause, resume and
 * volume, then checked again after the Music and Sound preferences are set to 0.
 */
using UnityEngine;
using Xunit;

public class SoundTests : Play
{
    [Fact]
    public void GameSounds_OneManagerSurvivesLoadsAndHonoursMuteValues()
    {
        Menu();
        GTSoundManager sound = GTSoundManager.instance_;
        Race();
        Assert.True(sound);
        // Loading the race scene must not replace the manager created in the menu.
        Assert.Same(sound, GTSoundManager.instance_);
        Assert.Equal("RaceMusic", Music.clip.name);
        string[] ticks = new string[4];
        for (int i = 0; i < ticks.Length; i++)
        {
            // Stopping first makes isPlaying reflect only the new beep; the fourth call wraps back
            // to Beep1.
            sound.StopSound();
            sound.PlayMusic(GTSoundManager.SoundName.CountDownSFX);
            ticks[i] = Fx.isPlaying ? Fx.clip.name : "-";
        }
        Assert.Equal(new[] { "Beep1", "Beep2", "Beep3", "Beep1" }, ticks);
        // With both mute keys at 1, the next calls still assign clips but are expected not to play
        // them.
        PlayerPrefs.SetInt(Constants.kKEYISMUSICMUTE, 1);
        PlayerPrefs.SetInt(Constants.kKEYISSOUNDMUTE, 1);
        sound.StopMusic();
        sound.StopSound();
        Assert.False(Music.isPlaying);
        sound.PlayMusic(GTSoundManager.SoundName.MMMUSIC);
        sound.PlayMusic(GTSoundManager.SoundName.GameOverSFX);
        Assert.Equal(("MenuMusic", false), (Music.clip.name, Music.isPlaying));
        Assert.Equal(("GameOver", false), (Fx.clip.name, Fx.isPlaying));
    }

    [Fact]
    public void SoundController_HonoursMusicAndSoundSettings()
    {
        SoundController sound = null;
        Host.Build(() =>
        {
            sound = Scenes.Add<SoundController>("Sound");
            sound.gameObject.AddComponent<AudioSource>();
            sound.audioSourceBG = Scenes.Add<AudioSource>("Background");
            sound.audioSourceSuccess = Scenes.Add<AudioSource>("Success");
            sound.bgMainMenu = new AudioClip("Menu", 60f);
            sound.bgGameplay = new AudioClip("Race", 60f);
            sound.normalBtn = new AudioClip("Button", 1f);
            sound.playBtn = new AudioClip("Play", 1f);
            sound.success = new AudioClip("Success", 1f);
        });
        Host.Frame();
        // Button clicks use the controller's own AudioSource, added during the build.
        AudioSource button = sound.GetComponent<AudioSource>(), background = sound.audioSourceBG;
        sound.playBGMainMenu();
        Assert.Equal(("Menu", true), (background.clip.name, background.isPlaying));
        sound.pauseBGSound();
        Assert.False(background.isPlaying);
        sound.resumeBGSound();
        Assert.True(background.isPlaying);
        sound.setBGSound(0.3f);
        Assert.Equal(0.3f, background.volume);
        sound.normalBtnSound();
        Assert.Equal(("Button", true), (button.clip.name, button.isPlaying));
        sound.successSound();
        // The success and play-button clips share the audioSourceSuccess source.
        Assert.Equal("Success", sound.audioSourceSuccess.clip.name);
        sound.playBtnSound();
        Assert.Equal("Play", sound.audioSourceSuccess.clip.name);

        // With Music and Sound at 0, gameplay music is not loaded, so the Menu clip stays paused;
        // neither the button nor the success sound plays, and the success source still holds Play.
        PlayerPrefs.SetInt("Music", 0);
        PlayerPrefs.SetInt("Sound", 0);
        sound.pauseBGSound();
        button.Stop();
        sound.playBGGamePlay();
        sound.resumeBGSound();
        sound.normalBtnSound();
        sound.successSound();
        Assert.Equal(("Menu", false), (background.clip.name, background.isPlaying));
        Assert.False(button.isPlaying);
        Assert.Equal("Play", sound.audioSourceSuccess.clip.name);
    }
}
