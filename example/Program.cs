// The host's part: opens MainMenuScene, then passes the player's commands, one a line, to the
// game, each followed by one frame of 1/60 s, and prints what the engine logged.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
    // The triggers the bus stands in; each gets OnTriggerStay before every frame, as in Unity.
    static readonly List<Collider> inside = new List<Collider>();

    /// <summary>
    /// Runs before Program is first used, from Main or from the tests, so every Player.Open builds
    /// the scene's objects through Scenes.Build.
    /// </summary>
    static Program() => Player.Builder = Scenes.Build;

    public static void Main() {
        var shown = 0;
        // Prints only the log lines added since the last call, counted in shown.
        void Show() {
            foreach (var line in Player.Log.Skip(shown)) Console.WriteLine(line);
            shown = Player.Log.Count;
        }
        Run("load MainMenuScene");
        Show();
        string command;
        // Stops once the engine has logged Quit or the input ends; a refused line is reported and
        // the loop goes on.
        while (!Player.Log.Contains("Quit") && (command = Console.ReadLine()) != null) {
            if (!Run(command)) Console.WriteLine("unknown command or name: " + command);
            Show();
        }
    }

    public static bool Run(string line) {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var arg = words.ElementAtOrDefault(1);
        var bus = GameObject.Find("CityBus");
        var target = arg == null ? null : GameObject.Find(arg);
        var collider = target?.GetComponent<Collider>();
        switch (words.FirstOrDefault()) {
            // The script that receives clicks sits on the object named after the loaded scene. A
            // third word names a button passed as the argument, and if that button is not found
            // the command is refused without a frame; with two words the method gets null.
            case "click" when arg != null && GameObject.Find(Application.loadedLevelName) is GameObject script:
                var button = words.Length > 2 ? GameObject.Find(words[2])?.GetComponent<Button>() : null;
                if (words.Length > 2 && button == null) return false;
                script.SendMessage(arg, button);
                break;
            // IsDefined refuses numbers such as "7", which TryParse would turn into an undefined
            // KeyCode.
            case "key" when Enum.TryParse(arg, out KeyCode key) && Enum.IsDefined(key):
                Player.Tap(key);
                break;
            case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
                // Starts at 1 because the Step after the switch is the last frame: "wait 1" rounds
                // to 60 and runs 59 here plus that one, so 60 frames of 1/60 s; "wait 0" runs just
                // the one.
                for (var frame = 1; frame < Math.Round(seconds * 60); frame++) Step();
                break;
            case "enter" when bus != null && collider != null:
                inside.Add(collider);
                bus.SendMessage("OnTriggerEnter", collider);
                break;
            case "exit" when bus != null && inside.Remove(collider):
                bus.SendMessage("OnTriggerExit", collider);
                break;
            case "hit" when bus != null && target != null:
                bus.SendMessage("OnCollisionEnter", new Collision { gameObject = target });
                break;
            case "look":
                foreach (var o in Player.Objects.Where(o => o.activeInHierarchy))
                    Console.WriteLine(o.name + (o.GetComponent<Text>() is Text text ? ": " + text.text
                        : o.GetComponent<Image>() is Image image ? ": " + image.sprite?.name : ""));
                break;
            case "load" when Scenes.Names.Contains(arg):
                Player.Open(arg);
                break;
            default:
                return false;
        }
        Step();
        return true;
    }

    static void Step() {
        // Drops colliders whose objects were destroyed or went with a scene change, so
        // OnTriggerStay is sent only for objects still in the scene.
        inside.RemoveAll(collider => !Player.Objects.Contains(collider.gameObject));
        foreach (var collider in inside) GameObject.Find("CityBus").SendMessage("OnTriggerStay", collider);
        Player.Frame(1 / 60f);
    }
}
