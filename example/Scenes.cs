// The objects that each scene holds, built in code (no scene files, no art): only those that the
// scripts look up or that the player touches.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
    /// <summary>
    /// Only these three are built and accepted by the load command; GameOverScene, which the
    /// scripts open, gets nothing beyond its log lines.
    /// </summary>
    public static readonly string[] Names = { "MainMenuScene", "LevelSelectionScene", "GamePlay" };

    public static void Build(string name) {
        Player.Log.Add("scene " + name);
        // Logs the reason the scripts stored under GameOver, so the player and the tests can read
        // it from the log.
        if (name == "GameOverScene") Player.Log.Add("GameOver: " + PlayerPrefs.GetString("GameOver"));
        if (!Names.Contains(name)) return;
        // Tagged MainCamera, the tag Camera.main looks up.
        var camera = Make("Main Camera", "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        Make("ads_obj", "ads_obj").AddComponent<AdsManager>();
        // The scene's script lives on an object named after the scene, which is how click commands
        // and the tests find it from Application.loadedLevelName.
        var scene = Make(name);
        var click = Resources.Load<AudioClip>("Sounds/click");
        if (name == "MainMenuScene") {
            var menu = scene.AddComponent<MainMenuScene>();
            menu.logoImage = Make("Logo");
            menu.moreAppBtn = Make("MoreAppsButton");
            menu.playBtn = Make("PlayButton");
            menu.exitDialogue = Make("ExitDialogue");
            menu.loadingImage = Make("LoadingImage");
            menu.clickSound = click;
        } else if (name == "LevelSelectionScene") {
            var selection = scene.AddComponent<LevelSelectionScene>();
            scene.AddComponent<StartAppBackPlugin>();
            // Level buttons are named "1" to "15", each with sprite i_1 and a Lock as its first
            // child, the child the tests read to tell whether a level is locked.
            for (var i = 1; i <= 15; i++) {
                var button = Make(i.ToString());
                button.AddComponent<Image>().sprite = Resources.Load<Sprite>("2D/LevelSelection/" + i + "_1");
                button.AddComponent<Button>();
                Make("Lock", parent: button);
            }
            selection.loadImage = Make("LoadingImage");
            selection.lockImage = Make("LockPopup");
            // A child of LockPopup, so hiding the popup also hides the button, since
            // activeInHierarchy follows the parent.
            selection.okBtn = Make("OkButton", parent: selection.lockImage);
            selection.clickSound = click;
        } else {
            BuildGamePlay(scene, camera);
        }
    }

    static void BuildGamePlay(GameObject scene, GameObject camera) {
        var bus = Make("CityBus");
        bus.AddComponent<Rigidbody>();
        bus.AddComponent<Collider>();
        var status = bus.AddComponent<LevelStatus>();
        var objectives = bus.AddComponent<Objectives>();
        var levels = Make("Levels");
        // Each Level i keeps Map i at child 0 and Objectives i at child 1, the indices
        // GameplayController2 reads with LevelID - 1; the step order is Pick then Drop.
        for (var i = 1; i <= 15; i++) {
            var level = Make("Level" + i, parent: levels);
            Make("Map" + i, parent: level);
            var points = Make("Objectives" + i, parent: level);
            var steps = points.AddComponent<Objectives2>();
            steps.parkingPointArray = new[] { Make("Pick" + i, "Pick" + i, points), Make("Drop" + i, "Drop" + i, points) };
            steps.objectiveSeq = new[] { "Pick", "Drop" };
            foreach (var point in steps.parkingPointArray) point.AddComponent<Collider>();
        }
        objectives.Bus = bus;
        // Spawn i sits at x = 10·i turned i·20 degrees, so Spawn2 is at (20, 0, 0) facing 40
        // degrees; index 0 of the array holds Spawn1.
        objectives.BusPosition = Enumerable.Range(1, 15).Select(i => {
            var spawn = Make("Spawn" + i).transform;
            spawn.position = new Vector3(i * 10, 0, 0);
            spawn.eulerAngles = new Vector3(0, i * 20, 0);
            return spawn;
        }).ToArray();
        objectives.heartLife = new[] { Make("Heart1"), Make("Heart2"), Make("Heart3") };
        objectives.objectiveText = Make("ObjectiveText").AddComponent<Text>();
        objectives.mainCamera = camera;
        objectives.pickDropCamera = Make("PickDropCamera");
        objectives.pickDropCamera.AddComponent<Camera>();
        // Off until a parking step switches it on.
        objectives.pickDropCamera.SetActive(false);
        scene.AddComponent<TimerPerLevel>().TimerMinutesText = Make("TimerText").AddComponent<Text>();
        // Tagged StopFrontCollider and StopRearCollider, while enter commands name them StopFront
        // and StopRear.
        Make("StopFront", "StopFrontCollider").AddComponent<Collider>();
        Make("StopRear", "StopRearCollider").AddComponent<Collider>();
        var controller = scene.AddComponent<GameplayController2>();
        controller.objectives = objectives;
        controller.levels = levels;
        status.levels = levels;
        status.gamePlayCont = controller;
        for (var i = 1; i <= 2; i++) {
            // Both passengers are tagged passenger and steer toward the bus object.
            var passenger = Make("Passenger" + i, "passenger");
            passenger.AddComponent<Collider>();
            passenger.AddComponent<NavMeshAgent>();
            passenger.AddComponent<PathFinding>().NavMeshTargetPoint = bus;
        }
        // An untagged collider for hit commands to use.
        Make("Rock").AddComponent<Collider>();
    }

    /// <summary>
    /// Parents are set in creation order, so a child's GetChild index is the order in which it was
    /// made under that parent.
    /// </summary>
    static GameObject Make(string name, string tag = "Untagged", GameObject parent = null) {
        var made = new GameObject(name) { tag = tag };
        made.transform.parent = parent?.transform;
        return made;
    }
}
