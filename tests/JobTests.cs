/*
 * Drives the game through text commands and checks the scenes, PlayerPrefs, static flags, sounds
 * and console output that follow. Each test sends commands through Play, which captures whatever
 * Program.Do writes to the console, then inspects objects by name through Shown, Playing, TextOf
 * and GameButtonsShown. Several tests replay the shared Route, Complete and Fail command sequences
 * to reach a level's end state before they check it. The tests share the console, PlayerPrefs,
 * Time.timeScale and static game flags, so they are set not to run in parallel, and the
 * constructor resets that state before each test.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of shared/JOBS.md, played with the example's commands in its scenes, then the
/// rules that the jobs rest on. Each test starts from empty PlayerPrefs, frozen time and ads not
/// yet initialised.
/// </summary>
public class JobTests
{
    /// <summary>
    /// A level played from the objective dialog to the final stop (jobs 9, 17, 18 and 19).
    /// </summary>
    private static readonly string[] Route = { "click OkButtonClicked", "enter ParkingPosition Bus1", "wait 1.1", "click DoorOpenButtonClicked", "enter PassengerEnd Passenger", "wait 0.1", "enter FinalPassengerEnd FinalPassenger", "wait 0.1" };
    /// <summary>
    /// Skips the objective dialog, forces the end, then waits 3.1 s. That covers the 1.5 s until
    /// the interstitial and the further 1.5 s until the cover gives way to its dialog, as the timed
    /// tests below check.
    /// </summary>
    private static readonly string[] Complete = { "click OkButtonClicked", "click ShowGameComplete", "wait 3.1" };
    private static readonly string[] Fail = { "click OkButtonClicked", "click ShowGameOver", "wait 3.1" };

    /// <summary>
    /// xUnit builds a new instance for each test, so this reset runs before every test. State left
    /// by an earlier test therefore cannot leak through PlayerPrefs or a frozen clock.
    /// </summary>
    public JobTests()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 0;
        // With ads reset, a test must load MainMenu first to get the menu's ad initialisation.
        // Tests that skip it see the interstitial path instead of the Unity ad.
        Advertisement.isInitialized = false;
    }

    /// <summary>
    /// Each call swaps in a fresh writer before it runs the commands, so the returned text holds
    /// only what these commands printed. Output from earlier calls is left out.
    /// </summary>
    private static string Play(params string[] commands)
    {
        StringWriter output = new StringWriter();
        System.Console.SetOut(output);
        foreach (string command in commands)
        {
            Program.Do(command);
        }
        return output.ToString();
    }

    private static bool Shown(string name)
    {
        // Relies on UnityEngine.Object's implicit bool conversion. GameObject.Find returns null
        // for a missing or inactive object, which reads as false here.
        return GameObject.Find(name);
    }

    private static bool Playing(string name)
    {
        return GameObject.Find(name).GetComponent<AudioSource>().isPlaying;
    }

    private static string TextOf(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    private static IEnumerable<bool> GameButtonsShown()
    {
        // Reads activeSelf for each entry of the scene's GameplayScript.GameButtons, in array
        // order. The expected arrays in the tests below follow that order.
        return Object.FindObjectOfType<GameplayScript>().GameButtons.Select(button => button.activeSelf);
    }

    [Fact]
    public void MenuOpensAndShowsTheChartboostAdASecondLater()
    {
        Assert.DoesNotContain("[ad]", Play("load MainMenu"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(Advertisement.IsReady());
        Assert.True(Shown("MainMenuButtons"));
        Assert.False(Shown("RateUsDialog") || Shown("ExitDialog"));
        // With empty prefs, one menu visit leaves the stored counter at 2, and no prompt appears.
        Assert.Equal(2, PlayerPrefs.GetInt("ShowRateDialog"));
        string output = Play("wait 1.1");
        Assert.Contains("[ad] Chartboost interstitial shown at MainMenu", output);
        Assert.Contains("Initialized in main menu = True", output);
        Assert.Contains("Has interstitial main menu = True", output);
    }

    [Fact]
    public void RateDialogLaterOrLike()
    {
        // Presetting the counter to 3 makes this very load show the rate dialog, so the Later and
        // Like buttons can be clicked.
        Play("set ShowRateDialog 3", "load MainMenu", "click LaterButtonClicked");
        Assert.True(Playing("buttonclick"));
        Assert.False(Shown("RateUsDialog"));
        Assert.True(Shown("MainMenuButtons"));
        string output = Play("set ShowRateDialog 3", "load MainMenu", "click LikeButtonClicked");
        Assert.Equal(1, PlayerPrefs.GetInt("AlreadyRated"));
        Assert.True(Playing("buttonclick"));
        Assert.False(Shown("RateUsDialog"));
        Assert.True(Shown("MainMenuButtons"));
        Assert.Contains("[url] market://details?id=", output);
    }

    [Fact]
    public void RatePromptComesEveryThirdVisitUntilRated()
    {
        List<bool> prompted = new List<bool>();
        for (int visit = 1; visit <= 6; visit++)
        {
            Play("load MainMenu");
            prompted.Add(Shown("RateUsDialog"));
        }
        // Over six visits from empty prefs, the prompt appears on the third and sixth only.
        Assert.Equal(new[] { false, false, true, false, false, true }, prompted);
        // While the prompt is up, the menu buttons are hidden.
        Assert.False(Shown("MainMenuButtons"));
        // After Like, three more visits would reach the ninth, but no prompt returns.
        Play("click LikeButtonClicked", "load MainMenu", "load MainMenu", "load MainMenu");
        Assert.False(Shown("RateUsDialog"));
    }

    [Fact]
    public void EscapeOpensTheExitDialog()
    {
        Play("load MainMenu");
        string output = Play("key Escape", "wait 0.1");
        // The captured lines must contain exactly one ad line, so the ad shows once per Escape and
        // not on every frame of the wait.
        Assert.Single(output.Split('\n'), line => line.Contains("[ad] Unity ad shown"));
        Assert.True(Playing("buttonclick"));
        Assert.True(Shown("ExitDialog"));
        Assert.False(Shown("MainMenuButtons"));
        Play("click NoButtonClicked");
        Assert.False(Shown("ExitDialog"));
        Assert.True(Shown("MainMenuButtons"));
        Play("click QuitButtonClicked");
        Assert.True(Shown("ExitDialog"));
        Assert.Contains("[quit]", Play("click YesButtonClicked"));
    }

    [Fact]
    public void PlayAndMoreApps()
    {
        Play("load MainMenu");
        Assert.Contains("[url] market://search?q=pub:", Play("click MoreAppsButtonClicked"));
        Assert.True(Playing("buttonclick"));
        Play("click PlayButtonClicked", "wait 0.02");
        Assert.Equal("ModeSelection", Application.loadedLevelName);
    }

    [Fact]
    public void MenuImagesTakeTurnsEverySixSeconds()
    {
        string[] images = { "img1", "img2", "img3", "img4" };
        // The first 0.1 s lets the menu show its first image. Each later 6 s wait then moves to
        // the next image, wrapping from img4 back to img1.
        Play("load MainMenu", "wait 0.1");
        foreach (string image in new[] { "img1", "img2", "img3", "img4", "img1" })
        {
            Assert.Equal(new[] { image }, images.Where(Shown));
            Play("wait 6");
        }
    }

    [Fact]
    public void LevelSelectionUnlocksAndLoads()
    {
        Play("set SelectedMode 2", "set totalLevels2 3", "load LevelSelection");
        Assert.Equal(1, Time.timeScale);
        Transform locks = GameObject.Find("Locks").transform;
        // With totalLevels2 at 3, the locks at child indexes 0 to 2 are off and those from 3 to 9
        // are on. Levels 1 to 3 are therefore open.
        Assert.Equal(Enumerable.Range(0, 10).Select(level => level >= 3), Enumerable.Range(0, 10).Select(level => locks.GetChild(level).gameObject.activeSelf));
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentLevel2"));
        Play("click SelectButtonClicked", "wait 0.02");
        Assert.True(Playing("buttonclick"));
        // Select stays in LevelSelection after a frame, unlike the level buttons below.
        Assert.Equal("LevelSelection", Application.loadedLevelName);
        Play("click LevelButtonClicked 4");
        // The button index is zero-based, so button 4 stores level 5 in the mode-2 key.
        Assert.Equal(5, PlayerPrefs.GetInt("CurrentLevel2"));
        Assert.True(GameObject.Find("Loading").GetComponent<Image>().enabled);
        Play("wait 0.02");
        Assert.Equal("BusSelection", Application.loadedLevelName);
        Play("load LevelSelection", "click BackButtonClicked", "wait 0.02");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void ScrollLevelSelectionStoresTheLevel()
    {
        Play("load LevelSelectionScroll");
        Assert.Equal(1, Time.timeScale);
        Play("click LevelButtonClicked 6");
        // Here the level goes to the plain CurrentLevel key, so button 6 stores level 7.
        Assert.Equal(7, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.True(Playing("buttonclick"));
        Assert.True(GameObject.Find("Loading").GetComponent<Image>().enabled);
        Play("wait 0.02");
        Assert.Equal("Environment Selection", Application.loadedLevelName);
        Play("load LevelSelectionScroll", "click BackButtonClicked", "wait 0.02");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void LevelOpensFrozenWithItsObjective()
    {
        // The static flags are set true before the load, so the assertions below prove that
        // loading a level clears them.
        GameplayScript.isGameStarted = GameplayScript.isGameComplete = true;
        Play("set SelectedMode 1", "load Level1");
        Assert.Equal(0, Time.timeScale);
        Assert.DoesNotContain(true, GameButtonsShown());
        Assert.False(GameplayScript.isGameStarted || GameplayScript.isGameComplete);
        Assert.False(Shown("RivalCar1"));
        // The leading space is part of the expected text. Mode 1 gets the free-drive objective.
        Assert.Equal(" Go And Enjoy Drive", TextOf("ObjectiveText"));
        Play("click HideObjectiveDialog");
        Assert.False(Shown("ObjectiveDialog"));
        Play("click ShowObjectiveDialog");
        Assert.True(Shown("ObjectiveDialog"));
    }

    [Fact]
    public void ObjectiveTextFollowsTheMode()
    {
        Play("set SelectedMode 2", "load Level1");
        Assert.Equal(" Complete The Lap withIn Time", TextOf("ObjectiveText"));
        Assert.True(Shown("RivalCar1"));
        Play("set SelectedMode 3", "load Level1");
        Assert.Equal(" Objective", TextOf("ObjectiveText"));
    }

    [Fact]
    public void ObjectiveOkStartsTheGame()
    {
        Play("set SelectedMode 1", "load Level1", "click OkButtonClicked");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Playing("buttonclick"));
        // With no Controls preference, the first two game buttons show and the third stays hidden.
        Assert.Equal(new[] { true, true, false }, GameButtonsShown());
        Assert.True(GameplayScript.isGameStarted);
        Assert.False(Shown("ObjectiveDialog"));
        // The time bar stays hidden outside mode 2.
        Assert.False(Shown("timebar"));
    }

    [Fact]
    public void ControlsSettingPicksTheGameButtons()
    {
        Dictionary<int, bool[]> shown = new Dictionary<int, bool[]>
        {
            [1] = new[] { false, false, true },
            [3] = new[] { false, false, false },
            [4] = new[] { true, true, true },
        };
        // Each entry reloads Level1 and dismisses the objective, so each Controls value is checked
        // on a freshly built scene.
        foreach ((int controls, bool[] buttons) in shown)
        {
            Play("set Controls " + controls, "load Level1", "click OkButtonClicked");
            Assert.Equal(buttons, GameButtonsShown());
        }
    }

    [Fact]
    public void RivalCarSetsThatRivalsSpeed()
    {
        float[] speeds = { 0.5f, 0.52f, 0.57f, 0.62f, 0.8f };
        for (int rival = 1; rival <= 5; rival++)
        {
            Play("set SelectedMode 2", "set RivalCar " + rival, "load Level1", "click OkButtonClicked");
            Assert.True(Shown("timebar"));
            // Only the chosen rival gets its speed as the second key of its input curve. The
            // others keep (1, 1). For example, RivalCar 3 gives RivalCar3 the key (1, 0.57).
            Assert.Equal(speeds.Select((speed, car) => car + 1 == rival ? new Keyframe(1, speed) : new Keyframe(1, 1)),
                Enumerable.Range(1, 5).Select(car => GameObject.Find("RivalCar" + car).GetComponent<GasMotor>().inputCurve.keys[1]));
        }
    }

    [Fact]
    public void TimeLimitRunsOutToTheFailDialog()
    {
        Play("set SelectedMode 2", "load Level1", "wait 1");
        // Before OK is pressed, the timer text has not been written, even after a second.
        Assert.Null(TextOf("TimeText"));
        Play("click OkButtonClicked", "wait 0.5");
        // 0.5 s into a 90 s limit leaves 89.5 s, which shows as 1 minute and 29 whole seconds.
        Assert.Equal("1 : 29", TextOf("TimeText"));
        // Once the limit reaches zero, the game-over cover appears. The ad follows 1.5 s later,
        // and the fail dialog after another 1.5 s with the clock frozen.
        Play("wait 90");
        Assert.Equal("0 : 00", TextOf("TimeText"));
        Assert.True(Shown("GameOverCover"));
        Assert.Contains("[ad] Google interstitial shown", Play("wait 1.5"));
        Play("wait 1.5");
        Assert.False(Shown("GameOverCover"));
        Assert.True(Shown("GameFailDialog"));
        Assert.False(Playing("GPSound"));
        Assert.True(Playing("LevelFailsound"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void OnlyTheFirstEndCounts()
    {
        // A game over followed at once by a completion leaves only the fail result. The
        // completion's dialog and cash reward never happen.
        Play("load Level1", "click OkButtonClicked", "click ShowGameOver", "click ShowGameComplete", "wait 3.1");
        Assert.True(Shown("GameFailDialog"));
        Assert.False(Shown("GameCompleteCover") || Shown("GameCompleteDialog"));
        Assert.Equal(0, PlayerPrefs.GetInt("UserCash"));
    }

    [Fact]
    public void LevelCompleteRewardsAndUnlocksTheNextLevel()
    {
        Play("set SelectedMode 2", "set RivalCar 2", "set CurrentLevel 3", "set totalLevels2 3", "set UserCash 500", "load Level3");
        Play(Route);
        Assert.True(Shown("GameCompleteCover"));
        // Completing in mode 2 against rival 2 stores 2 as that rival's mission result.
        Assert.Equal(2, PlayerPrefs.GetInt("RivalMission2"));
        // The reward for level 3 is 3000, so the preset 500 becomes 3500. Levels 3 and 5 here both
        // pay 1000 times the level.
        Assert.Equal(3500, PlayerPrefs.GetInt("UserCash"));
        Assert.Equal("3000", TextOf("RewardText"));
        // The unlocked count moves from 3 to 4, so lock child 3 (level 4) is off on the next
        // LevelSelection visit.
        Assert.Equal(4, PlayerPrefs.GetInt("totalLevels2"));
        Assert.DoesNotContain(true, GameButtonsShown());
        Assert.False(Playing("GPSound"));
        Assert.True(Playing("LevelCompleteSound"));
        Assert.Contains("[ad] Google interstitial shown", Play("wait 1.5"));
        Play("wait 1.5");
        Assert.False(Shown("GameCompleteCover"));
        Assert.True(Shown("GameCompleteDialog"));
        Assert.Equal(0, Time.timeScale);
        Play("load LevelSelection");
        Assert.False(GameObject.Find("Locks").transform.GetChild(3).gameObject.activeSelf);
    }

    [Fact]
    public void Mode3PaysAFlat500FromLevel6()
    {
        // From level 6, mode 3 pays a flat 500 instead of 6000. Level 5 then pays 5000, so cash
        // ends at 0 + 500 + 5000 = 5500.
        Play("set SelectedMode 3", "set CurrentLevel 6", "load Level6", "click ShowGameComplete");
        Assert.Equal("500", TextOf("RewardText"));
        Play("set CurrentLevel 5", "load Level5", "click ShowGameComplete");
        Assert.Equal("5000", TextOf("RewardText"));
        Assert.Equal(5500, PlayerPrefs.GetInt("UserCash"));
    }

    [Fact]
    public void PauseHoldsTheTimeLimitUntilResume()
    {
        // MainMenu is loaded first so that ads are initialised and pausing shows the Unity ad.
        Play("load MainMenu", "set SelectedMode 2", "load Level1", "click OkButtonClicked", "wait 0.5");
        Assert.Contains("[ad] Unity ad shown", Play("click pausebuttonclicked"));
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("PauseDialog"));
        Assert.True(PauseMenuScript.isGamePaused);
        Play("wait 2");
        // Pausing sets the time scale to 0, so two seconds of waiting leave the timer at the 1 :
        // 29 it showed before the pause.
        Assert.Equal("1 : 29", TextOf("TimeText"));
        Play("click ResumeButtonClicked");
        Assert.False(Shown("PauseDialog"));
        Assert.False(PauseMenuScript.isGamePaused);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void NitroButtonHoldsTheNitro()
    {
        Play("load Level1", "click NitroButtonClickedDown");
        Assert.True(Object.FindObjectOfType<VehicleNitro>().nitro);
        Assert.True(Playing("NitroSound"));
        Play("click NitroButtonClickedUp");
        Assert.False(Object.FindObjectOfType<VehicleNitro>().nitro || Playing("NitroSound"));
    }

    [Fact]
    public void ControlsHideAndShow()
    {
        Play("load Level1", "click HideControls");
        Assert.False(Shown("Controls"));
        Play("click ShowControls");
        Assert.True(Shown("Controls"));
    }

    [Fact]
    public void CompleteDialogGoesOn()
    {
        // A stored mode-2 level of 10 is past the last level. Next then wraps to Level1 and stores
        // 1.
        Play("set SelectedMode 2", "set CurrentLevel 11", "set CurrentLevel_M2 10", "load Level10");
        Play(Complete);
        Play("click NextButtonClicked");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Playing("buttonclick"));
        Play("wait 0.02");
        Assert.Equal("Level1", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel_M2"));
        Play(Complete);
        // The prefs are changed while the complete dialog is still up. Next then reads mode 3 and
        // goes to RivalSelection, storing CurrentLevel 4 + 1 = 5.
        Play("set SelectedMode 3", "set CurrentLevel 4", "click NextButtonClicked", "wait 0.02");
        Assert.Equal("RivalSelection", Application.loadedLevelName);
        Assert.Equal(5, PlayerPrefs.GetInt("CurrentLevel"));
        Play("set SelectedMode 2", "load Level2");
        Play(Complete);
        string output = Play("click HomeButtonClicked");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Playing("buttonclick"));
        Assert.Contains("[ad] Google interstitial shown", output);
        Play("wait 0.02");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        // Going home from Level2's complete dialog stores 2 as the mode-2 level.
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel_M2"));
    }

    [Fact]
    public void StoredLevel11GoesBackTo1()
    {
        // Home from level 10 also wraps the stored level: 10 + 1 = 11 becomes 1.
        Play("set SelectedMode 2", "set CurrentLevel_M2 10", "load Level10");
        Play(Complete);
        Play("click HomeButtonClicked");
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel_M2"));
    }

    [Fact]
    public void FailDialogRestartsOrGoesHome()
    {
        Play("load Level4");
        Play(Fail);
        Play("click RestartButtonClicked");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Playing("buttonclick"));
        Play("wait 0.02");
        Assert.Equal("Level4", Application.loadedLevelName);
        Assert.False(Shown("GameFailDialog"));
        Play(Fail);
        // Without a prior MainMenu visit, ads were never initialised, so going home shows the
        // interstitial.
        Assert.Contains("[ad] Google interstitial shown", Play("click HomeButtonClicked", "wait 0.02"));
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void UnityAdShowsInsteadOfTheInterstitialWhenReady()
    {
        // Visiting MainMenu first initialises ads. The Unity ad then replaces the interstitial
        // entirely, and no other ad line is printed.
        Play("load MainMenu", "load Level1");
        Play(Fail);
        string output = Play("click HomeButtonClicked");
        Assert.Contains("[ad] Unity ad shown", output);
        Assert.DoesNotContain("Google", output);
    }

    [Fact]
    public void ParkingFillsTheGaugeAndSnapsTheBuses()
    {
        // Only Bus1 starts parking. Another bus in the spot leaves the gauge hidden.
        Play("load Level1", "click OkButtonClicked", "enter ParkingPosition Bus2", "wait 0.1");
        Assert.False(Shown("ParkingGauge"));
        Play("enter ParkingPosition Bus1", "wait 0.5");
        Image gauge = GameObject.Find("ParkingGauge").GetComponent<Image>();
        // Half a second in the spot fills the gauge to about half, which fits a fill of about one
        // second.
        Assert.InRange(gauge.fillAmount, 0.4f, 0.6f);
        Play("exit ParkingPosition Bus1");
        Assert.False(gauge.gameObject.activeSelf);
        // Leaving the spot hides the gauge and resets its fill, so parking must restart from zero.
        Assert.Equal(0, gauge.fillAmount);
        Play("enter ParkingPosition Bus1", "wait 1.1");
        // Once parking completes, the fill is reset.
        Assert.Equal(0, gauge.fillAmount);
        Transform spot = GameObject.Find("ParkingPosition").transform;
        for (int bus = 0; bus < 4; bus++)
        {
            Transform car = GameObject.Find("Cars").transform.GetChild(bus);
            // The four cars are stacked over the spot: child n sits at the spot's x and z at
            // height n + 1, with the spot's rotation. They are made kinematic so physics does not
            // move them.
            Assert.Equal(new Vector3(spot.position.x, bus + 1, spot.position.z), car.position);
            Assert.Equal(spot.rotation, car.rotation);
            Assert.True(car.GetComponent<Rigidbody>().isKinematic);
        }
        Assert.False(Shown("MainCamera"));
        Assert.True(Shown("ParkingCamera"));
        Assert.True(Shown("OpenGateButton"));
        // After parking, the parking camera and the gate button replace the main camera. The
        // marker and arrow are hidden.
        Assert.False(Shown("ParkingMarker") || Shown("arrow"));
    }

    [Fact]
    public void PassengerBoardsAndReleasesTheBuses()
    {
        Play("load Level1", "click OkButtonClicked", "enter ParkingPosition Bus1", "wait 1.1", "click DoorOpenButtonClicked");
        GameObject passenger = GameObject.Find("Passenger");
        // Opening the door starts the passenger walking along its spline with the walk animation.
        // The gate button is hidden so it cannot be pressed again.
        Assert.True(passenger.GetComponent<splineMove>().enabled);
        Assert.True(passenger.GetComponent<Animator>().GetBool("walk"));
        Assert.False(Shown("OpenGateButton"));
        Play("enter PassengerEnd Passenger", "wait 0.1");
        Assert.Equal(1, ParkingPositionScript.PassengerCount);
        Assert.False(passenger.activeSelf);
        Assert.True(Shown("MainCamera"));
        Assert.False(Shown("ParkingCamera"));
        // Once the passenger reaches its end point, the buses become non-kinematic and can drive
        // again. The final stop replaces the parking spot.
        Assert.DoesNotContain(true, Enumerable.Range(1, 4).Select(bus => GameObject.Find("Bus" + bus).GetComponent<Rigidbody>().isKinematic));
        Assert.True(Shown("FinalPosition"));
        Assert.False(Shown("ParkingPosition"));
    }

    [Fact]
    public void FinalStopCompletesTheLevel()
    {
        Play("load Level1");
        Play(Route);
        // The Route ends with one passenger delivered at the final stop and the level-complete
        // cover showing.
        Assert.Equal(1, FinalPositionScript.PassengerCount);
        Assert.True(Shown("FinalPosition"));
        Assert.False(Shown("FinalPassenger"));
        Assert.True(Shown("GameCompleteCover"));
    }

    [Fact]
    public void FlameCyclesFourSpritesThenHides()
    {
        Play("load Level1", "click OkButtonClicked");
        Image flame = GameObject.Find("Flame").GetComponent<Image>();
        List<string> seen = new List<string>();
        // 40 steps of 0.02 s sample 0.8 s. Only changes of state are kept, so the list shows the
        // order of sprites and not their durations.
        for (int frame = 0; frame < 40; frame++)
        {
            Play("wait 0.02");
            string shows = flame.enabled ? flame.sprite.name : "off";
            // On an empty list, LastOrDefault returns null, so the first state is always recorded.
            if (seen.LastOrDefault() != shows)
            {
                seen.Add(shows);
            }
        }
        // The flame runs through four sprites, then is hidden, and the same pattern starts again.
        Assert.Equal(new[] { "off", "flame1", "flame2", "flame3", "flame4", "off", "flame1", "flame2", "flame3", "flame4", "off" }, seen.Take(11));
    }

    [Fact]
    public void PoliceLightsFlashBlueThenRed()
    {
        Play("load Level1", "click OkButtonClicked");
        LensFlayerHandlerScript lights = Object.FindObjectOfType<LensFlayerHandlerScript>();
        // The list starts with blue because the lights start in that state, which keeps the first
        // sample from being recorded twice.
        List<string> seen = new List<string> { "blue" };
        for (int frame = 0; frame < 60; frame++)
        {
            Play("wait 0.02");
            // An empty string means both lights are off, and "bluered" would mean both are on.
            string shows = (lights.car1BL.enabled ? "blue" : "") + (lights.car1RL.enabled ? "red" : "");
            if (seen.Last() != shows)
            {
                seen.Add(shows);
            }
        }
        // Over 1.2 s, the blue light flashes twice, then the red light flashes twice, then blue
        // returns.
        Assert.Equal(new[] { "blue", "", "blue", "", "red", "", "red", "", "blue" }, seen.Take(9));
    }
}
