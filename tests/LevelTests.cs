/*
 * Plays the level through its scripts with xUnit, and each test rebuilds the scene with Load
 * before stepping Engine directly instead of reading input lines. Input, Display, Console and the
 * score totals are static, so tests reset or read them first rather than assume a clean state.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    // Main's two displays; SecondScreen's flag is static.
    static LevelTests() => Display.displays = new[] { new Display(), new Display() };

    static Rigidbody Load()
    {
        // Axes are static and nothing else clears them, whereas pressed and released are emptied
        // by every Step.
        Input.axes.Clear();
        SceneManager.sceneLoaded = Level.Build;
        SceneManager.LoadScene(1);
        // One frame runs so that Awake, OnEnable and Start have all run before a test acts.
        Engine.Step();
        return Find<Rigidbody>("Rover");
    }

    static void Play(int frames)
    {
        while (frames-- > 0)
            Engine.Step();
    }

    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    [Fact]
    public void AxesOverFrictionPushAndTurnTheRover()
    {
        var rover = Load();
        var output = new StringWriter();
        Console.SetOut(output);
        Input.axes["Vertical"] = 0.09f;
        Input.axes["Horizontal"] = -0.09f;
        Play(2);
        Assert.Empty(output.ToString());
        Assert.Equal(0.0081f, rover.velocity.z, 4);
        Assert.Equal(-0.00045f, rover.angularVelocity.y, 5);
    }

    [Fact]
    public void HoverMotorCommandsIgnoreTheSign()
    {
        var rover = Load();
        var motor = rover.GetComponent<HoverMotor>();
        motor.MoveBackwards(5);
        motor.RotateRight(-1);
        Play(1);
        Assert.Equal(-0.9f, rover.velocity.z, 4);
        Assert.Equal(0.01f, rover.angularVelocity.y, 4);
    }

    [Fact]
    public void HoverLiftsOnlyWithinHoverHeight()
    {
        var rover = Load();
        Assert.Equal(-0.0105f, rover.velocity.y, 4);
        rover.transform.position = new Vector3(0, 4, 0);
        Play(1);
        Assert.Equal(-0.2067f, rover.velocity.y, 4);
    }

    [Fact]
    public void PressButtonMovesTheRoverOncePerCooldown()
    {
        var rover = Load();
        var stray = Find<PressButton>("RotateLeft");
        stray.OnPressedAction = (ButtonAction)4;
        // Both buttons sit at the origin, on their trigger objects, for all 30 frames. That is 0.6
        // s at 0.02 per frame, longer than the 0.5 cooldown.
        stray.transform.position = GameObject.Find("MoveForward").transform.position = default;
        var errors = new StringWriter();
        Console.SetError(errors);
        Play(30);
        Assert.Equal(2, rover.velocity.z, 4);
        Assert.Contains("Action not implemented", errors.ToString());
    }

    [Fact]
    public void StickRunsAndJumpsOnlyFromTheGround()
    {
        Load();
        var stick = GameObject.Find("Stick").transform;
        Input.axes["Horizontal"] = 1;
        Play(3);
        Assert.Equal(-4.72f, stick.position.x, 4);
        Input.pressed.Add("Jump");
        Play(2);
        Input.pressed.Add("Jump");
        Play(1);
        Input.released.Add("Jump");
        Play(2);
        Assert.Equal(1.4666f, stick.position.y, 4);
    }

    [Fact]
    public void CoinsCreditTheirToucher()
    {
        var rover = Load();
        // The expected text is computed before play because the totals are static and carry over
        // from earlier tests. Build gives Coin2D 1 point and Coin 10.
        string score = $"Stick: {ScoreManager.StickScore + 1} / Rover: {ScoreManager.RoverScore + 10}";
        // Both players are placed right on their coins: the rover on Coin at (0, 3, 0) and the
        // stick on Coin2D at (0, 1, 0).
        rover.transform.position = new Vector3(0, 3, 0);
        GameObject.Find("Stick").transform.position = Vector3.up;
        Play(2);
        Assert.Equal(score, Find<Text>("Score").text);
    }

    [Fact]
    public void GoalWinsWithinMarginOfItsPlayer()
    {
        var rover = Load();
        var goal = Find<GameEndTrigger>("Goal");
        goal.Player = null;
        rover.transform.position = goal.transform.position;
        Play(1);
        Assert.False(goal.WinText.activeSelf);
        goal.Player = rover.gameObject;
        Play(1);
        Assert.True(goal.WinText.activeSelf && goal.fireworks.GetComponent<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void FallingBelowLooseAtReloadsTheLevel()
    {
        var rover = Load();
        Find<GameEndTrigger>("Goal").DoWin();
        // y = -5 is the rover's LooseAt value. The Goal is looked up again afterwards because the
        // rebuilt level has fresh objects whose WinText starts hidden.
        rover.transform.position = new Vector3(0, -5, 0);
        Play(1);
        Assert.False(Find<GameEndTrigger>("Goal").WinText.activeSelf);
    }

    [Fact]
    public void SecondDisplayIsOnAndMSwapsTheCameras()
    {
        Load();
        var cameras = Find<SwitchScreen>("RoverCamera");
        Input.pressed.Add("M");
        Play(1);
        Assert.True(Display.displays[1].active);
        // Build set the rover camera to display 0 and the stick camera to display 1, so (1, 0)
        // means the two swapped.
        Assert.Equal((1, 0), (cameras.roverCam.targetDisplay, cameras.stickCamera.targetDisplay));
    }

    [Fact]
    public void CoinSpinsByTorqueFromItsFirstFrame()
    {
        Load();
        // 0.1 equals Torque 5 times the 0.02 frame time over the coin's mass of 1, which is one
        // frame's worth after Load's single step.
        Assert.Equal(0.1f, Find<Rigidbody>("Coin").angularVelocity.y, 4);
    }
}
