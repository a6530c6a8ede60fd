// The start: the engine's part for a first launch. It loads the level-select scene, browses and
// plays level 1, then races one lap of it, playing the player's touches and the physics' events,
// and prints what the player would see. Every number printed is computed by the game's code.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// The reset and the emptied preference store make this a first launch, so the scene writes every
// missing default.
Engine.Reset();
PlayerPrefs.DeleteAll();
// Rating and sharing build the store page from this identifier.
Application.identifier = "com.example.driftracing";

var menu = LevelSelectScene.Load();
// One frame lets the scene's components start before their saved values and labels are read.
Engine.Frames(1);
Console.WriteLine("First launch: LevelNo " + PlayerPrefs.GetInt("LevelNo") + ", Level_Buyed " + PlayerPrefs.GetInt("Level_Buyed")
    + ", CarControls " + PlayerPrefs.GetInt("CarControls") + ", sound " + PlayerPrefs.GetInt("sound") + ", CarModelNo " + PlayerPrefs.GetInt("CarModelNo"));
void ShowLevel(string step)
{
    var levels = menu.levels;
    Console.WriteLine($"{step}: {levels.LevelName.text}, {levels.roadName.text}, {levels.DistanceTxt.text}, price {levels.levelPriceTxt.text}, coins {levels.totalScoreTxt.text}");
}
ShowLevel("Level select");
// Two right arrows followed by two left ones return to level 1, which nextBtn then plays.
menu.levels.levelChangeBtnRight();
ShowLevel("Right arrow");
menu.levels.levelChangeBtnRight();
ShowLevel("Right arrow");
menu.levels.levelChangeBtnLeft();
ShowLevel("Left arrow");
menu.levels.levelChangeBtnLeft();
ShowLevel("Left arrow");

// Playing level 1 loads build index 1 + 2 = 3. The slider climbs by thirds, the scene switches on
// the frame after it reaches 1, and the loop ends once the loading object is no longer active.
menu.levels.nextBtn();
Engine.Frames(1);
while (menu.loading.gameObject.activeSelf)
{
    Console.WriteLine("Loading: " + menu.loading.slider.value.ToString("0.00"));
    Engine.Frames(1);
}
Console.WriteLine("Active scene: build index " + SceneManager.GetActiveScene().buildIndex + ", " + SceneManager.GetActiveScene().name);

// The race scene for the level the menu just loaded is built here.
var race = RaceScene.Load(1);
Engine.Frames(1);
var car = race.car;
void ShowHud(string step) =>
    Console.WriteLine($"{step}: drift {car.driftValue.text}, penalty {car.penaltyValue.text}, lap {car.lapValue.text}, speed {car.speed:0.0}");
ShowHud("Countdown");
// Ending the countdown at once lets the held buttons drive the car.
race.countDown.setCountDownNow();

Pointer.Down(race.accelerateBtn.gameObject);
// Speed gains 0.4 per held frame, so 50 frames reach 20.
Engine.Frames(50);
ShowHud("Accelerate held 50 frames");
Pointer.Up(race.accelerateBtn.gameObject);

// Steering with the left arrow reaches −30, twice the car's 15-degree angle, within three frames,
// and releasing it returns the wheels to 0.
Pointer.Down(race.leftBtn.gameObject);
Engine.Frames(5);
Console.WriteLine("Left arrow held: front wheels steer " + car.wheelFL.steerAngle.ToString("0.0") + " degrees");
Pointer.Up(race.leftBtn.gameObject);
Engine.Frames(1);
Console.WriteLine("Left arrow released: front wheels steer " + car.wheelFL.steerAngle.ToString("0.0") + " degrees");

// Sideways slip on the rear-left wheel is what the skid component drifts on; setting it back to 0
// and running two frames banks the drift points.
car.wheelRL.groundHit.sidewaysSlip = 0.8f;
Engine.Frames(30);
Console.WriteLine("Drifting: floating text " + race.skid.floatingDriftTxt.text + ", skid sound " + (race.sounds.skid.isPlaying ? "on" : "off"));
car.wheelRL.groundHit.sidewaysSlip = 0f;
Engine.Frames(2);
ShowHud("Drift ended");

// A fence hit adds 123 to the penalty.
race.Hit(race.fence);
ShowHud("Fence hit");

// Level 1 has one lap, so passing the five triggers finishes the race. The results panel appears
// 75 frames after the finish pass, which falls within the 120 frames that follow.
foreach (var trigger in new[] { car.startingPoint, car.checkPoint1, car.checkPoint2, car.checkPoint3, car.endingPoint })
{
    race.Pass(trigger);
    Engine.Frames(40);
}
ShowHud("Finish line");
Engine.Frames(80);

Console.WriteLine($"Results: drift {car.levelCompleted_driftValue.text}, penalty {car.levelCompleted_penaltyValue.text}, "
    + $"total {car.levelCompleted_totalscoreTxt.text}, finished time {car.levelCompleted_finishedTime.text}");
// The results' total, drift minus penalty, has been added to the saved coins.
Console.WriteLine("Coins saved: " + PlayerPrefs.GetFloat("TotalScore"));
