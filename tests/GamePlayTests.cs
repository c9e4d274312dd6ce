/*
 * Checks GamePlay by playing the example's scene: each test builds it with Program.Play, lets
 * scaled time pass with Program.Wait or Engine.Press, presses buttons through Program.Click, and
 * asserts which panels show, what the HUD reads and what was saved. Panels are named by their
 * index in Program's list, so 5 and 9 together mean Controls and HUDBar, the driving view.
 * PlayerPrefs are wiped for each test, while other static state such as timer.timeLeft and
 * Time.timeScale stays as the last scene left it.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test a job of ../shared/jobs.md, then the rules they rest on; each plays the example's scene frame by frame.
public class GamePlayTests
{
    GamePlay game;

    /// <summary>
    /// xUnit makes a new instance for every test, so every test starts with no saved prefs.
    /// </summary>
    public GamePlayTests() => PlayerPrefs.DeleteAll();

    // Car 1 starts the level and plays past the countdown.
    void Start(int level = 2, int coins = 0, int carLevel = 0)
    {
        PlayerPrefs.SetInt("Coin", coins);
        PlayerPrefs.SetInt("Car1Level", carLevel);
        game = Program.Play(1, level);
        Program.Wait(4);
    }

    int[] Shown() => Enumerable.Range(0, 13).Where(i => game.UI[i].activeSelf).ToArray();
    /// <summary>
    /// Throws if the text is hidden, since Find skips inactive objects.
    /// </summary>
    static string Hud(string name) => GameObject.Find(name).GetComponent<Text>().text;
    /// <summary>
    /// World position of spawn point i: Point(3) is (120, 0, 0) and Point(1) is (40, 0, 0).
    /// </summary>
    Vector3 Point(int i) => game._EnemyPosition.transform.GetChild(i).position;
    Transform Area() => game.EnemyContainer.transform.GetChild(0);

    [Fact]
    public void StartingPlacesTheLevelsVehicleShowsItsTaskCountsDownThenHandsOverTheControls()
    {
        game = Program.Play(2, 3);
        Assert.Equal(new[] { 6 }, Shown());
        Assert.Equal("Drive Road Roller and Make Road sommoth\n", game.UI[6].transform.GetChild(0).GetComponent<Text>().text);
        Assert.Equal("RoadRoller", game.PlayerVehicle.name);
        Assert.Equal(Point(3), game.PlayerVehicle.transform.position);
        Assert.Equal(Point(1), Area().position);
        Program.Wait(2);
        Assert.Equal("Ready", game.UI[6].GetComponent<Image>().overrideSprite.name);
        Program.Wait(2);
        Assert.Equal(new[] { 5, 9 }, Shown());
        Assert.True(((Behaviour)game.PlayerVehicle.GetComponent("CarUserControl")).enabled);
        // Level 3 starts with 0 coins, 100 life, no coin target and 90 seconds.
        Assert.Equal(new[] { "0", "Life : 100", "COIN TARGET : 0 / 0", "LEVEL : 3", "TIME : 90" },
            new[] { "coin_txt", "P_txt", "parking_txt", "Distance_mesh", "time" }.Select(Hud));
    }

    [Fact]
    public void ArrowSitsAboveTheVehicleAndTurnsTowardTheParkingAreaEveryFrame()
    {
        Start();
        Assert.Equal(game.GetComponent<LEVELManagement>().arrowDistance[0][0], game.arrow.transform.localPosition);
        // The area is ten units left of the arrow and ten ahead: Atan2(-10, 10) gives a heading of
        // -45 degrees, checked to one decimal place.
        Area().position = game.arrow.transform.position + new Vector3(-10, 0, 10);
        Program.Wait(Program.Frame);
        Assert.Equal(-45, game.arrow.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void ClockStopsWhilePausedAndAtZeroOffersMoreTimeForCoinsElseTimeIsUp()
    {
        Start(coins: 100);
        var left = timer.timeLeft;
        Program.Click("Pause");
        // At time scale 0 these 50 frames have zero deltaTime, so the clock must not move.
        Program.Wait(5);
        Assert.Equal(left, timer.timeLeft);
        Program.Click("Resume");
        Program.Wait(1);
        // Ten frames take one second off, and the display truncates to whole seconds.
        Assert.Equal("TIME : " + (int)(left - 1), Hud("time"));
        // Running out the rest brings MoreTime (12) with time frozen.
        Program.Wait(left);
        Assert.Equal(new[] { 12 }, Shown());
        Assert.Equal(0, Time.timeScale);
        Program.Click("getMoreTime");
        Assert.Equal(20f, timer.timeLeft);
        // More time costs all 100 coins here and gives 20 seconds.
        Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(new[] { 5, 9 }, Shown());
        Program.Wait(21);
        Assert.Equal(new[] { 4 }, Shown());
    }

    [Fact]
    public void CancellingMoreTimeEndsWithTimeUp()
    {
        Start(coins: 100);
        // Just under one frame is left, so the next frame reaches zero and offers more time.
        timer.timeLeft = 0.05f;
        Program.Wait(Program.Frame);
        Program.Click("cancelMoreTime");
        Assert.Equal(new[] { 4 }, Shown());
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CrashesTakeLifeNeverUnderZeroThenMoreLifeForCoinsElseTheLevelFails()
    {
        Start(coins: 100);
        Program.Click("collisioneffect", 40f);
        Assert.Equal("Life : 60", Hud("P_txt"));
        Program.Click("collisioneffect", 100f);
        Assert.Equal("Life : 0", Hud("P_txt"));
        Assert.Equal(new[] { 11 }, Shown());
        Program.Click("getMoreLife");
        Assert.Equal("Life : 20", Hud("P_txt"));
        Assert.Equal(new[] { 5, 9 }, Shown());
        // The 20 life bought back is used up by a 20 hit, which fails the level (1).
        Program.Click("collisioneffect", 20f);
        Assert.Equal(new[] { 1 }, Shown());
    }

    [Fact]
    public void CancellingMoreLifeFailsTheLevel()
    {
        Start(coins: 100);
        Program.Click("collisioneffect", 100f);
        Program.Click("cancelMoreLife");
        Assert.Equal(new[] { 1 }, Shown());
    }

    [Fact]
    public void ParkingCompletesTheLevelAndUnlocksTheNextOnlyOnTheCarsNewestLevel()
    {
        Start(level: 2, carLevel: 1);
        // The prefab's collider, not the player's vehicle, must not complete the level.
        Area().gameObject.SendMessage("OnTriggerEnter", game.Players[0].GetComponent<Collider>());
        Assert.Equal(new[] { 5, 9 }, Shown());
        Program.Park();
        // Expected score is 1000, plus 100 times 10, plus ten per whole second left; with 85.3 s
        // left that is 1000 + 1000 + 850 = 2850.
        var score = 1000 + 100 * 10 + (int)timer.timeLeft * 10;
        Assert.Equal(new[] { 0 }, Shown());
        // Parking on level 2 with car level 1 gives 500 coins, unlocks level 2 and saves the
        // score.
        Assert.Equal((500, 2, score), (PlayerPrefs.GetInt("Coin"), PlayerPrefs.GetInt("Car1Level"), PlayerPrefs.GetInt("TotalScore")));
        Assert.Equal("Score : " + score, Hud("score_txt"));
        Program.Wait(1);
        Assert.Equal("Time : " + (int)timer.timeLeft, Hud("score_txt"));
        // Playing level 1 when the car has reached level 3 must leave 3 in place.
        Start(level: 1, carLevel: 3);
        Program.Park();
        Assert.Equal(3, PlayerPrefs.GetInt("Car1Level"));
    }

    [Fact]
    public void LevelTwentyEndsOnAllLevelsComplete()
    {
        Start(level: 20, carLevel: 19);
        Program.Park();
        Assert.Equal(new[] { 2 }, Shown());
        Assert.Equal(19, PlayerPrefs.GetInt("Car1Level"));
    }

    [Fact]
    public void EscapePausesAndResumesButNotWhileAnOfferShows()
    {
        Start(coins: 100);
        var ad = game.GetComponent<AD>();
        var ads = ad.shown;
        Engine.Press(KeyCode.Escape, Program.Frame);
        Assert.Equal(new[] { 3 }, Shown());
        // Escape pauses: the Pause panel shows, time scale is 0, audio is paused and one more
        // interstitial is counted.
        Assert.Equal((0f, true, ads + 1), (Time.timeScale, AudioListener.pause, ad.shown));
        Engine.Press(KeyCode.Escape, Program.Frame);
        Assert.Equal(new[] { 5, 9 }, Shown());
        Assert.Equal((1f, false), (Time.timeScale, AudioListener.pause));
        Program.Click("collisioneffect", 100f);
        Engine.Press(KeyCode.Escape, Program.Frame);
        Assert.Equal(new[] { 11 }, Shown());
    }

    [Fact]
    public void FirstPlaysOfLevelOneShowTheTutorialOfTheControllerUntilHidden()
    {
        PlayerPrefs.SetInt("Controller", 1);
        Start(level: 1);
        // Controller 1 on level 1 with UIcheck unset adds the Tutorial panel, showing its first
        // page.
        Assert.Equal(new[] { 5, 9, 10 }, Shown());
        Assert.True(game.tut[0].activeSelf && !game.tut[1].activeSelf);
        Program.Click("hideTutorial");
        Assert.Equal(new[] { 5, 9 }, Shown());
        Assert.Equal(1, PlayerPrefs.GetInt("UIcheck"));
    }

    [Fact]
    public void ClosingAWarningGoesBackToTheLastPanel()
    {
        Start();
        Program.Click("warning_cancel");
        Assert.Equal(new[] { 5, 9 }, Shown());
        Program.Click("Pause");
        Program.Click("warning_cancel");
        // Cancelling a warning after Pause returns to Pause, yet the time scale reads 1.
        Assert.Equal(new[] { 3 }, Shown());
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ResetPutsTheVehicleBackAtTheStartOrTheNewPositionStopped()
    {
        Start(level: 3);
        var car = game.PlayerVehicle;
        car.transform.position = new Vector3(5, 0, 5);
        car.GetComponent<Rigidbody>().velocity = new Vector3(3, 0, 0);
        Program.Click("resetPostion");
        Assert.Equal(Point(3), car.transform.position);
        // Reset puts the vehicle on its start point and zeroes its velocity; once newPostion is
        // set, reset uses it instead.
        Assert.Equal(default, car.GetComponent<Rigidbody>().velocity);
        game.newPostion = new Vector3(7, 0, 1);
        Program.Click("resetPostion");
        Assert.Equal(game.newPostion, car.transform.position);
    }

    [Theory]
    [InlineData("Next", "GamePlay", 3)]
    [InlineData("Retry", "GamePlay", 2)]
    [InlineData("Level", "LevelSelection", 2)]
    [InlineData("Quit_app", "LevelSelection", 2)]
    [InlineData("Menu", "MainMenu", 2)]
    public void LeavingAsksForTheNextLevelTheSameOrAnotherScene(string button, string scene, int level)
    {
        Start();
        Program.Click(button);
        Assert.Equal((scene, level), (Application.requested, PlayerPrefs.GetInt("CurrentLevel")));
    }

    [Fact]
    public void HouseAdOpensTheStorePageOfTheGameShown()
    {
        Start();
        RandomAd.AdNumber = 7;
        Program.Click("AD1");
        Assert.EndsWith("trainsimulatordrive", Application.openedURL);
    }

    [Fact]
    public void OpeningTheTipperHidesTheHudBarForThreeSeconds()
    {
        Start();
        Program.Click("waitforDhalaOpen");
        Program.Wait(2.9f);
        // After 29 frames the HUDBar is still hidden; the 30th frame brings it back.
        Assert.Equal(new[] { 5 }, Shown());
        Program.Wait(Program.Frame);
        Assert.Equal(new[] { 5, 9 }, Shown());
    }

    [Fact]
    public void MovingTargetGoesToTheNextSpawnPointEveryFiveSeconds()
    {
        Start();
        Program.Click("checkPostion");
        Program.Wait(5);
        // The area moves to spawn point 0 after five seconds, then to point 1 after five more.
        Assert.Equal(Point(0), Area().position);
        Program.Wait(5);
        Assert.Equal(Point(1), Area().position);
    }
}
