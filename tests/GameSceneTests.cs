/*
 * Plays the game scene as a player would, through Play and Scenes, and checks the active level and
 * its countdown, the crosshair colour, gun switching and zoom, hits and kills, and the end of a
 * level. Each test starts over with Play.Start, which resets the kill count, loads the scene and
 * runs one frame, then moves game time on with Engine.Wait, so every asserted value depends on
 * those waits. Turns made with Scenes.Turn add up: HuntAll reaches the seven animals at -60 to 60
 * degrees in steps of 20.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Level start and timer, aiming, gun switch and zoom, shooting, hunting.</summary>
public class GameSceneTests
{
    [Fact]
    public void TheChosenLevelStartsAndItsTimerRunsDownToTheGameOverDialog()
    {
        Play.Start(3, level: 1);
        // Play.Level counts from zero and object names from one, so level 1 is Level2, and it must
        // be the only one of the ten left active.
        Assert.Equal(new[] { "Level2" }, Enumerable.Range(0, 10).Select(Play.Level).Where(l => l.activeSelf).Select(l => l.name));
        // The label shows minutes, seconds and hundredths: level 1 starts at 51 seconds, and after
        // 1.52 seconds 51.00 - 1.52 = 49.48 reads 00:49:48.
        Assert.Equal("00:51:00", Play.Timer);
        Engine.Wait(1.52f);
        Assert.Equal("00:49:48", Play.Timer);
        Assert.False(Play.Shown("GameOverDialog"));
        // 49.5 more seconds bring the total to 51.02, past the 51 seconds, so the label reads zero
        // and the dialog shows no kills.
        Engine.Wait(49.5f);
        Assert.Equal("00:00:00", Play.Timer);
        Assert.True(Play.Shown("GameOverDialog"));
        Assert.Equal("0", Play.Text("Killed"));
    }

    [Theory]
    [InlineData(0, "01:01:00")]
    [InlineData(4, "01:10:00")]
    [InlineData(9, "01:20:00")]
    public void EachLevelGroupHasItsTime(int level, string start)
    {
        Play.Start(3, level);
        Assert.Equal(start, Play.Timer);
    }

    [Fact]
    public void TheCrosshairTurnsRedOverAnAnimalAndBlackOverAnythingElse()
    {
        Play.Start(3);
        // The rect is centred on the 1920 by 1080 screen (931 + 29 = 960, 511 + 29 = 540), and an
        // animal stands straight ahead at the start.
        Assert.Contains("texture crosshair red (931, 511, 58, 58)", Engine.Draws);
        // -80 faces past the leftmost animal at -60; the next 60 brings the view to -20, where an
        // animal stands; 180 more turns to 160, away from all of them.
        Scenes.Turn(-80);
        Assert.Contains("texture crosshair black (931, 511, 58, 58)", Engine.Draws);
        Scenes.Turn(60);
        Assert.Contains("texture crosshair red (931, 511, 58, 58)", Engine.Draws);
        Scenes.Turn(180);
        Assert.Contains("texture crosshair black (931, 511, 58, 58)", Engine.Draws);
    }

    [Fact]
    public void TheSwitchSwapsGunsAndZoomNarrowsTheViewAndHidesTheShootButton()
    {
        Play.Start(3);
        Play.Switch();
        Assert.False(Play.Shown("Gun1"));
        Assert.True(Play.Shown("Gun2"));
        Assert.True(Play.Shown("Zoom"));
        // The field of view is checked one second after the tap and against a range, not at once.
        Play.Zoom();
        Engine.Wait(1);
        Assert.InRange(Camera.main.fieldOfView, 8.4f, 10);
        Assert.Contains("texture sniper scope (560, 100, 800, 800)", Engine.Draws);
        Assert.False(Play.Shown("Shoot"));
        Play.Zoom();
        Engine.Wait(1);
        Assert.InRange(Camera.main.fieldOfView, 60, 62);
        Assert.True(Play.Shown("Shoot"));
        Play.Switch();
        Assert.True(Play.Shown("Gun1"));
        Assert.False(Play.Shown("Zoom"));
    }

    [Fact]
    public void Gun1FiresOnceASecondAndItsBulletHitsOrGoesAfterTwoSeconds()
    {
        Play.Start(3);
        Engine.Wait(1);
        Play.Shoot();
        // The second tap comes at once and is refused, so one sound is logged and the ammo drops
        // from 30 to 29.
        Play.Shoot();
        Assert.Single(Engine.Log, "sound: Gun1 at volume 1");
        Assert.True(GameObject.Find("Gun1").animation.IsPlaying("fire"));
        Assert.Equal("29", Play.Text("Gun1Ammo"));
        Assert.True(Play.Shown("bullet(Clone)"));
        Engine.Wait(1.2f);
        Assert.False(Play.Shown("bullet(Clone)"));
        Assert.True(Play.Shown("particle(Clone)"));

        // Facing away, the bullet hits nothing; it is still there at 1.9 seconds and gone by 2.1,
        // and the only particle is still the first one, so a miss leaves none.
        Scenes.Turn(180);
        Play.Shoot();
        Engine.Wait(1.9f);
        Assert.True(Play.Shown("bullet(Clone)"));
        Engine.Wait(0.2f);
        Assert.False(Play.Shown("bullet(Clone)"));
        Assert.Single(Engine.Objects, o => o.name == "particle(Clone)");
    }

    [Fact]
    public void AnEmptyGunStaysAtZeroAndDoesNotFire()
    {
        Play.Start(3);
        GameObject.Find("Gun1Ammo").guiText.text = "0";
        // The one-second wait keeps the firing interval from holding the shot back, so only the
        // empty gun can stop it.
        Engine.Wait(1);
        Play.Shoot();
        Assert.Equal("0", Play.Text("Gun1Ammo"));
        Assert.DoesNotContain("sound: Gun1 at volume 1", Engine.Log);
        Assert.False(Play.Shown("bullet(Clone)"));
    }

    [Fact]
    public void Gun2FiresASniperBulletAlongItsRightAxisAndLeavesZoom()
    {
        Play.Start(3);
        Play.Switch();
        Scenes.Turn(90);
        Play.Zoom();
        Engine.Wait(1);
        Play.Shoot();
        Assert.Equal("9", Play.Text("Gun2Ammo"));
        var velocity = GameObject.Find("snipperbullet(Clone)").rigidbody.velocity;
        Assert.Equal(100, velocity.x, 3);
        Assert.Equal(0, velocity.z, 3);
        // Firing ends zoom by itself: sniperMode goes false, the view widens and the shoot button
        // is back.
        Assert.False(GameObject.Find("Zoom").GetComponent<Zoom>().sniperMode);
        Assert.InRange(Camera.main.fieldOfView, 60, 62);
        Assert.True(Play.Shown("Shoot"));
    }

    [Fact]
    public void AStagTakesTwoBulletsAndARabbitOne()
    {
        Play.Start(3);
        Engine.Wait(1);
        Play.Shoot();
        Engine.Wait(1.1f);
        Assert.Equal(1, Stag.GetDeadCount());

        Scenes.Turn(20);
        // Children run left to right, so at 20 degrees the target is index 4; index 3 stood at 0.
        var stag = Play.Animals(0)[4];
        Play.Shoot();
        Engine.Wait(1.1f);
        Assert.Equal(1, Stag.GetDeadCount());
        Assert.True(stag.transform.FindChild("Blood1").gameObject.activeSelf);
        // One bullet only wounds a stag: the count stays 1, the first blood mark shows and the hit
        // animation plays, back to idle within half a second.
        Assert.True(stag.animation.IsPlaying("hit"));
        Engine.Wait(0.5f);
        Assert.True(stag.animation.IsPlaying("idle"));
        Play.Shoot();
        Engine.Wait(1.1f);
        Assert.Equal(2, Stag.GetDeadCount());
        Assert.Equal("dead", stag.name);
        Assert.True(stag.transform.FindChild("Blood2").gameObject.activeSelf);
    }

    [Fact]
    public void TheSeventhKillStopsTheTimerAndShowsTheLevelCompleteDialogTwoSecondsLater()
    {
        Play.Start(3);
        Play.HuntAll();
        // Seven shots give seven kills, so each gun2 bullet kills an animal at once, stags too.
        Assert.Equal(7, Stag.GetDeadCount());
        Assert.False(Play.Shown("LevelCompleteDialog"));
        string stopped = Play.Timer;
        Engine.Wait(2);
        Assert.Equal(stopped, Play.Timer);
        Assert.True(Play.Shown("LevelCompleteDialog"));
        Assert.False(Play.Shown("GameOverDialog"));
        Assert.Equal("7", Play.Text("Killed"));
        Assert.False(Play.Shown("Gun2"));
    }

    [Fact]
    public void OnLevel7AKillSendsTheOthersRunningAsAgents()
    {
        Play.Start(3, level: 6);
        Engine.Wait(1);
        Play.Shoot();
        Engine.Wait(1.1f);
        // Six survive, renamed by kind and child index; index 3, the animal at 0 degrees, is the
        // one killed.
        var others = Play.Animals(6).Where(a => a.name != "dead").ToArray();
        Assert.Equal(new[] { "StagAgent0", "RabbitAgent1", "StagAgent2", "StagAgent4", "RabbitAgent5", "StagAgent6" }, others.Select(a => a.name));
        Assert.Equal(new[] { "agent", "rabbitagent", "agent", "agent", "rabbitagent", "agent" }, others.Select(a => a.tag));
        var before = others.Select(a => a.transform.position.x).ToArray();
        Engine.Wait(0.1f);
        Assert.All(others.Select((a, i) => a.transform.position.x - before[i]), moved => Assert.NotEqual(0, moved));
    }
}
