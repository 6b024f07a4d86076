/*
 * Drives the MainMenu scene's buttons and sliders, and checks what they write to prefs, the
 * quality level, the audio mixers and the active scene. Click and Slide report whether the control
 * took the input. A closed menu's controls refuse it, and a newly opened menu starts taking input
 * only after a frame. Each test starts with the scene loaded and one frame run.
 */
using System.Linq;
using Gamestrap;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class MenuTests : EngineTest
{
    public MenuTests() => Load(ESceneNames.MainMenu);

    static void OpenSettings()
    {
        Assert.True(Click("Settings Button"));
        Frames(1);
    }

    [Fact]
    public void OneMenuAtATimeTakesInputOnlyWhenOpenAndPlayLoadsGameplay()
    {
        Assert.True(IsOpen("Main Menu"));
        // Settings is closed, so its back button refuses the click.
        Assert.False(Click("Settings Back Button"));
        Assert.True(Click("Settings Button"));
        // Opening settings closes the main menu at once, but the settings menu takes no input
        // until a frame has run.
        Assert.False(Get<Menu>("Main Menu").IsOpen);
        Assert.False(Click("Reset Settings Button"));
        Frames(1);
        Assert.True(IsOpen("Settings Menu"));
        Assert.False(IsOpen("Main Menu"));
        Assert.True(Click("Settings Back Button"));
        Frames(1);
        Assert.True(Click("Play Button"));
        // Play switches the active scene to Gameplay and unloads the menu's objects.
        Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("Player"));
        Assert.Null(GameObject.Find("Main Menu"));
    }

    [Fact]
    public void HighScoresAreShownAndZeroedWhenTheResetObjectStarts()
    {
        Assert.Equal("HIGH SCORE: 0", Get<Text>("High Score Text").text);
        // On a fresh start the menu shows 0, and every slot up to HighScore3 has been written.
        Assert.True(PlayerPrefs.HasKey("HighScore3"));
        for (int i = 0; i < 4; i++) PlayerPrefs.SetInt("HighScore" + i, 40 - i);
        PlayerPrefs.SetInt("Cash", 7);
        // Reloading makes the menu read the four slots again, best first, along with the cash.
        Load(ESceneNames.MainMenu);
        Assert.Equal("HIGH SCORE: 40", Get<Text>("High Score Text").text);
        Assert.Equal("7", Get<Text>("Cash Text").text);
        Assert.Equal(new[] { "40", "39", "38", "37" }, Enumerable.Range(0, 4).Select(i => Get<Text>("High Score " + i).text));
        Assert.True(Click("High Scores Button"));
        Frames(1);
        Assert.True(Click("Reset High Scores Button"));
        Frames(1);
        // Reset zeroes all four slots.
        Assert.All(Enumerable.Range(0, 4), i => Assert.Equal(0, PlayerPrefs.GetInt("HighScore" + i)));
    }

    [Fact]
    public void VolumeReachesTheMixersOnlyUnmutedAndMuteRestoresTheSavedVolume()
    {
        OpenSettings();
        Assert.True(Slide("Volume Slider", -20f));
        // While unmuted, the slider's -20 dB reaches both mixers.
        Assert.Equal((-20f, -20f), Mixers());
        Assert.True(Click("Mute Button"));
        // Muting puts both mixers at -80 dB.
        Assert.Equal((-80f, -80f), Mixers());
        Assert.Equal("Muted", Get<Image>("Mute Button").sprite.name);
        Slide("Volume Slider", -10f);
        Assert.Equal((-80f, -80f), Mixers());
        // While muted, a slide is saved to MasterVolume but the mixers stay at -80. Unmuting then
        // applies the saved -10.
        Assert.Equal(-10f, PlayerPrefs.GetFloat("MasterVolume"));
        Click("Mute Button");
        Assert.Equal((-10f, -10f), Mixers());
        Assert.Equal("Unmuted", Get<Image>("Mute Button").sprite.name);
        var sound = Get<AudioSource>("Mute Button");
        Assert.Equal(new[] { "Click", "Click" }, sound.played.Select(clip => clip.name));
        // Each Mute click plays Click through the ButtonSound's mixer group.
        Assert.Same(Get<ButtonSound>("Mute Button").mixerGroup, sound.outputAudioMixerGroup);
        Click("Mute Button");
        Load(ESceneNames.MainMenu);
        // Mute is saved too: after a reload the mixers come up at -80 and the icon shows Muted.
        Assert.Equal((-80f, -80f), Mixers());
        Assert.Equal("Muted", Get<Image>("Mute Button").sprite.name);
    }

    [Fact]
    public void QualitySlidersPickTheLevelAtStartAndResetPutsTheDefaultsBack()
    {
        OpenSettings();
        Slide("Graphics Slider", 3f);
        Slide("Shadows Slider", 2f);
        Slide("Volume Slider", -30f);
        Click("Mute Button");
        Load(ESceneNames.MainMenu);
        // Shadows 2 and graphics 3 read back as level MSHG: M for 2, H for 3, with shadows first.
        Assert.Equal("MSHG", QualitySettings.names[QualitySettings.GetQualityLevel()]);
        Assert.Equal(3f, Get<Slider>("Graphics Slider").value);
        OpenSettings();
        Assert.True(Click("Reset Settings Button"));
        Assert.Equal(0f, Get<Slider>("Volume Slider").value);
        Assert.Equal(0f, PlayerPrefs.GetFloat("MasterVolume"));
        Assert.Equal(0, PlayerPrefs.GetInt("IsMuted"));
        Assert.Equal("Unmuted", Get<Image>("Mute Button").sprite.name);
        Assert.Equal(0f, Mixers().Item1);
        // Reset restores volume 0, unmuted, and the defaults of graphics 2 and shadows 1.
        Assert.Equal((2, 1), (PlayerPrefs.GetInt("GraphicsQuality"), PlayerPrefs.GetInt("ShadowsQuality")));
    }
}
