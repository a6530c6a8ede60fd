/*
 * Holds the tags and static state that scripts share across the game: the checkpoint tags that
 * carMovementNew compares against, the race timer flag, drift points, steering angle and
 * level-complete flag. Static fields keep their values when a scene loads, so the scripts that
 * leave a level reset them by hand.
 */
using UnityEngine;

public class Constant : MonoBehaviour
{
    public const string fenceTag = "fence";
    public const string startingPoint_Tag = "starting_point";
    public const string checkPoint1_Tag = "checkpoint_1";
    public const string checkPoint2_Tag = "checkpoint_2";
    public const string checkPoint3_Tag = "checkpoint_3";
    public const string endingPoint_Tag = "ending_point";

    public static bool TimerValue = false;
    public static string lastTime;

    public static bool car2_buyed = false;
    public static bool car3_buyed = false;
    public static bool car4_buyed = false;
    public static bool car5_buyed = false;
    public static bool[] car_buyed = new bool[4];

    public static bool[] level_buyed = new bool[10];

    public static int drift_points;

    public static bool onlyOneTimeWatchVideo = false;

    public static float steeringWheelAngle = 0f;

    public static bool level_complete = false;
}
