/*
 * Checks the levels where animals run as NavMeshAgent objects, the game-over and level-complete
 * dialogs, and pause, starting scenes through Play and stepping game time with Engine.Wait and
 * Engine.Frame. When a dialog button loads a scene, the tests run one more Engine.Frame before
 * checking which level is active.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Running animals, the game-over and level-complete dialogs, pause.</summary>
public class RunningAndDialogTests
{
    [Theory]
    [InlineData(3, new[] { 80f, 180, 280, 380, 480 })]
    [InlineData(4, new[] { 200f })]
    [InlineData(5, new[] { 150f, 160, 170, 180, 190, 200 })]
    [InlineData(8, new[] { 220f })]
    public void AnAgentAtItsMarkerIsReplacedAtTheSpawnPointAtItsLevelsSpeed(int level, float[] speeds)
    {
        Play.Start(3, level);
        GameObject[] fresh;
        // Frames run until some agent's speed differs from 100, the value the test treats as not
        // yet replaced; that first replacement stands at the spawn point.
        while ((fresh = Play.Animals(level).Where(a => a.GetComponent<NavMeshAgent>().speed != 100).ToArray()).Length == 0)
            Engine.Frame();
        Assert.Equal("(0, 0, -150)", fresh[0].transform.position.ToString());
        Engine.Wait(3);
        var animals = Play.Animals(level);
        Assert.Equal(4, animals.Count(a => a.tag == "agent" && a.name.StartsWith("StagAgent")));
        Assert.Equal(3, animals.Count(a => a.tag == "rabbitagent" && a.name.StartsWith("RabbitAgent")));
        // After three seconds there are again four stag agents and three rabbit agents, and each
        // replaced one must carry a speed from its level's list.
        Assert.All(animals.Select(a => a.GetComponent<NavMeshAgent>().speed).Where(s => s != 100), s => Assert.Contains(s, speeds));
    }

    [Theory]
    [InlineData(7)]
    [InlineData(8)]
    [InlineData(9)]
    public void OnTheLastThreeLevelsAnAgentAtItsMarkerEndsTheGame(int level)
    {
        // Within one second an agent reaches its marker, which sets the timer to zero and shows
        // the game-over dialog.
        Play.Start(3, level);
        Engine.Wait(1);
        Assert.Equal("00:00:00", Play.Timer);
        Assert.True(Play.Shown("GameOverDialog"));
    }

    [Fact]
    public void ABulletPassingAMarkerChangesNothing()
    {
        Play.Start(3);
        Engine.Wait(1);
        // At -80 degrees the shot passes no animal, as the crosshair test shows, so the bullet
        // still flies at 1.9 seconds and crosses only the marker.
        Scenes.Turn(-80);
        Play.Shoot();
        Engine.Wait(1.9f);
        Assert.True(Play.Shown("bullet(Clone)"));
        Assert.Equal(7, Play.Animals(0).Length);
        Assert.False(StagDirectionDetector.isGameOver);
        Assert.DoesNotContain(Engine.Log, l => l.Contains("Exception"));
    }

    [Fact]
    public void TheGameOverDialogShowsTheKillsAndRestartsOrReturnsToTheMenu()
    {
        Play.Start(1);
        // The taps go from the menu's play button through the level select into level 0, which the
        // later check on Play.Level(0) confirms.
        Engine.Tap(300, 70);
        Engine.Tap(360, 700);
        Engine.Wait(1);
        Play.Shoot();
        // Level 0 lasts 61 seconds, so one second before the shot plus 61 after it runs the time
        // out.
        Engine.Wait(61);
        Assert.True(Play.Shown("GameOverDialog"));
        Assert.Equal("1", Play.Text("Killed"));
        Assert.False(Play.Shown("Gun1") || Play.Shown("GunSwitch") || Play.Shown("Shoot"));
        Play.DialogRight();
        Assert.Equal("StartApp ad shown", Engine.Log[^3]);
        Assert.Equal(0, Stag.GetDeadCount());
        Assert.Equal("scene loaded: Game", Engine.Log.Last());
        Engine.Frame();
        Assert.True(Play.Level(0).activeSelf);

        // 62 seconds run out level 0's 61 again; the left button then leads to the menu.
        Engine.Wait(62);
        Play.DialogLeft();
        Assert.Equal("StartApp ad shown", Engine.Log[^3]);
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    /// <summary>
    /// Level 2 with ring 2 is the newest, so winning it unlocks ring 3; level 1 with ring 3 selects
    /// level 2 and leaves ring at 3.
    /// </summary>
    [Theory]
    [InlineData(2, 2, 3, 3)]
    [InlineData(1, 3, 2, 3)]
    public void NextLevelSelectsTheNextAndUnlocksItAfterTheNewest(int level, int ring, int nextLevel, int nextRing)
    {
        Play.Start(3, level, ring);
        Play.HuntAll();
        Engine.Wait(2);
        Play.DialogRight();
        Assert.Contains("StartApp ad readied", Engine.Log);
        Assert.Equal(0, Stag.GetDeadCount());
        Assert.Equal(nextLevel, PlayerPrefs.GetInt("StartLevelId"));
        Assert.Equal(nextRing, PlayerPrefs.GetInt("ring"));
        Engine.Frame();
        Assert.True(Play.Level(nextLevel).activeSelf);
    }

    [Fact]
    public void NextLevelAfterTheLastLevelPlaysItAgain()
    {
        Play.Start(3, level: 9, ring: 9);
        // GameObject.Find skips inactive objects, so the hidden dialog is taken from
        // Engine.Objects and shown directly, without a hunt.
        Engine.Objects.First(o => o.name == "LevelCompleteDialog").GetComponent<LevelCompleteDialog>().MakeDialogVisibleInvisble(true);
        Play.DialogRight();
        Engine.Frame();
        // Level index 9 is the last one, so Next level plays it again.
        Assert.True(Play.Level(9).activeSelf);
    }

    [Fact]
    public void RestartInTheLevelCompleteDialogPlaysTheSameLevelAgain()
    {
        Play.Start(3, level: 2, ring: 2);
        Play.HuntAll();
        Engine.Wait(2);
        Play.DialogLeft();
        Assert.Equal("scene loaded: Game", Engine.Log.Last());
        Assert.Equal(2, PlayerPrefs.GetInt("StartLevelId"));
        Assert.Equal(2, PlayerPrefs.GetInt("ring"));
        Engine.Frame();
        Assert.True(Play.Level(2).activeSelf);
        Assert.Equal(7, Play.Animals(2).Length);
    }

    [Fact]
    public void PauseFreezesTimerAnimalsAndBulletsAndPlayResumes()
    {
        string Positions() => string.Join(" ", Play.Animals(3).Select(a => a.transform.position));
        Play.Start(3, level: 3);
        Engine.Wait(1);
        Play.Shoot();
        Play.PauseOrPlay();
        // Pausing puts the play button where the pause button was.
        Assert.Contains("GUITexture PlayButton (30, 10, 103, 105)", Scenes.Screen());
        Assert.DoesNotContain(Scenes.Screen(), l => l.StartsWith("GUITexture PauseButton"));
        string timer = Play.Timer;
        var bullet = GameObject.Find("bullet(Clone)").transform.position.ToString();
        var animals = Positions();
        Engine.Wait(1);
        Assert.Equal(timer, Play.Timer);
        Assert.Equal(bullet, GameObject.Find("bullet(Clone)").transform.position.ToString());
        Assert.Equal(animals, Positions());
        Play.PauseOrPlay();
        Assert.Contains("GUITexture PauseButton (30, 10, 103, 105)", Scenes.Screen());
        // Level index 3 speeds start at 80, so within 0.1 seconds an agent moves 8 units or more,
        // enough to change the whole-number positions.
        Engine.Wait(0.1f);
        Assert.NotEqual(timer, Play.Timer);
        Assert.NotEqual(animals, Positions());
    }
}
