/*
 * Checks the game's scripts end to end by feeding Program.Run the same one-line commands a player
 * types, so every accepted command also advances one frame of 1/60 s. All tests share static
 * engine state: PlayerPrefs, Player.Log and Player.Objects. Load resets the first two before
 * opening a scene, and Player.Open clears the objects and pending timers. The helpers find objects
 * by the names Scenes gives them, such as level buttons named by number. The last tests open a
 * scene name the builder does not build, then add objects by hand and drive Player.Frame directly
 * with chosen time steps.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test drives a scene with the example's commands and reads the objects, PlayerPrefs and log.
public class GameTests {
    /// <summary>
    /// The line is the assertion's message, so a refused command is named in the failure.
    /// </summary>
    static void Do(params string[] lines) {
        foreach (var line in lines) Assert.True(Program.Run(line), line);
    }

    /// <summary>
    /// A zero leaves the key unset, and GetInt then gives 0, so the scripts see the same state as
    /// on a first run.
    /// </summary>
    static void Load(string scene, int unlockedLevel = 0, int levelId = 0) {
        PlayerPrefs.DeleteAll();
        Player.Log.Clear();
        if (unlockedLevel > 0) PlayerPrefs.SetInt("UnlockedLevel", unlockedLevel);
        if (levelId > 0) PlayerPrefs.SetInt("LevelID", levelId);
        Do("load " + scene);
    }

    static T Script<T>() => GameObject.Find(Application.loadedLevelName).GetComponent<T>();

    /// <summary>
    /// A level counts as locked while its Lock child is active.
    /// </summary>
    static bool Locked(int level) => GameObject.Find(level.ToString()).transform.GetChild(0).gameObject.activeSelf;

    static string Sprite(int level) => GameObject.Find(level.ToString()).GetComponent<Image>().sprite.name;

    [Fact]
    public void PlayOpensLevelSelection() {
        Load("MainMenuScene");
        var menu = Script<MainMenuScene>();
        Assert.False(menu.loadingImage.activeSelf);
        Assert.False(menu.exitDialogue.activeSelf);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Do("click playPressed");
        // The menu's objects, held through the script, stay readable after the frame has already
        // opened LevelSelectionScene.
        Assert.False(menu.logoImage.activeSelf || menu.moreAppBtn.activeSelf || menu.playBtn.activeSelf);
        Assert.True(menu.loadingImage.activeSelf);
        Assert.Equal("LevelSelectionScene", Application.loadedLevelName);
    }

    [Fact]
    public void ExitDialogueShowsHidesAndQuits() {
        Load("MainMenuScene");
        // The tap is seen by GetKeyDown during this command's one frame and cleared after it.
        Do("key Escape");
        Assert.NotNull(GameObject.Find("ExitDialogue"));
        Assert.Contains("ads: ShowAdmobInterstitial", Player.Log);
        Do("click NoButtonOnClick");
        Assert.Null(GameObject.Find("ExitDialogue"));
        Do("click YesButtonOnClick");
        Assert.Equal("Quit", Player.Log.Last());
    }

    [Fact]
    public void StoreLinksOpenWithClickSound() {
        Load("MainMenuScene");
        Do("click moreAppsPressed", "click RateUsPressed");
        // Skip(1) passes over "scene MainMenuScene", the first line logged after Load cleared the
        // log.
        Assert.Equal(new[] {
            "PlayOneShot click", "OpenURL market://search?q=pub:" + Application.companyName,
            "PlayOneShot click", "OpenURL market://details?id=" + Application.bundleIdentifier,
        }, Player.Log.Skip(1));
    }

    [Fact]
    public void LevelSelectionOpensAtHighestUnlockedLevel() {
        Load("LevelSelectionScene");
        Assert.Contains("ads: start_ad", Player.Log);
        Assert.False(Locked(1));
        Assert.True(Locked(2));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelID"));
        // The current level's button shows sprite 1_2, while every button is built with i_1.
        Assert.Equal("1_2", Sprite(1));

        Load("LevelSelectionScene", unlockedLevel: 3);
        Assert.False(Locked(3));
        Assert.True(Locked(4));
        Assert.Equal(3, PlayerPrefs.GetInt("LevelID"));
        Assert.Equal("3_2", Sprite(3));
    }

    [Fact]
    public void SelectingUnlockedLevelOpensGamePlay() {
        Load("LevelSelectionScene", unlockedLevel: 3);
        var images = Enumerable.Range(1, 15).Select(i => GameObject.Find(i.ToString()).GetComponent<Image>()).ToArray();
        var loading = Script<LevelSelectionScene>().loadImage;
        // The third word, "2", passes the button named 2 as the argument.
        Do("click SelectLevel 2");
        Assert.Equal(2, PlayerPrefs.GetInt("LevelID"));
        // Level 3's highlight, set when the scene opened, returns to 3_1, so only the selected
        // button shows _2.
        Assert.Equal(Enumerable.Range(1, 15).Select(i => i + (i == 2 ? "_2" : "_1")), images.Select(image => image.sprite.name));
        Assert.True(loading.activeSelf);
        Assert.Equal("GamePlay", Application.loadedLevelName);
    }

    [Fact]
    public void SelectingLockedLevelShowsPopup() {
        Load("LevelSelectionScene");
        // With UnlockedLevel unset, level 5 is locked, so the scene stays open and LevelID keeps
        // 1.
        Do("click SelectLevel 5");
        Assert.NotNull(GameObject.Find("LockPopup"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelID"));
        Assert.Equal("5_1", Sprite(5));
        Assert.Equal("LevelSelectionScene", Application.loadedLevelName);
        Do("click okBtnOnClick");
        Assert.Null(GameObject.Find("LockPopup"));
    }

    [Fact]
    public void BackOpensMainMenuWithInterstitial() {
        Load("LevelSelectionScene");
        Do("click OnBack");
        Assert.Equal("MainMenuScene", Application.loadedLevelName);
        Assert.Contains("ads: ShowAdmobInterstitial", Player.Log);
    }

    [Fact]
    public void BackPressShowsAdThenQuits() {
        Load("LevelSelectionScene");
        Do("key Escape");
        Assert.Contains("StartApp back-press ad shown for LevelSelectionScene", Player.Log);
        Assert.DoesNotContain("Quit", Player.Log);
        // The stub's ad is shown once, so the second back-press gets false from onBackPressed and
        // the game quits.
        Do("key Escape");
        Assert.Equal("Quit", Player.Log.Last());
    }

    [Fact]
    public void LevelOpensAtItsSpawnPointWithItsBriefingAndTime() {
        Load("GamePlay", levelId: 2);
        var bus = GameObject.Find("CityBus").transform;
        var spawn = GameObject.Find("Spawn2").transform;
        Assert.Equal(spawn.position, bus.position);
        Assert.Equal(spawn.eulerAngles, bus.eulerAngles);
        Assert.StartsWith("Follow offroad map, Pick 3 passangers", GameObject.Find("ObjectiveText").GetComponent<Text>().text);
        var timer = GameObject.Find("TimerText").GetComponent<Text>();
        Assert.Equal("03:19", timer.text);
        // Sixty frames of 1/60 s take one second off the shown time.
        Do("wait 1");
        Assert.Equal("03:18", timer.text);
    }

    [Fact]
    public void TimeRunningOutEndsTheGame() {
        Load("GamePlay", levelId: 1);
        // 10800 frames, three minutes of game time.
        Do("wait 180");
        Assert.Equal("Time'sUp", PlayerPrefs.GetString("GameOver"));
        Assert.Equal("GameOverScene", Application.loadedLevelName);
    }

    [Fact]
    public void EachHitCostsAHeartAndTheThirdFailsTheLevel() {
        Load("GamePlay", levelId: 1);
        for (var hit = 1; hit <= 3; hit++) {
            Do("hit Rock");
            Assert.Null(GameObject.Find("Heart" + hit));
            Assert.Equal(hit, Player.Log.Count(line => line == "Vibrate"));
        }
        // 54 frames are not yet enough and 12 more are, so the fail scene opens after a delay that
        // lies between these two waits.
        Do("wait 0.9");
        Assert.Equal("GamePlay", Application.loadedLevelName);
        Do("wait 0.2");
        Assert.Equal("GameFail", PlayerPrefs.GetString("GameOver"));
        Assert.Equal("GameOverScene", Application.loadedLevelName);
    }

    [Fact]
    public void PassengersFollowTheBusAndOnlyTheTouchedOneGoes() {
        Load("GamePlay", levelId: 1);
        var bus = GameObject.Find("CityBus").transform;
        var agent = GameObject.Find("Passenger1").GetComponent<NavMeshAgent>();
        bus.position = new Vector3(3, 4, 5);
        // "wait 0" runs exactly one frame, enough for one Update to copy the bus position into the
        // agent's destination.
        Do("wait 0");
        Assert.Equal(bus.position, agent.destination);
        // Both a collision and a trigger enter remove only the touched passenger, each time in a
        // freshly loaded scene.
        foreach (var touch in new[] { "hit", "enter" }) {
            Load("GamePlay", levelId: 1);
            Do(touch + " Passenger2");
            Assert.Null(GameObject.Find("Passenger2"));
            Assert.NotNull(GameObject.Find("Passenger1"));
        }
    }

    [Fact]
    public void PickAndDropCompleteTheLevel() {
        Load("GamePlay", levelId: 1);
        var steps = GameObject.Find("Objectives1").GetComponent<Objectives2>();
        var bus = GameObject.Find("CityBus").GetComponent<Rigidbody>();
        // Drop1 comes second in objectiveSeq, so parking there first counts nothing and the
        // pick-drop camera stays off.
        Do("enter StopFront", "enter StopRear", "enter Drop1", "wait 1");
        Assert.Equal(0, steps.objectiveDone);
        Assert.Null(GameObject.Find("PickDropCamera"));

        // Leaving Drop1 and parking at Pick1 counts a step: the pick-drop camera turns on and the
        // main camera is disabled, so Camera.main gives null.
        Do("exit Drop1", "enter Pick1");
        Assert.NotNull(GameObject.Find("PickDropCamera"));
        Assert.Null(Camera.main);
        Do("wait 0.5");
        Assert.True(bus.isKinematic);
        // By two seconds after the step the bus moves again and the cameras are back as before.
        Do("wait 1.5");
        Assert.False(bus.isKinematic);
        Assert.NotNull(Camera.main);
        Assert.Null(GameObject.Find("PickDropCamera"));
        Assert.Equal(1, steps.objectiveDone);

        Do("exit Pick1", "enter Drop1", "wait 1");
        // UnlockedLevel was unset, so GetInt gave 0; next = 1 + 1 = 2 is above it and within the
        // 15 level children.
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevel"));
        Do("wait 4.1");
        Assert.Equal("LevelComplete", PlayerPrefs.GetString("GameOver"));
        Assert.Equal("GameOverScene", Application.loadedLevelName);
        Assert.DoesNotContain(Player.Log, line => line.Contains("Exception"));

        Do("load LevelSelectionScene");
        Assert.False(Locked(2));
        Assert.Equal(2, PlayerPrefs.GetInt("LevelID"));
    }

    [Fact]
    public void CompletingALevelNeverLowersOrPassesTheLastLevel() {
        // For (15, 15), next = 16 exceeds the 15 level children; for (2, 5), next = 3 is not above
        // 5, so UnlockedLevel stays as set in both cases.
        foreach (var (levelId, unlocked) in new[] { (15, 15), (2, 5) }) {
            Load("GamePlay", unlocked, levelId);
            Do("enter StopFront", "enter StopRear", "enter Pick" + levelId, "exit Pick" + levelId, "enter Drop" + levelId, "wait 1");
            Assert.True(GameObject.Find("Objectives" + levelId).GetComponent<Objectives2>().isAllObjectivesDone);
            Assert.Equal(unlocked, PlayerPrefs.GetInt("UnlockedLevel"));
        }
    }

    [Fact]
    public void SplashSpawnsForEachParticleAboveMaxEnergy() {
        // "Effects" is not in Scenes.Names, so Build only logs and the scene starts empty.
        Player.Open("Effects");
        var emitter = new GameObject("Water").AddComponent<ParticleEmitter>();
        emitter.maxEnergy = 1;
        emitter.particles = new[] { new Particle { energy = 2, position = new Vector3(1, 2, 3) }, new Particle { energy = 1 } };
        emitter.gameObject.AddComponent<SplashScript_Legacy>().splash = new GameObject("Splash").transform;
        Player.Frame(0.1f);
        // The first particle's energy of 2 is above maxEnergy 1, so it drops to 0 and a splash
        // spawns at its position; the second, at exactly 1, is left alone.
        Assert.Equal(new[] { 0f, 1f }, emitter.particles.Select(particle => particle.energy));
        var splash = Assert.Single(Player.Objects, o => o.name == "Splash(Clone)");
        Assert.Equal(new Vector3(1, 2, 3), splash.transform.position);
        Player.Frame(0.3f);
        Assert.Contains(splash, Player.Objects);
        // The splash outlives 0.3 s after the frame that made it and is gone by 0.6 s.
        Player.Frame(0.3f);
        Assert.DoesNotContain(splash, Player.Objects);
    }

    [Fact]
    public void TimedDestructorRemovesTheObjectAndKeepsDetachedChildren() {
        foreach (var detach in new[] { false, true }) {
            Player.Open("Effects");
            var effect = new GameObject("Effect");
            var child = new GameObject("Child");
            child.transform.parent = effect.transform;
            effect.AddComponent<TimedObjectDestructor>().detachChildren = detach;
            // Start runs in this first frame, since Open ran Start before the object existed; the
            // removal falls between 0.9 and 1.1 s.
            Player.Frame(0.9f);
            Assert.Contains(effect, Player.Objects);
            Player.Frame(0.2f);
            Assert.DoesNotContain(effect, Player.Objects);
            // Without detaching, Remove takes the child along; with it, the child stays in the
            // scene.
            Assert.Equal(detach, Player.Objects.Contains(child));
        }
    }

    [Fact]
    public void UnknownCommandOrNameIsRefused() {
        Load("MainMenuScene");
        // Jump is unknown, Space is no KeyCode member, the main menu has no CityBus to hit, and
        // Nowhere is not a built scene.
        Assert.False(Program.Run("jump"));
        Assert.False(Program.Run("key Space"));
        Assert.False(Program.Run("hit Rock"));
        Assert.False(Program.Run("load Nowhere"));
    }
}
