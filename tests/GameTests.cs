/*
 * Exercises the game end to end through Host, which boots a scene by index and takes text
 * commands: wait, click, key, axis and send. Console output is captured and stands as the record
 * of scene loads, opened URLs, sounds and ad calls. The small helpers then read object state back
 * by name. Most tests boot first, set PlayerPrefs or positions, and only then issue the first
 * wait, so the scene's start code sees the planted values.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays through the start's own host: its scenes, its input lines, the stand-in's frames.
public class GameTests
{
    /// <summary>
    /// Each call swaps in a fresh StringWriter, so the returned text covers only these commands and
    /// nothing printed by earlier calls; tests that need more concatenate the results themselves.
    /// </summary>
    static string Run(params string[] lines)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        foreach (var line in lines) Host.Do(line);
        return output.ToString();
    }

    /// <summary>
    /// The Dell test relies on this yielding null once an object has been destroyed.
    /// </summary>
    static GameObject Find(string name) => Host.Find(name);

    static Vector3 At(string name) => Find(name).transform.position;

    static bool Active(string name) => Find(name).activeSelf;

    // o for an unlocked level: collider on, lock hidden; x for a locked one.
    static string Locks() => string.Concat(Enumerable.Range(1, 10).Select(i => Find("level" + i)).Select(l =>
        (l.GetComponent<BoxCollider>().enabled ? "o" : "x") + (l.GetComponent<SpriteRenderer>().enabled ? "x" : "o")));

    /// <summary>
    /// Sprite names are compared against level names such as "level2" and digits such as "3".
    /// </summary>
    static string Sprite(string name) => Find(name).GetComponent<SpriteRenderer>().sprite.name;

    [Fact]
    public void MainMenuStartsAndPlayLoadsLevelSelection()
    {
        // Booting with no index gives the menu, scene 0, which is where Back and Escape return
        // elsewhere.
        Host.Boot();
        // The prefs and the time scale are planted before the first wait, so the menu's start code
        // must reset all three to pass.
        PlayerPrefs.SetInt("dialogcalled", 1);
        PlayerPrefs.SetInt("ADD", 1);
        Time.timeScale = 0;
        var play = Find("play").GetComponent<SpriteRenderer>();
        var output = Run("wait 0.1", "click play");
        Assert.Equal((1f, 0, 0), (Time.timeScale, PlayerPrefs.GetInt("dialogcalled"), PlayerPrefs.GetInt("ADD")));
        Assert.Contains("LoadAdNetworks", output);
        // Clicking the play button also tints its sprite gray.
        Assert.Equal(Color.gray, play.color);
        Assert.Contains("scene 1: levelselection", output);
    }

    [Fact]
    public void MoreAppsAndFeedbackOpenTheirUrls()
    {
        Host.Boot();
        // Only the URL scheme prefixes are checked, not the full addresses.
        Assert.Contains("open URL: market://search?q=", Run("click moreapps"));
        Assert.Contains("open URL: mailto:", Run("click feedback"));
    }

    [Fact]
    public void ExitDialogOpensClosesAndQuits()
    {
        Host.Boot();
        // Escape shows the exit dialog and hides name and bar; No reverses exactly those three
        // flags.
        var output = Run("key Escape");
        Assert.True(Active("dialogexit") && !Active("name") && !Active("bar"));
        Run("click no");
        Assert.True(!Active("dialogexit") && Active("name") && Active("bar"));
        // Across three Escapes and the exit click, exactly two interstitial calls are expected,
        // and the dialog must end up open.
        output += Run("key Escape", "key Escape", "click exit");
        Assert.Equal(2, Regex.Matches(output, "HZInterstitialAd.show").Count);
        Assert.True(Active("dialogexit"));
        Run("click yes");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void SavedLevelsAreUnlockedUpToTenAndALockedOneCannotBePicked()
    {
        // Cases: a saved 11 is capped at 10, 3 is kept, and 0 is raised to 1; the corrected value
        // is also written back.
        foreach (var (saved, open) in new[] { (11, 10), (3, 3), (0, 1) })
        {
            Host.Boot(1);
            PlayerPrefs.SetInt("LevelOpen", saved);
            Run("wait 0.1");
            // For open = 3 the expected string is six o's followed by fourteen x's.
            Assert.Equal(string.Concat(Enumerable.Repeat("oo", open)) + string.Concat(Enumerable.Repeat("xx", 10 - open)), Locks());
            Assert.Equal(open, PlayerPrefs.GetInt("LevelOpen"));
        }
        // The last boot left only level1 open, so clicking locked level3 keeps the preview on
        // level1 and play loads scene 2.
        Run("click level3");
        Assert.Equal("level1", Sprite("image"));
        Assert.Contains("scene 2: level1", Run("click play"));
    }

    [Fact]
    public void PickedLevelIsPlayedAndBackGoesToTheMenu()
    {
        Host.Boot(1);
        PlayerPrefs.SetInt("LevelOpen", 2);
        var loading = Find("loading");
        Run("wait 0.1");
        Assert.Equal("level1", Sprite("image"));
        Run("click level2");
        Assert.Equal("level2", Sprite("image"));
        // Level n loads scene n + 1, so level2 is scene 3, and the loading object turns on.
        Assert.Contains("scene 3: level2", Run("click play"));
        Assert.True(loading.activeSelf);
        // Both the back button and the Escape key must return to scene 0.
        foreach (var input in new[] { "click back", "key Escape" })
        {
            Host.Boot(1);
            Run("wait 0.1", input);
            Assert.Equal(0, Application.loadedLevel);
        }
    }

    [Fact]
    public void LevelNumberShowsAndGoesASecondAfterDell()
    {
        // Scene 4 is level3 under the same offset, hence the digit sprite "3".
        Host.Boot(4);
        Run("wait 0.1");
        Assert.Equal("3", Sprite("LevelDisplay"));
        // After Dell the display must survive 0.9 s and be gone by 1.1 s, which brackets the
        // one-second delay.
        Run("send LevelDisplay Dell", "wait 0.9");
        Assert.NotNull(Find("LevelDisplay"));
        Run("wait 0.2");
        Assert.Null(Find("LevelDisplay"));
    }

    [Fact]
    public void EndDialogsShow()
    {
        // Scene 5 is level4; success from empty prefs stores LevelOpen 5 and Cash 3000.
        Host.Boot(5);
        Assert.Contains("sound: complete", Run("wait 0.1", "send GameDialogs Dia_Success"));
        Assert.True(Active("success") && !Active("pause"));
        Assert.Equal((5, 3000), (PlayerPrefs.GetInt("LevelOpen"), PlayerPrefs.GetInt("Cash")));
        var car = At("car");
        // Once success shows, the traffic car must not move for a full second.
        Run("wait 1");
        Assert.Equal(car, At("car"));

        Host.Boot(2);
        Assert.Contains("sound: fail", Run("wait 0.1", "send GameDialogs Dia_Failed"));
        Assert.True(Active("failed"));
        Host.Boot(2);
        // GameOver still shows after TimesUp, and the time scale ends at 0.
        Run("wait 0.1", "send GameDialogs Dia_TimesUp", "send GameDialogs Dia_GameOver");
        Assert.True(Active("timesup") && Active("gameover"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void FirstEndDialogWinsAndSuccessNeverLowersTheSave()
    {
        Host.Boot(2);
        // Failed comes first, so Success and TimesUp are ignored: no completion sound, no save,
        // and the time scale stays at 1.
        var output = Run("wait 0.1", "send GameDialogs Dia_Failed", "send GameDialogs Dia_Success", "send GameDialogs Dia_TimesUp");
        Assert.False(Active("success") || Active("timesup") || output.Contains("sound: complete"));
        Assert.Equal((0, 1f), (PlayerPrefs.GetInt("LevelOpen"), Time.timeScale));

        Host.Boot(5);
        // A save already past this level must not be lowered, and cash must not be reset either.
        PlayerPrefs.SetInt("LevelOpen", 7);
        PlayerPrefs.SetInt("Cash", 5000);
        Run("wait 0.1", "send GameDialogs Dia_Success");
        Assert.Equal((7, 5000), (PlayerPrefs.GetInt("LevelOpen"), PlayerPrefs.GetInt("Cash")));
    }

    [Fact]
    public void PauseResumeAndDialogButtonsWithAnInterstitialEverySecondRestart()
    {
        Host.Boot(2);
        // While paused the car holds still; Resume must restore a time scale of 1 even after it
        // was forced to 0.
        Run("wait 0.1", "send GameDialogs Dia_Paused true");
        var car = At("car");
        Run("wait 0.5");
        Assert.True(Active("paused"));
        Assert.Equal(car, At("car"));
        Time.timeScale = 0;
        Run("send GameDialogs Btn_Resume", "wait 0.5");
        Assert.True(!Active("paused") && Time.timeScale == 1 && !At("car").Equals(car));

        // Next moves from scene 2 to 3; Restart reloads scene 3 and builds a new car.
        Run("send GameDialogs Btn_Next");
        Assert.Equal(3, Application.loadedLevel);
        var old = Find("car");
        var output = Run("send GameDialogs Btn_Restart");
        Assert.Contains("scene 3: level2", output);
        Assert.NotSame(old, Find("car"));
        // Only the first of two restarts shows an interstitial, and the GamePlayAd counter ends
        // back at 0.
        Assert.Contains("HZInterstitialAd.show", output);
        Assert.DoesNotContain("HZInterstitialAd.show", Run("send GameDialogs Btn_Restart"));
        Assert.Equal(0, PlayerPrefs.GetInt("GamePlayAd"));
        Run("send GameDialogs Btn_Main");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void TrafficLoopsThroughItsWaypoints()
    {
        Host.Boot(2);
        // Up to 100 steps of 0.1 s, so 10 s; "last" latches once the car is within 3 units of
        // waypoint4, and the loop passes only if the car then comes back near waypoint1.
        bool last = false, backToFirst = false;
        for (int i = 0; i < 100 && !backToFirst; i++)
        {
            Run("wait 0.1");
            last |= Vector3.Distance(At("car"), At("waypoint4")) < 3;
            backToFirst = last && Vector3.Distance(At("car"), At("waypoint1")) < 3;
        }
        Assert.True(backToFirst);
    }

    [Fact]
    public void TrafficWaitsWhileACarIsAhead()
    {
        Host.Boot(2);
        Run("wait 0.5");
        // A blocker tagged trafficcollider, placed 6 units ahead, must hold the car for 4 s; once
        // it is deactivated the car must move within 1.5 s.
        var ahead = new GameObject("ahead") { tag = "trafficcollider" };
        ahead.AddComponent<BoxCollider>();
        ahead.transform.position = At("car") + Find("car").transform.forward * 6;
        var stop = At("car");
        Run("wait 4");
        Assert.Equal(stop, At("car"));
        ahead.SetActive(false);
        Run("wait 1.5");
        Assert.NotEqual(stop, At("car"));
    }

    [Fact]
    public void ChosenExcavatorStaysAndDumperTakesOver()
    {
        Host.Boot(2);
        // Choice 1 activates excavator2 instead of excavator1, and the dumper starts kinematic.
        PlayerPrefs.SetInt("choice", 1);
        Run("wait 0.1");
        Assert.True(!Active("excavator1") && Active("excavator2") && Find("dumper").rigidbody.isKinematic);
        Assert.True(Find("VehicleController").GetComponent<AudioListener>().enabled);
        // After ChangeCar the dumper turns non-kinematic and drives forward past z = 1; applying
        // brakes then holds it still.
        Run("send dumper Pause true", "send VehicleController ChangeCar", "axis Vertical 1", "wait 1");
        Assert.True(!Find("dumper").rigidbody.isKinematic && At("dumper").z > 1);
        Run("axis Vertical 0", "send VehicleController ApplyBreaks true");
        var stop = At("dumper");
        Run("wait 1");
        Assert.Equal(stop, At("dumper"));
    }

    [Fact]
    public void DrivingOntoTheParkingParksTheExcavator()
    {
        Host.Boot(2);
        var excavator = Find("excavator1").transform;
        // Steering right for 0.5 s must turn the excavator's forward past x = 0.3, then straight
        // driving for 6 s reaches the parking.
        Run("axis Horizontal 1", "wait 0.5");
        Assert.True(excavator.forward.x > 0.3f);
        Run("axis Horizontal -1", "wait 0.5", "axis Horizontal 0", "axis Vertical 1", "wait 6");
        // Parking snaps x and z to parkingRef, hides the markers and disables Rotation.
        Assert.Equal((At("parkingRef").x, At("parkingRef").z), (excavator.position.x, excavator.position.z));
        Assert.False(Active("arrow") || Active("parking") || Active("Excavator_parking") || excavator.GetComponent<Rotation>().enabled);
        var parked = excavator.position;
        Run("wait 1.5");
        Assert.Equal(parked, excavator.position);
        // 1.5 s later Excavator_parking appears and the camera sits at its position plus the
        // follow offset; re-enabling parking for 4 s changes neither.
        var behind = At("Excavator_parking") + Find("MainCamera").GetComponent<CameraFollow>().offset;
        Assert.True(Active("Excavator_parking"));
        Assert.Equal(behind, At("MainCamera"));
        Find("parking").SetActive(true);
        Run("wait 4");
        Assert.True(Active("parking"));
        Assert.Equal(behind, At("MainCamera"));
    }

    [Fact]
    public void ArrowTurnsToItsTarget()
    {
        Host.Boot(2);
        Find("parking").transform.position = new Vector3(-20, 0, 10);
        Run("wait 0.1");
        var arrow = Find("arrow").transform;
        // The arrow must face the parking to within 1e-3 after one short wait.
        Assert.True(Vector3.Distance(arrow.forward, (At("parking") - arrow.position).normalized) < 1e-3f);
    }

    [Fact]
    public void ManPlaysWhenTheVehicleEntersTheTrigger()
    {
        Host.Boot(2);
        // Driving forward for 3 s reaches the man's trigger, which logs "Entered" and plays "Take
        // 001".
        Assert.Contains("Entered", Run("axis Vertical 1", "wait 3"));
        Assert.Equal("Take 001", Find("man").animation.playing);
    }

    [Fact]
    public void PathShowDrawsALineBetweenSuccessiveWaypoints()
    {
        Host.Boot(2);
        // The capture keeps the text between "gizmo line" and " in "; four waypoints give three
        // segments and no closing one.
        var lines = Regex.Matches(Run("send path OnDrawGizmos"), "gizmo line (.*) in ").Select(m => m.Groups[1].Value.Trim()).ToArray();
        Assert.Equal(new[] { "(30.0, 1.0, 0.0) to (30.0, 1.0, 30.0)", "(30.0, 1.0, 30.0) to (60.0, 1.0, 30.0)",
            "(60.0, 1.0, 30.0) to (60.0, 1.0, 0.0)" }, lines);
    }

    [Fact]
    public void UtilsScaleToTheScreenAndReadTheBackKey()
    {
        Host.Boot();
        (Screen.width, Screen.height) = (1920, 1080);
        // Against an 800×480 reference: 400 × 1920 / 800 = 960 and 240 × 1080 / 480 = 540, and
        // both function pairs agree here.
        Assert.Equal((960f, 540f, 960f, 540f), (Utils.getX(400), Utils.getY(240), Utils.percX(400), Utils.percY(240)));
        (Screen.width, Screen.height) = (800, 480);
        // An added key reads as pressed until Engine.Frame advances a frame.
        Input.keys.Add(KeyCode.Escape);
        Assert.True(new Utils().isBackKeyPressed());
        Engine.Frame();
        Assert.False(new Utils().isBackKeyPressed());
    }
}
