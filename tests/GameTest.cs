using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine, an empty PlayerPrefs store and fresh race statics.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Application.identifier = "com.example.driftracing";
        Constant.TimerValue = false;
        Constant.lastTime = null;
        Constant.drift_points = 0;
        Constant.level_complete = false;
        Constant.level_buyed = new bool[10];
        Constant.steeringWheelAngle = 0f;
        GameManagerScript.lap_count = 0;
    }

    /// <summary>
    /// The level-select scene after its first frame.
    /// </summary>
    protected static LevelSelectScene Menu()
    {
        var menu = LevelSelectScene.Load();
        Engine.Frames(1);
        return menu;
    }

    /// <summary>
    /// A level's race reached as a player reaches it, through the level select; after its first
    /// frame, the countdown's end played unless asked not to.
    /// </summary>
    protected static RaceScene Race(int level = 1, bool countDown = true)
    {
        Menu();
        var race = RaceScene.Load(level);
        Engine.Frames(1);
        if (countDown) race.countDown.setCountDownNow();
        return race;
    }

    protected static void Hold(Component button, int frames)
    {
        Pointer.Down(button.gameObject);
        Engine.Frames(frames);
    }

    protected static void Release(Component button) => Pointer.Up(button.gameObject);
}
