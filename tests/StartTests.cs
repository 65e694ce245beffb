/*
 * Walks through the splash, menu, settings and level select scenes, checking what they draw, log
 * and store in PlayerPrefs, and which scene loads next. Taps are screen points on a 1920 by 1080
 * layout, and Application.loadedLevelName tells which scene is current after each step.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Splash, menu, settings and level select.</summary>
public class StartTests
{
    [Fact]
    public void SplashShowsItsImageAndTheBannerThenTheMenuAfterOneSecond()
    {
        Play.Start(0);
        Assert.Contains("texture splash (0, 0, 1920, 1080)", Engine.Draws);
        Assert.Contains("AdMob banner set up: SmartBanner, LANDSCAPE, RIGHT BOTTOM", Engine.Log);
        Assert.Contains("AdMob banner enabled", Engine.Log);
        // 0.9 seconds is still before the switch at one second, and 1.1 is after it.
        Engine.Wait(0.9f);
        Assert.Equal("Splash", Application.loadedLevelName);
        Engine.Wait(0.2f);
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Contains("activity indicator started (Large)", Engine.Log);
    }

    [Fact]
    public void MenuPlaysThemeReadiesAnAdOpensLinksLoadsTheSelectAndQuitsOnBack()
    {
        Play.Start(1);
        Assert.Contains("texture MenuBG (0, 0, 1920, 1080)", Engine.Draws);
        Assert.Contains("sound: ThemeSound at volume 1", Engine.Log);
        Assert.Contains("StartApp ad readied", Engine.Log);
        Engine.Tap(735, 70);
        Engine.Tap(1200, 70);
        // Each of the two taps opens one store page.
        Assert.Equal(2, Engine.Log.Count(l => l.StartsWith("link opened: https://play.google.com/store/")));
        Engine.Press(KeyCode.Escape);
        Assert.Equal("quit", Engine.Log.Last());

        Play.Start(1);
        Engine.Tap(300, 70);
        Assert.Equal("Select", Application.loadedLevelName);
        Assert.Contains("activity indicator started (Large)", Engine.Log);
    }

    [Fact]
    public void SettingsFlipAndSaveAtOnceAndCloseReturnsToTheButtons()
    {
        Play.Start(1);
        Engine.Tap(1650, 70);
        // The popup is checked after one more frame, because it is drawn in the frame after the
        // tap.
        Engine.Frame();
        Assert.Contains("texture Popup (450, 81, 1020, 918)", Engine.Draws);
        Engine.Tap(1170, 470);
        Assert.Equal("OFF", PlayerPrefs.GetString("MusicStatus"));
        // Turning music off mutes the listener at once, along with saving the setting.
        Assert.Equal(0, AudioListener.volume);
        Engine.Tap(1170, 630);
        Assert.Equal("OFF", PlayerPrefs.GetString("SoundStatus"));
        Engine.Tap(960, 280);
        Engine.Frame();
        Assert.Contains("button play (150, 14, 300, 122)", Engine.Draws);
    }

    [Theory]
    [InlineData(null, 1, "on")]
    [InlineData("OFF", 0, "off")]
    public void TheMenusStartReadsTheSettingsBackAndCountsNoValueAsOn(string stored, float volume, string style)
    {
        // Scenes.Start runs no frame, so the stored values are in place before the menu's first
        // frame reads them; the volume starts at the opposite value, so only that read can make
        // the check pass.
        Scenes.Start(1);
        AudioListener.volume = 1 - volume;
        if (stored != null)
        {
            PlayerPrefs.SetString("MusicStatus", stored);
            PlayerPrefs.SetString("SoundStatus", stored);
        }
        Engine.Frame();
        Engine.Tap(1650, 70);
        Assert.Equal(volume, AudioListener.volume);
        // Both the music and the sound button take the stored style, which is on when nothing is
        // stored.
        Assert.Equal(2, Engine.Draws.Count(d => d.StartsWith("button " + style)));
    }

    [Fact]
    public void LevelSelectShowsUnlockedRingsSpinsTheHighestAndStartsTheTappedLevel()
    {
        Play.Start(2, ring: 2);
        var shown = Scenes.Screen().Where(l => l.StartsWith("ring")).ToList();
        Assert.Equal(new[] { "0", "1", "2" }, shown.Select(l => l.Split(' ')[1]));
        Engine.Wait(0.5f);
        Assert.EndsWith("turned 0°", Scenes.Screen().Single(l => l.StartsWith("ring 1")));
        // After half a second only the highest unlocked ring has turned, by 52 degrees, while ring
        // 1 stays at 0.
        Assert.EndsWith("turned 52°", Scenes.Screen().Single(l => l.StartsWith("ring 2")));

        // A tap in the middle of the screen loads nothing.
        Engine.Tap(960, 500);
        Assert.Equal("Select", Application.loadedLevelName);
        // This tap picks level 1, draws the loading image, starts the indicator and loads Game.
        Engine.Tap(660, 700);
        Assert.Equal(1, PlayerPrefs.GetInt("StartLevelId"));
        Assert.Contains("texture loading (0, 0, 1920, 1080)", Engine.Draws);
        Assert.Contains("activity indicator started (Large)", Engine.Log);
        Assert.Equal("Game", Application.loadedLevelName);

        Play.Start(2, ring: 10);
        // Ring 10 shows ten rings, not the eleven that 0 to 10 would give.
        Assert.Equal(10, Scenes.Screen().Count(l => l.StartsWith("ring")));
    }
}
