/*
 * Builds one level's race scene and exposes its parts, then lets the host feed touches and physics
 * events into it. Load sets the lap count from the level and tunes the car with four wheel
 * colliders, tagged triggers for the start, three checkpoints and the finish, and HUD labels. It
 * also wires the pause, level-completed and game-over panels, which share one loading object. Held
 * turns each on-screen button into a component whose held event drives the car every frame and
 * whose release calls the car's matching reset. Pass and Hit send trigger and collision messages
 * to the car, and Pointer hands a touch to whatever pointer handler an object carries.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using static Scenes;

/// <summary>
/// A level's race scene (build index level + 2): the car, its controls and HUD, the checkpoints,
/// a fence, and the pause, level-completed and game-over panels.
/// </summary>
public class RaceScene
{
    public soundManager sounds;
    public GameManagerScript gameManager;
    public setCountDown countDown;
    public carMovementNew car;
    public SkidEffectScript skid;
    public steeringWheelScript steeringWheel;
    public HoldButtonEventHandler accelerateBtn, brakeBtn, leftBtn, rightBtn, handBrakeBtn;
    public GameObject fence;
    public pauseScript pause;
    public LevelCompletedScript levelCompleted;
    public GameOverScript gameOver;
    public rotating_item rotatingItem;
    public loadingScreen loading;

    /// <summary>
    /// Laps per level, read at index level − 1: level 3 reads index 2 and races 2 laps. Only levels
    /// 1 to 10 fit this table.
    /// </summary>
    static readonly int[] lapsByLevel = { 1, 1, 2, 2, 2, 3, 3, 3, 4, 4 };

    /// <summary>
    /// Level N opens the scene named "Level" + N. Everything set below is read by the car and the
    /// panels when the first frame starts them.
    /// </summary>
    public static RaceScene Load(int level)
    {
        Open("Level" + level);
        var scene = new RaceScene();
        scene.sounds = Sounds();
        scene.gameManager = Make<GameManagerScript>("GameManager");
        scene.gameManager.lapNumber = lapsByLevel[level - 1];
        scene.countDown = Make<setCountDown>("countDownImg");
        scene.countDown.countDownImg = scene.countDown.gameObject;
        scene.loading = Loading();

        // The car object carries the Rigidbody that rb reads speed from. Its camera controller is
        // expected to be enabled while lapping and disabled after the finish.
        var car = scene.car = Make<Rigidbody>("car").gameObject.AddComponent<carMovementNew>();
        car.gameObject.AddComponent<MSCameraController>();
        car.rb = car.GetComponent<Rigidbody>();
        // The race tests trace these figures. Holding accelerate for 20 frames gives speed 8 and
        // torque 340 × 8 on every wheel, and braking a standing car gives 300 × −0.4 reverse
        // torque. A moving car brakes with InstantBrakeTorque on all wheels, and the hand brake
        // puts BrakeTorque on the rear ones.
        car.SpeedTorque = 340;
        car.ReverseTorque = 300;
        car.BrakeTorque = 5000;
        car.InstantBrakeTorque = 10000;
        car.MaxSpeed = 120;
        car.MaxSpeedForReverse = 20;
        // Arrow steering reaches twice this angle: −30 degrees after three frames of left.
        car.CarSteerAngle = 15;
        car.carPickup = 1;
        car.wheelFL = Wheel("wheelFL");
        car.wheelFR = Wheel("wheelFR");
        car.wheelRL = Wheel("wheelRL");
        car.wheelRR = Wheel("wheelRR");
        car.trans_WheelFL = car.wheelFL.transform;
        car.trans_WheelFR = car.wheelFR.transform;
        car.trans_WheelRL = car.wheelRL.transform;
        car.trans_WheelRR = car.wheelRR.transform;
        // The skid component sits on the rear-left wheel, whose ground slip decides when a drift
        // runs and marks are drawn.
        scene.skid = car.wheelRL.gameObject.AddComponent<SkidEffectScript>();
        scene.skid.skidMaterial = new Material { name = "skidMaterial" };
        scene.skid.floatingDriftTxt = Label("floatingDriftTxt");
        car.LeftSmoke = Make<ParticleEmitter>("LeftSmoke").gameObject;
        car.RightSmoke = Make<ParticleEmitter>("RightSmoke").gameObject;
        car.break_Left_Light = Make("break_Left_Light");
        car.break_Right_Light = Make("break_Right_Light");
        car.bg_sound_for_levels = new AudioClip { name = "bg_sound_for_levels" };
        // No starting text is set here, yet the race test reads "0" right after Load, before any
        // frame has run.
        car.driftValue = Label("driftValue");
        car.penaltyValue = Label("penaltyValue", "0");
        car.lapValue = Label("lapValue", "0");
        car.levelCompleted_totalscoreTxt = Label("levelCompleted_totalscoreTxt");
        car.levelCompleted_driftValue = Label("levelCompleted_driftValue");
        car.levelCompleted_penaltyValue = Label("levelCompleted_penaltyValue");
        car.levelCompleted_finishedTime = Label("levelCompleted_finishedTime");
        // The tag is how the car's trigger handler tells start, checkpoints and finish apart.
        // Passing a trigger deactivates it, and the start becomes active again after a lap.
        car.startingPoint = Trigger("startingPoint", Constant.startingPoint_Tag);
        car.checkPoint1 = Trigger("checkPoint1", Constant.checkPoint1_Tag);
        car.checkPoint2 = Trigger("checkPoint2", Constant.checkPoint2_Tag);
        car.checkPoint3 = Trigger("checkPoint3", Constant.checkPoint3_Tag);
        car.endingPoint = Trigger("endingPoint", Constant.endingPoint_Tag);
        car.MainCamera = Make("MainCamera");
        // The fence is also recognised by its tag: each collision with it plays the crash sound
        // and adds 123 to the penalty, while other objects such as the camera do neither.
        scene.fence = Trigger("fence", Constant.fenceTag);

        // Each held method runs every frame while its button is down. Each release method clears
        // what it set: torque, brakes and lights, steering and rear grip.
        scene.accelerateBtn = Held("accelerateBtn", car.acceleration, car.acclerationReleased);
        scene.brakeBtn = Held("brakeBtn", car.brake, car.BrakeReleased);
        scene.leftBtn = Held("leftBtn", car.TurnLeft, car.DirectionBtnReleased);
        scene.rightBtn = Held("rightBtn", car.TurnRight, car.DirectionBtnReleased);
        scene.handBrakeBtn = Held("handBrakeBtn", car.HandBrake, car.HandBrakeReleased);
        // The car shows, hides and moves these buttons by the saved control scheme. Under tilt (1)
        // the arrows and the wheel are hidden and the brake sits at x −780; under the wheel (2) or
        // arrows (3) it sits at 480.
        car.brakeBtn = scene.brakeBtn.gameObject;
        car.leftDirBtn = scene.leftBtn.gameObject;
        car.rightDirBtn = scene.rightBtn.gameObject;
        scene.steeringWheel = ImageObject("steeringWheelImg").AddComponent<steeringWheelScript>();
        // Drag angles are measured around this centre: a drag from (300, 350) to a point 30
        // degrees clockwise around it steers 30.
        scene.steeringWheel.transform.position = new Vector3(300, 250, 0);
        car.steeringWheelImg = scene.steeringWheel.gameObject;

        var pausePanel = Make("pausePanel");
        scene.pause = pausePanel.AddComponent<pauseScript>();
        scene.pause.pausePanel = pausePanel;
        scene.pause.loadingPanel = scene.loading.gameObject;
        // Build index 2 is the level-select scene, the menu for all three panels.
        scene.pause.menuSceneNo = 2;
        car.LevelCompletedPanel = Make("LevelCompletedPanel");
        scene.levelCompleted = car.LevelCompletedPanel.AddComponent<LevelCompletedScript>();
        scene.levelCompleted.LevelCompletedPanel = car.LevelCompletedPanel;
        scene.levelCompleted.loadingPanel = scene.loading.gameObject;
        scene.levelCompleted.menuSceneNo = 2;
        // Level N sits at build index N + 2, so the next level is at N + 3; level 1 goes on to 4.
        // Level 10 has no next level, so it returns to the menu.
        scene.levelCompleted.nextSceneNo = level < 10 ? level + 3 : 2;
        var gameOverPanel = Make("gameOverPanel");
        scene.gameOver = gameOverPanel.AddComponent<GameOverScript>();
        scene.gameOver.gameover_panel = gameOverPanel;
        scene.gameOver.loadingPanel = scene.loading.gameObject;
        scene.gameOver.menuSceneNo = 2;
        scene.rotatingItem = Make<rotating_item>("rotatingCoin");

        Activate(scene.loading.gameObject, car.checkPoint1, car.checkPoint2, car.checkPoint3, car.endingPoint,
            car.break_Left_Light, car.break_Right_Light, pausePanel, car.LevelCompletedPanel, gameOverPanel);
        return scene;
    }

    /// <summary>
    /// Sideways friction starts at slip 0.6 and stiffness 1.8. Arrow steering loosens the rear slip
    /// limit to 3, and releasing restores stiffness 1.8.
    /// </summary>
    static WheelCollider Wheel(string name)
    {
        var wheel = Make<WheelCollider>(name);
        wheel.sidewaysFriction = new WheelFrictionCurve { extremumSlip = 0.6f, stiffness = 1.8f };
        return wheel;
    }

    /// <summary>
    /// The collider makes the object something Pass can hand to OnTriggerEnter, and the tag is what
    /// the car checks.
    /// </summary>
    static GameObject Trigger(string name, string tag)
    {
        var gameObject = Make<Collider>(name).gameObject;
        gameObject.tag = tag;
        return gameObject;
    }

    /// <summary>
    /// A held button as the scene's EventTrigger wires it: pointer down and up set pressed, up
    /// also runs the car's release method; the held event runs the car's method.
    /// </summary>
    static HoldButtonEventHandler Held(string name, UnityAction held, UnityAction released)
    {
        var button = ImageObject(name).AddComponent<HoldButtonEventHandler>();
        // Only OnButtonHeld gets the car's method, so car2 to car5 stay empty. With a saved
        // CarModelNo of 2, holding the button changes nothing, as the race test shows.
        button.OnButtonHeld = new UnityEvent();
        button.car2 = new UnityEvent();
        button.car3 = new UnityEvent();
        button.car4 = new UnityEvent();
        button.car5 = new UnityEvent();
        button.OnButtonHeld.AddListener(held);
        var events = button.gameObject.AddComponent<PointerEvents>();
        events.down.AddListener(() => button.SetPressed(true));
        // Up listeners run in the order added: pressed is cleared first, then the car's release
        // method runs.
        events.up.AddListener(() => button.SetPressed(false));
        events.up.AddListener(released);
        return button;
    }

    /// <summary>
    /// The host's part of physics: the car enters a trigger.
    /// </summary>
    public void Pass(GameObject trigger) => car.gameObject.SendMessage("OnTriggerEnter", trigger.GetComponent<Collider>());

    /// <summary>
    /// The host's part of physics: the car hits an object.
    /// </summary>
    public void Hit(GameObject gameObject) => car.gameObject.SendMessage("OnCollisionEnter", new Collision(gameObject));
}

/// <summary>
/// The host's stand-in for the scene's EventTrigger component: runs what was wired to pointer
/// down and up.
/// </summary>
public class PointerEvents : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// Both events exist from construction, so listeners can be added right after AddComponent.
    /// </summary>
    public UnityEvent down = new UnityEvent(), up = new UnityEvent();

    public void OnPointerDown(PointerEventData eventData) => down.Invoke();
    public void OnPointerUp(PointerEventData eventData) => up.Invoke();
}

/// <summary>
/// The host's part of the event system: a touch on an object goes to its pointer handler.
/// </summary>
public static class Pointer
{
    /// <summary>
    /// The null-conditional call makes a touch on an object without the handler do nothing. The
    /// position defaults to (0, 0).
    /// </summary>
    public static void Down(GameObject target, Vector2 at = default) =>
        target.GetComponent<IPointerDownHandler>()?.OnPointerDown(new PointerEventData { position = at });

    public static void Drag(GameObject target, Vector2 at) =>
        target.GetComponent<IDragHandler>()?.OnDrag(new PointerEventData { position = at });

    public static void Up(GameObject target, Vector2 at = default) =>
        target.GetComponent<IPointerUpHandler>()?.OnPointerUp(new PointerEventData { position = at });
}
