/*
 * Plays the battle scene through Game's scripted steps (clicks, typing, steering holds and waits)
 * and checks the results on the scene's objects, texts and PlayerPrefs. The cases follow a match
 * from the menu's name and colour through the start, swallowing, the leaderboard, the crown and
 * arrows, timed eliminations, pause, the ending and reload. They also cover the traffic spawners
 * and the following camera.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game;

public class BattleTests
{
    /// <summary>
    /// Range(1, 7) gives 1 to 7, so this collects the EnemyController of Enemy1 through Enemy7, in
    /// that order.
    /// </summary>
    static EnemyController[] Enemies() => Enumerable.Range(1, 7).Select(i => Script<EnemyController>("Enemy" + i)).ToArray();

    [Fact]
    public void NameIsSavedAndShownOnTheHoleAndTheLeaderboard()
    {
        Open("battle");
        Assert.Equal("Guest123", Script<UnityEngine.UI.InputField>("NameField").text);
        // After both typing steps the field holds Sam, and the same name is stored under
        // PlayerName.
        Do("type Sam", "type");
        Assert.Equal("Sam", Script<UnityEngine.UI.InputField>("NameField").text);
        Assert.Equal("Sam", PlayerPrefs.GetString("PlayerName"));
        Do("click GameManager StartGame", "wait 0.5");
        Assert.Equal("Sam", Script<PlayerController>("Player").nameText.text);
        // Rows read rank, " - ", name, two spaces, then score.
        Assert.Equal("1 - Sam  0", Text("Row1"));
    }

    [Fact]
    public void SwatchSetsThePlayerColour()
    {
        Open("battle");
        Do("click GameManager ChangePlayerColor Blue");
        Assert.Equal(new Color(0f, 0f, 1f), Script<Renderer>("Player").material.color);
    }

    [Fact]
    public void StartEnablesTheHolesShowsTheTableLoadsAdsAndCountsDown()
    {
        Open("battle");
        Do("click GameManager StartGame", "wait 0.5");
        Assert.True(Script<PlayerController>("Player").enabled && Enemies().All(e => e.enabled));
        Assert.True(Shown("GameplayPanel") && !Shown("MainPanel"));
        // At the start all scores are 0, and the table lists the player first, then Alex and Bo.
        Assert.Equal(new[] { "1 - Guest123  0", "2 - Alex  0", "3 - Bo  0" }, new[] { Text("Row1"), Text("Row2"), Text("Row3") });
        Assert.True(N_AppLovin.Instance().IsAviableIntersitial() && N_IronSorce.Instance().IsAviableIntersitial());
        // 10.5 seconds after start the timer reads 50; with the pause test reading 55 after 5
        // seconds, the clock counts down from 60 in whole numbers, 49.5 showing as 50.
        Do("wait 10");
        Assert.Equal("50", Text("TimerText"));
    }

    [Fact]
    public void PlayerHoleMovesOnlyWhenEnabledAndSwallowsWhatItIsSteeredOnto()
    {
        Open("battle");
        Do("hold 1 0", "wait 1");
        // Steering before the match starts leaves the player hole where it was, at x 0.
        Assert.Equal(0f, Get("Player").transform.position.x);
        Do("click GameManager StartGame", "wait 2", "hold 0 0");
        var player = Script<PlayerController>("Player");
        Assert.Null(GameObject.Find("Food4"));
        Assert.Equal(4, player.score);
        // Four points of food leave the hole at a scale of 1.8, checked to three decimals.
        Assert.Equal(1.8f, player.hole.localScale.x, 3);
        Assert.Equal("1 - Guest123  4", Text("Row1"));
    }

    [Fact]
    public void MediumIsSwallowedOnlyPast35Points()
    {
        Open("battle");
        Do("click GameManager StartGame");
        var player = Script<PlayerController>("Player");
        player.transform.position = Get("Crate").transform.position;
        Do("wait 1");
        // At score 0 the crate is not swallowed and keeps its height of 111.
        Assert.Equal(111f, Get("Crate").transform.position.y);
        // A score of 35 is not yet past the bar, so Food1 is eaten first to push it over; the two
        // swallows together leave 37.
        player.score = 35;
        player.transform.position = Get("Food1").transform.position;
        Do("wait 1");
        player.transform.position = Get("Crate").transform.position;
        Do("wait 1");
        Assert.Null(GameObject.Find("Crate"));
        Assert.Equal(37, player.score);
    }

    [Fact]
    public void EnemiesWanderSwallowAndScoreOnTheTable()
    {
        Open("battle");
        Do("click GameManager StartGame", "wait 30");
        var top = Enemies().OrderByDescending(e => e.score).First();
        Assert.True(top.score > 0);
        Assert.StartsWith("1 - " + top.nameText.text, Text("Row1"));
        // The player never moves, so after 30 seconds it is still at 0 and ranked somewhere from
        // fifth to eighth.
        Assert.Matches("^[5-8] - Guest123 0$", Text("Row4"));
    }

    [Fact]
    public void LeaderWearsTheCrownAndEnemiesOffScreenGetArrows()
    {
        Open("battle");
        Do("click GameManager StartGame");
        // At the start Enemy2 to Enemy5 are off screen and get arrows; Enemy1, Enemy6 and Enemy7
        // do not.
        Assert.Equal(new[] { false, true, true, true, true, false, false }, Enumerable.Range(1, 7).Select(i => Shown("Arrow" + i)));
        // The arrow is pinned near a screen corner: 0.98 of 1080 is 1058.4 across and 0.02 of 1920
        // is 38.4 up.
        Assert.Equal((0.98f * 1080f, 0.02f * 1920f), (Get("Arrow2").transform.position.x, Get("Arrow2").transform.position.y));
        Do("wait 0.5");
        // With every score still 0, the player, listed first, wears the crown.
        Assert.True(Script<PlayerController>("Player").crown.activeSelf);
        Do("wait 30");
        var top = Enemies().OrderByDescending(e => e.score).First();
        Assert.True(top.crown.activeSelf && !Script<PlayerController>("Player").crown.activeSelf);
    }

    [Fact]
    public void RoundsEliminateTheLastUntilThePlayerIsOutThenAdHomeAndReplay()
    {
        Open("battle");
        // After two seconds of steering and 58.5 more, the match is 60.5 seconds in, just past the
        // first elimination; each later round is checked 22 seconds after the one before.
        Do("click GameManager StartGame", "hold 1 0", "wait 2", "hold 0 0", "wait 58.5");
        for (int round = 0; round < 2; round++, Do("wait 22"))
        {
            // Exactly one enemy's name matches the eliminated banner; that enemy is inactive and
            // scored no more than the player or any enemy still in.
            var gone = Enemies().Single(e => Text("EliminatedText") == e.nameText.text + " Eliminated");
            Assert.False(gone.gameObject.activeSelf);
            Assert.True(Script<PlayerController>("Player").score >= gone.score && Enemies().All(e => !e.gameObject.activeSelf || e.score >= gone.score));
        }
        Do("wait 120");
        Assert.Equal("Gameover", Text("StatusText"));
        // All eight final rows have the rank, name and score form.
        Assert.All(Enumerable.Range(1, 8), i => Assert.Matches(@"^\d - \w+  \d+$", Text("Final" + i)));
        Assert.Contains("UnityAds: interstitial shown", log);
        Assert.True(Shown("HomeButton") && Shown("ReplayButton"));
    }

    [Fact]
    public void LastOneLeftWins()
    {
        Open("battle");
        Do("click GameManager StartGame", "wait 1");
        // The score is raised by hand, so ScoreAdded is called to refresh the standings before the
        // match plays out.
        Script<PlayerController>("Player").score = 100;
        GameManager.instance.ScoreAdded();
        Do("wait 200");
        Assert.Equal("Winner", Text("StatusText"));
        // Outlasting everyone ends in Winner, with the player topping the final table at 100.
        Assert.Equal("1 - Guest123  100", Text("Final1"));
    }

    [Fact]
    public void PauseStopsTheClockAndShowsAnAdResumeGoesOn()
    {
        Open("battle");
        Do("click GameManager StartGame", "wait 5", "click GameManager Pause", "wait 5");
        // Five seconds of pause leave the clock at 55, the value it had when paused.
        Assert.Equal("55", Text("TimerText"));
        Assert.True(Shown("PausePanel") && !Shown("GameplayPanel"));
        Assert.Contains("UnityAds: interstitial shown", log);
        Do("click GameManager Resume", "wait 5");
        Assert.Equal("50", Text("TimerText"));
        Assert.True(!Shown("PausePanel") && Shown("GameplayPanel"));
    }

    [Fact]
    public void HomeReloadsToTheMenuReplayStartsAtOnce()
    {
        Open("battle");
        Do("click GameManager StartGame", "click GameManager Replay", "wait 0.1");
        Assert.True(Shown("GameplayPanel") && !Shown("MainPanel"));
        Do("click GameManager Home", "wait 0.1");
        Assert.True(Shown("MainPanel") && !Shown("GameplayPanel"));
        // Home returns to the menu, and the scene then active is still battle.
        Assert.Equal("battle", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CarsSpawnUpToTheirLimitAndLoopOverWaypoints()
    {
        Open("battle");
        var human = Get("Human").transform;
        Do("wait 5");
        // Five seconds in, the walker has reached (10, 111, 0); forty seconds in, it has reached
        // (10, 111, 10).
        Assert.True(Vector3.Distance(new Vector3(10f, 111f, 0f), human.position) < 0.1f);
        Do("wait 7");
        // GetChild(4) is the fifth child of CarSpawn, which is at (-30, 111, -30) twelve seconds
        // in.
        Assert.True(Vector3.Distance(new Vector3(-30f, 111f, -30f), Get("CarSpawn").transform.GetChild(4).position) < 0.3f);
        Do("wait 28");
        Assert.True(Vector3.Distance(new Vector3(10f, 111f, 10f), human.position) < 0.1f);
        Do("wait 20");
        // CarSpawn ends with seven children, and each spawner's first spawn point ends with ten.
        Assert.Equal(4 + 3, Get("CarSpawn").transform.childCount);
        Assert.Equal(10, Script<carSpawn1>("CarSpawn1").spawnPoints[0].transform.childCount);
        Assert.Equal(10, Script<carSpawn2>("CarSpawn2").spawnPoints[0].transform.childCount);
    }

    [Fact]
    public void CameraFollowsThePlayerAtItsOffset()
    {
        Open("battle");
        Do("click GameManager StartGame", "hold -1 1", "wait 1", "hold 0 0", "wait 0.5");
        Vector3 player = Get("Player").transform.position;
        // The camera stays at the player's position plus (0, 15, 15), and one second of steering
        // left and forward has carried the player past x = -7.
        Assert.True(Vector3.Distance(player + new Vector3(0f, 15f, 15f), Get("Main Camera").transform.position) < 0.01f);
        Assert.True(player.x < -7f);
    }
}
