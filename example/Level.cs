/*
 * Builds a playable level of GameObjects in code and plays it from standard input, one engine
 * frame per line. Main registers Build as the scene loader and loads scene 1. It then reads each
 * line and turns its words into held axes, pressed or released buttons, or pushes of the level's
 * own buttons. After stepping the engine once, it prints the rover and stick positions, the score
 * text, the second display's state, the rover camera's display and whether the win text shows.
 * Main and the tests find objects by the names Build gives them, so those names must stay in step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The engine's part: places the level, as its scene would, and plays a frame per line.
public static class Level
{
    public static void Build(int buildIndex)
    {
        // The ground's top face sits at y = 0: its centre is at -0.5 and half its height of 1 is
        // 0.5.
        Box<Collider>(Place("Ground", 0, -0.5f, 0), 10, 1, 40);

        var rover = Place("Rover", 0, 3, -10);
        rover.AddComponent<Rigidbody>().mass = 10;
        Box<Collider>(rover, 1, 1, 1);
        rover.AddComponent<HoverMotor>().Friction = 2;
        var movement = rover.AddComponent<RoverMovement>();
        movement.ForceMultiplayer = 500;
        movement.RotationGrades = 100;
        movement.JumpForce = 100;
        rover.AddComponent<Reset>().LooseAt = -5;

        var coin = Place("Coin", 0, 3, 0);
        // Engine sends trigger messages only to scripts on the trigger's own object, so Coin has
        // to live on this trigger object.
        Box<Collider>(coin, 1, 1, 1).isTrigger = true;
        coin.AddComponent<Coin>().Points = 10;
        // Without this, every Step would pull the coin down by gravity, because Engine integrates
        // all Rigidbody components that use it.
        coin.AddComponent<Rigidbody>().useGravity = false;
        coin.AddComponent<Spin>().Torque = 5;

        var goal = Place("Goal", 0, 3, 15).AddComponent<GameEndTrigger>();
        goal.Player = rover;
        goal.Margin = 2;
        goal.fireworks = new GameObject("Fireworks").AddComponent<ParticleSystem>().gameObject;
        // Inactive objects are skipped by GameObject.Find and Engine.All, so the fireworks'
        // scripts do not run until the object is activated.
        goal.fireworks.SetActive(false);
        goal.WinText = new GameObject("WinText");
        goal.WinText.AddComponent<Text>().text = "You win!";
        goal.WinText.SetActive(false);

        foreach (ButtonAction action in Enum.GetValues<ButtonAction>())
        {
            // All buttons start at (0, 1, 0), while their trigger objects stay at the origin. Each
            // button is named after its action so that Main can find it from an input word.
            var button = Place(action.ToString(), 0, 1, 0).AddComponent<PressButton>();
            button.OnPressedAction = action;
            button.Target = rover;
            button.cooldown = 0.5f;
            button.TriggerPosition = new GameObject(action + "Trigger");
        }

        Box<Collider2D>(Place("Floor", 0, -0.5f, 0), 20, 1, 1);
        // The stick is 2 high, so its bottom is at 1.01 - 1 = 0.01 above the floor top at 0, which
        // is exactly PhysicsObject's gap.
        var stick = Place("Stick", -5, 1.01f, 0);
        stick.AddComponent<Rigidbody2D>();
        Box<Collider2D>(stick, 0.5f, 2, 1);
        stick.AddComponent<PlayerPlatformerController>();
        var coin2D = Place("Coin2D", 0, 1, 0);
        Box<Collider2D>(coin2D, 1, 1, 1).isTrigger = true;
        coin2D.AddComponent<Coin>().Points = 1;

        new GameObject("Score").AddComponent<Text>().gameObject.AddComponent<ScoreReader>();
        var cameras = new GameObject("RoverCamera").AddComponent<SwitchScreen>();
        cameras.roverCam = cameras.gameObject.AddComponent<Camera>();
        cameras.stickCamera = new GameObject("StickCamera").AddComponent<Camera>();
        cameras.stickCamera.targetDisplay = 1;
        cameras.gameObject.AddComponent<SecondScreen>();
    }

    static GameObject Place(string name, float x, float y, float z)
    {
        var placed = new GameObject(name);
        placed.transform.position = new Vector3(x, y, z);
        return placed;
    }

    /// <summary>
    /// Size holds full edge lengths around the transform position, which is how Engine's overlap
    /// test and Physics.Sweep read it.
    /// </summary>
    static T Box<T>(GameObject owner, float x, float y, float z) where T : ColliderBox, new()
    {
        var box = owner.AddComponent<T>();
        box.size = new Vector3(x, y, z);
        return box;
    }

    /// <summary>
    /// Throws NullReferenceException when no active object has this name, because GameObject.Find
    /// then returns null.
    /// </summary>
    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    static string At(Vector3 p) => $"({p.x:F2}, {p.y:F2}, {p.z:F2})";

    static void Main()
    {
        // Two displays give the stick camera's display 1 an entry, and that entry is what the
        // printed second display flag reads.
        Display.displays = new[] { new Display(), new Display() };
        // Build ignores the index it is given, so any later scene load rebuilds this same level.
        SceneManager.sceneLoaded = Build;
        SceneManager.LoadScene(1);
        // Nothing clears Input.axes, so axes stay held across lines, while each Step empties
        // pressed and released. For example, the line "Vertical=1 Jump" holds Vertical at 1 for
        // later lines but presses Jump for this frame only.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            var pushed = new List<PressButton>();
            foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                var axis = word.Split('=');
                // The order of these tests matters. A word with one '=' is an axis, and
                // float.Parse throws on a bad number. A leading '-' releases the rest of the word,
                // an action name pushes that button, and any other word is pressed.
                if (axis.Length == 2)
                    Input.axes[axis[0]] = float.Parse(axis[1]);
                else if (word[0] == '-')
                    Input.released.Add(word[1..]);
                else if (Enum.IsDefined(typeof(ButtonAction), word))
                    pushed.Add(Find<PressButton>(word));
                else
                    Input.pressed.Add(word);
            }
            // The buttons are moved before the step so that the frame sees each pushed button on
            // its trigger, and moved back after it so the push lasts one frame.
            pushed.ForEach(b => b.transform.position = b.TriggerPosition.transform.position);
            Engine.Step();
            pushed.ForEach(b => b.transform.position = Vector3.up); // back where Build put them

            // The goal is looked up anew each line because a scene load clears Engine.objects and
            // Build places fresh objects.
            var goal = Find<GameEndTrigger>("Goal");
            Console.WriteLine($"rover {At(goal.Player.transform.position)} stick {At(GameObject.Find("Stick").transform.position)} | {Find<Text>("Score").text} | second display {Display.displays[1].active} | rover camera {Find<Camera>("RoverCamera").targetDisplay} | win {goal.WinText.activeSelf}");
        }
    }
}
