/*
 * Checks the main menu through Play: best distance text, mixer volumes from saved prefs, the
 * settings screen, rewarded videos, rating, the leaderboard, the back key and the vibration
 * toggle. Some tests call Begin more than once to restart with another ADS_FILL value; by the
 * results checked, null lets a video complete, skip has it skipped and none has it fail to load.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// Reads a named parameter of the shared mixer, ignoring GetFloat's bool result.
    /// </summary>
    static float Mixer(string name)
    {
        Scenes.mixer.GetFloat(name, out float value);
        return value;
    }

    [Fact]
    public void MenuShowsBestDistanceAndAppliesSavedVolumes()
    {
        // Best distance 42.5 shows as 42.5m, and the saved musicVolume and soundVolume reach
        // MusicVolume and SFXVolume.
        Begin(() => { PlayerPrefs.SetFloat("MAX_DISTANCE", 42.5f); PlayerPrefs.SetFloat("musicVolume", -20); PlayerPrefs.SetFloat("soundVolume", -5); });
        Assert.Equal("42.5m", Text("BestDistance"));
        Assert.Equal(-20, Mixer("MusicVolume"));
        Assert.Equal(-5, Mixer("SFXVolume"));
    }

    [Fact]
    public void SettingsChangeTheMixerAtOnceSaveKeepsAndCloseRestores()
    {
        Begin(() => PlayerPrefs.SetFloat("musicVolume", -10));
        Do("click Settings");
        Assert.Equal(-10, Find<Slider>("Music").value);
        // Sliding changes the mixer at once, and closing without saving restores the saved -10.
        // SaveSettings stores -7, and the slider shows it when the screen reopens.
        Do("slide Music -30");
        Assert.Equal(-30, Mixer("MusicVolume"));
        Do("click CloseSettings");
        Assert.Equal(-10, Mixer("MusicVolume"));
        Assert.False(Shown("SettingScreen"));
        Do("click Settings", "slide Sound -7", "click SaveSettings");
        Assert.Equal(-7, PlayerPrefs.GetFloat("soundVolume"));
        Assert.Equal(-7, Mixer("SFXVolume"));
        Do("click Settings");
        Assert.Equal(-7, Find<Slider>("Sound").value);
    }

    [Fact]
    public void MenuVideoPaysCoinsOrSaysWhyNot()
    {
        Begin();
        // A watched video pays 500 coins and shows Congrats. With no fill or a skip only
        // VideoNotAvailable shows, and coins stay 0.
        Do("click VideoForCoins");
        Assert.Equal(500, Coins);
        Assert.True(Shown("Congrats"));
        Assert.Equal("500", Text("Coins"));

        Begin(adsFill: "none");
        Do("click VideoForCoins");
        Assert.True(Shown("VideoNotAvailable"));

        Begin(adsFill: "skip");
        Do("click VideoForCoins");
        Assert.True(Shown("VideoNotAvailable"));
        Assert.Equal(0, Coins);
    }

    [Fact]
    public void FreeCreditsPayForWatchedVideosOnly()
    {
        Begin();
        // CashVideo pays 500 and GoldVideo 300, 800 together. Skipped or unloaded videos bring a
        // Sorry! alert and pay nothing.
        Do("click Shop", "click CashVideo");
        Assert.Equal(500, Coins);
        Assert.Contains("500", Text("AlertMessage"));
        Do("click OK", "click Shop", "click GoldVideo");
        Assert.Equal(800, Coins);
        Assert.Contains("300 Gold Coins", Text("AlertMessage"));

        Begin(adsFill: "skip");
        Do("click Shop", "click CashVideo");
        Assert.Equal("Sorry!", Text("AlertTitle"));
        Assert.Contains("skipped", Text("AlertMessage"));

        Begin(adsFill: "none");
        Do("click Shop", "click GoldVideo");
        Assert.Equal("Sorry!", Text("AlertTitle"));
        Assert.Contains("failed to load", Text("AlertMessage"));
        Assert.Equal(0, Coins);
    }

    [Fact]
    public void RateOpensTheStoreAndLeaderboardReportsTheBestDistance()
    {
        Begin(() => PlayerPrefs.SetFloat("MAX_DISTANCE", 77.9f));
        // A best distance of 77.9 is reported to the leaderboard as 77, dropping the fraction.
        Do("click Rate", "click Leaderboard");
        Assert.Contains("[open] market://details?id=", output.ToString());
        Assert.Equal(77, Social.scores[GPGSIds.leaderboard_leaderboard_1]);
        Assert.Contains("[leaderboard] " + GPGSIds.leaderboard_leaderboard_1 + ": 77", output.ToString());
    }

    [Fact]
    public void BackKeyQuits()
    {
        Begin();
        Do("key escape");
        Assert.True(Application.quit);
    }

    [Fact]
    public void SettingsToggleShowsOnOrOff()
    {
        Begin();
        // Toggling Vibration off shows VibrationOff and hides VibrationOn.
        Do("click Settings", "toggle Vibration");
        Assert.True(Shown("VibrationOff"));
        Assert.False(Shown("VibrationOn"));
    }
}
