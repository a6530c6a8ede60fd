/*
 * Drives the race scene through touches, tilt, set wheel slip and sent physics messages. It then
 * checks speed, torques and steering, the drift, penalty, lap and finish rules with their HUD, and
 * the pause, level-completed and game-over panels. Times follow a 50-frames-per-second clock: 110
 * frames show "00:02" (2.2 s), and 50 frames turn the coin 30 degrees. Race builds a level with
 * the countdown already over unless countDown is false. Hold presses a button for a number of
 * frames, and Motor and Brakes read the wheels in the order FL, FR, RL, RR.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RaceTests : GameTest
{
    static float[] Motor(carMovementNew car) => new[] { car.wheelFL, car.wheelFR, car.wheelRL, car.wheelRR }.Select(w => w.motorTorque).ToArray();
    static float[] Brakes(carMovementNew car) => new[] { car.wheelFL, car.wheelFR, car.wheelRL, car.wheelRR }.Select(w => w.brakeTorque).ToArray();

    [Theory]
    [InlineData(1, false, false, -780)]
    [InlineData(2, true, false, 480)]
    [InlineData(3, false, true, 480)]
    public void RaceStartTakesTheSoundsAndLaysOutTheControls(int controls, bool wheelShown, bool arrowsShown, float brakeX)
    {
        // Controls 1 is tilt: no wheel, no arrows and the brake moved to x −780. Controls 2 shows
        // the wheel and controls 3 the arrows, both with the brake at 480.
        PlayerPrefs.SetInt("CarControls", controls);
        var race = RaceScene.Load(1);
        var car = race.car;
        Assert.Equal("0", car.driftValue.text);
        // The car takes the sound sources on its first frame; the engine sound starts and the
        // level music replaces the menu music.
        Engine.Frames(1);
        Assert.Same(race.sounds.skid, car.skidSound);
        Assert.Same(race.sounds.crash, car.crashSound);
        Assert.Same(race.sounds.engin, car.engineSound);
        Assert.True(car.engineSound.isPlaying);
        Assert.Same(car.bg_sound_for_levels, race.sounds.bg.clip);
        Assert.True(race.sounds.bg.isPlaying);
        Assert.Equal(wheelShown, car.steeringWheelImg.activeSelf);
        Assert.Equal(arrowsShown, car.leftDirBtn.activeSelf && car.rightDirBtn.activeSelf);
        Assert.Equal(brakeX, car.brakeBtn.GetComponent<RectTransform>().localPosition.x);
    }

    [Fact]
    public void CountdownEndStartsTheRaceAndTimer()
    {
        var race = Race(countDown: false);
        // Before the countdown ends, held acceleration leaves speed and torque at zero.
        Hold(race.accelerateBtn, 5);
        Assert.Equal(0f, race.car.speed);
        Assert.All(Motor(race.car), torque => Assert.Equal(0f, torque));

        // Ending the countdown sets the shared done flag and the timer flag and hides the image,
        // and the car moves on the next frame.
        race.countDown.setCountDownNow();
        Assert.True(race.gameManager.countDownDone);
        Assert.True(Constant.TimerValue);
        Assert.False(race.countDown.countDownImg.activeSelf);
        Engine.Frames(1);
        Assert.True(race.car.speed > 0);

        // Once the countdown is over, the car's OnEnable keeps the drift shown.
        race.car.driftValue.text = "250";
        race.car.gameObject.SetActive(false);
        race.car.gameObject.SetActive(true);
        Assert.Equal("250", race.car.driftValue.text);
    }

    [Fact]
    public void HeldButtonFiresTheChosenCarModelsEventEveryFrame()
    {
        var race = Race();
        // Speed gains 0.4 per held frame, and drive torque is SpeedTorque × speed, so two frames
        // give 340 × 0.8.
        Hold(race.accelerateBtn, 1);
        Assert.Equal(0.4f, race.car.speed, 3);
        Engine.Frames(1);
        Assert.Equal(0.8f, race.car.speed, 3);
        Assert.Equal(340 * 0.8f, race.car.wheelRL.motorTorque, 1);
        Release(race.accelerateBtn);
        Engine.Frames(3);
        Assert.Equal(0.8f, race.car.speed, 3);

        // Model 2 fires car2, which has no listener, so holding changes nothing.
        PlayerPrefs.SetInt("CarModelNo", 2);
        Hold(race.accelerateBtn, 3);
        Assert.Equal(0.8f, race.car.speed, 3);
    }

    [Fact]
    public void AcceleratingBuildsSpeedAndReleasingCoastsDown()
    {
        var race = Race();
        var car = race.car;
        // 20 frames × 0.4 = 8, and every wheel gets 340 × 8.
        Hold(race.accelerateBtn, 20);
        Assert.Equal(8f, car.speed, 3);
        Assert.All(Motor(car), torque => Assert.Equal(340 * 8f, torque, 1));

        // On release, torque falls by 80 a frame (340, 260, 180, 100) and then stays at 20, while
        // speed drops from 8 to 6.4 and then to 4.8.
        Release(race.accelerateBtn);
        Assert.Equal(6.4f, car.speed, 3);
        Assert.Equal(260 * 6.4f, car.wheelFL.motorTorque, 1);
        Engine.Frames(1);
        Assert.Equal(180 * 4.8f, car.wheelFL.motorTorque, 1);
        Engine.Frames(5);
        Assert.Equal(4.8f, car.speed, 3);
        Assert.All(Motor(car), torque => Assert.Equal(20 * 4.8f, torque, 1));

        // Torque that is not 20 plus a multiple of 80 still stops at 20.
        car.SpeedTorque = 300;
        Hold(race.accelerateBtn, 1);
        Release(race.accelerateBtn);
        Engine.Frames(5);
        Assert.All(Motor(car), torque => Assert.Equal(20 * car.speed, torque, 1));
    }

    [Fact]
    public void BrakeStopsAMovingCarReversesAStandingOneAndLightsUp()
    {
        var race = Race();
        var car = race.car;
        Hold(race.accelerateBtn, 5);
        Release(race.accelerateBtn);
        // Setting velocity makes the car count as moving, so the brake stops it at once instead of
        // reversing.
        car.rb.velocity = new Vector3(10, 0, 0);
        Hold(race.brakeBtn, 1);
        Assert.Equal(0f, car.speed);
        Assert.All(Brakes(car), torque => Assert.Equal(car.InstantBrakeTorque, torque));
        Assert.All(Motor(car), torque => Assert.Equal(0f, torque));
        Assert.True(car.break_Left_Light.activeSelf && car.break_Right_Light.activeSelf);

        // Braking a standing car reverses it: brakes go off and motor torque becomes ReverseTorque
        // × −0.4 = −120.
        car.rb.velocity = new Vector3(0, 0, 0);
        Engine.Frames(1);
        Assert.All(Brakes(car), torque => Assert.Equal(0f, torque));
        Assert.All(Motor(car), torque => Assert.Equal(300 * -0.4f, torque, 1));

        // Releasing the brake clears the lights, all torques and the reverse speed.
        Release(race.brakeBtn);
        Assert.False(car.break_Left_Light.activeSelf || car.break_Right_Light.activeSelf);
        Assert.All(Motor(car).Concat(Brakes(car)), torque => Assert.Equal(0f, torque));
        Assert.Equal(0f, car.rev_speed);
    }

    [Fact]
    public void HandBrakeLocksTheRearWheelsOnlyWhileMovingForward()
    {
        var race = Race();
        var car = race.car;
        // A standing car ignores the hand brake.
        Hold(race.handBrakeBtn, 1);
        Assert.Equal(0f, car.wheelRL.brakeTorque);
        Release(race.handBrakeBtn);

        Hold(race.accelerateBtn, 10);
        Release(race.accelerateBtn);
        car.rb.velocity = new Vector3(10, 0, 0);
        // Moving forward, the rear wheels get BrakeTorque and no drive while the front ones stay
        // free, and releasing clears the rear brakes.
        Hold(race.handBrakeBtn, 1);
        Assert.Equal(3.6f, car.speed, 3);
        Assert.Equal(new[] { 0f, car.BrakeTorque, car.BrakeTorque }, new[] { car.wheelFL.brakeTorque, car.wheelRL.brakeTorque, car.wheelRR.brakeTorque });
        Assert.Equal(0f, car.wheelRL.motorTorque);

        Release(race.handBrakeBtn);
        Assert.Equal(0f, car.wheelRL.brakeTorque + car.wheelRR.brakeTorque);
    }

    [Fact]
    public void ArrowsSteerUpToTwiceTheSteerAngleAndLoosenTheRearGrip()
    {
        var race = Race();
        var car = race.car;
        // Three frames of left reach −30, twice CarSteerAngle 15, and the wheel mesh turns to 330
        // = 360 − 30. The rear slip limit opens from 0.6 to 3.
        Hold(race.leftBtn, 3);
        Assert.Equal(-30f, car.wheelFL.steerAngle, 3);
        Assert.Equal(-30f, car.wheelFR.steerAngle, 3);
        Assert.Equal(3f, car.wheelRR.sidewaysFriction.extremumSlip);
        Assert.Equal(330f, car.trans_WheelFL.localEulerAngles.y, 3);

        Release(race.leftBtn);
        Assert.Equal(0f, car.wheelFL.steerAngle);
        Assert.Equal(1.8f, car.wheelRL.sidewaysFriction.stiffness);

        // One frame of right steers 12.
        Hold(race.rightBtn, 1);
        Assert.Equal(12f, car.wheelFR.steerAngle, 3);
    }

    [Fact]
    public void TiltSteersAHundredTimesTheAccelerationOutsideTheDeadZone()
    {
        PlayerPrefs.SetInt("CarControls", 1);
        var car = Race().car;
        // Tilt steers 100 × x, so −0.3 gives −30 on both front wheels. At 0.005 the dead zone
        // gives 0 instead of 0.5.
        Input.acceleration = new Vector3(-0.3f, 0, 0);
        Engine.Frames(1);
        Assert.Equal(-30f, car.wheelFL.steerAngle, 3);
        Assert.Equal(-30f, car.wheelFR.steerAngle, 3);

        Input.acceleration = new Vector3(0.005f, 0, 0);
        Engine.Frames(1);
        Assert.Equal(0f, car.wheelFL.steerAngle);
    }

    [Fact]
    public void SteeringWheelDragSteersByTheSweptAngleWithinItsMaximum()
    {
        PlayerPrefs.SetInt("CarControls", 2);
        var race = Race();
        var car = race.car;
        var wheel = race.steeringWheel.gameObject;
        // The touch starts straight above the centre (300, 250). The drag point lies 100 away at
        // 30 degrees clockwise, because 0.8660254 is cos 30°, so the wheels steer 30.
        Pointer.Down(wheel, new Vector2(300, 350));
        Pointer.Drag(wheel, new Vector2(350, 250 + 100 * 0.8660254f));
        Engine.Frames(1);
        Assert.Equal(30f, car.wheelFL.steerAngle, 2);

        // A 90-degree sweep is clamped at the 45-degree maximum, and the image turns to 315 = 360
        // − 45.
        Pointer.Drag(wheel, new Vector2(400, 250));
        Engine.Frames(1);
        Assert.Equal(new[] { 45f, 45f }, new[] { car.wheelFL.steerAngle, car.wheelFR.steerAngle });
        Assert.Equal(315f, wheel.transform.localEulerAngles.z, 2);

        // Letting go recentres both the wheels and the image on the next frame.
        Pointer.Up(wheel);
        Engine.Frames(1);
        Assert.Equal(0f, car.wheelFL.steerAngle);
        Assert.Equal(0f, wheel.transform.localEulerAngles.z);

        Pointer.Down(wheel, new Vector2(300, 350));
        // Sweeping 90 degrees the other way clamps at −45.
        Pointer.Drag(wheel, new Vector2(200, 250));
        Engine.Frames(1);
        Assert.Equal(new[] { -45f, -45f }, new[] { car.wheelFL.steerAngle, car.wheelFR.steerAngle });
    }

    [Fact]
    public void RearSlipDriftsLeavesMarksAndBanksThePoints()
    {
        // Slip before the countdown ends starts no drift and no skid sound.
        var race = Race(countDown: false);
        race.car.wheelRL.groundHit.sidewaysSlip = -0.8f;
        Engine.Frames(3);
        Assert.False(race.sounds.skid.isPlaying);

        race = Race();
        var car = race.car;
        // Ten frames of rear slip show "+90" with sound and smoke on. Two frames without slip then
        // bank 100 points, clear the floating text and stop sound and smoke.
        car.wheelRL.groundHit.sidewaysSlip = -0.8f;
        Engine.Frames(10);
        Assert.Equal("+90", race.skid.floatingDriftTxt.text);
        var mesh = GameObject.Find("Marks").GetComponent<MeshFilter>().mesh;
        Assert.True(race.sounds.skid.isPlaying);
        Assert.True(car.LeftSmoke.GetComponent<ParticleEmitter>().emit);

        car.wheelRL.groundHit.sidewaysSlip = 0f;
        Engine.Frames(2);
        Assert.Equal(100, Constant.drift_points);
        Assert.Equal("100", car.driftValue.text);
        Assert.Equal("", race.skid.floatingDriftTxt.text);
        Assert.False(race.sounds.skid.isPlaying || car.RightSmoke.GetComponent<ParticleEmitter>().emit);

        // The marks object outlives the drift by more than 240 frames but is gone by 250. The ==
        // check uses the engine's destroyed-object test, so it shows the mesh went with it.
        Engine.Frames(240);
        Assert.NotNull(GameObject.Find("Marks"));
        Engine.Frames(10);
        Assert.Null(GameObject.Find("Marks"));
        Assert.True(mesh == null);
    }

    [Fact]
    public void FenceHitsPlayTheCrashAndAddPenalty()
    {
        var race = Race();
        // A hit without the fence tag neither crashes nor penalises, while each fence hit adds
        // 123, so two give 246.
        race.Hit(race.car.MainCamera);
        Assert.False(race.sounds.crash.isPlaying);
        race.Hit(race.fence);
        race.Hit(race.fence);
        Assert.True(race.sounds.crash.isPlaying);
        Assert.Equal("246", race.car.penaltyValue.text);
    }

    /// <summary>
    /// One lap passes the five triggers in order; each must be active beforehand and is deactivated
    /// by its pass, and 10 frames run after each one.
    /// </summary>
    static void Lap(RaceScene race)
    {
        var car = race.car;
        foreach (var trigger in new[] { car.startingPoint, car.checkPoint1, car.checkPoint2, car.checkPoint3, car.endingPoint })
        {
            Assert.True(trigger.activeSelf);
            race.Pass(trigger);
            Assert.False(trigger.activeSelf);
            Engine.Frames(10);
        }
    }

    [Fact]
    public void LapsCountDownFromTheLevelsLapNumberWhileTheClockRuns()
    {
        // Level 3 races 2 laps, so the count starts at 2 and falls by one per lap, and the lap
        // label shows 1 after the first.
        var race = Race(level: 3);
        Assert.Equal(2, GameManagerScript.lap_count);
        Engine.Frames(110);
        Assert.Equal("00:02", Constant.lastTime);

        Lap(race);
        Assert.Equal(1, GameManagerScript.lap_count);
        Assert.Equal("1", race.car.lapValue.text);
        Assert.True(race.car.startingPoint.activeSelf && Constant.TimerValue);
        Assert.True(race.car.GetComponent<MSCameraController>().enabled);

        // 110 + 50 + 2900 = 3060 frames is 61.2 s, shown as 01:01. The last lap stops the timer,
        // so lastTime stays frozen afterwards.
        Engine.Frames(2900);
        Assert.Equal("01:01", Constant.lastTime);
        Lap(race);
        Assert.Equal(0, GameManagerScript.lap_count);
        Assert.False(Constant.TimerValue);
        string finished = Constant.lastTime;
        Engine.Frames(100);
        Assert.Equal(finished, Constant.lastTime);
    }

    [Fact]
    public void FinishStopsTheCarAndShowsTheResultsAfterASecondAndAHalf()
    {
        PlayerPrefs.SetFloat("TotalScore", 1000);
        var race = Race();
        var car = race.car;
        // Ten frames of drift bank 100 and one fence hit costs 123, so the total is 100 − 123 =
        // −23, and 1000 coins become 977.
        car.wheelRL.groundHit.sidewaysSlip = 0.8f;
        Engine.Frames(10);
        car.wheelRL.groundHit.sidewaysSlip = 0f;
        race.Hit(race.fence);
        Lap(race);
        Assert.True(Constant.level_complete);
        Assert.False(car.GetComponent<MSCameraController>().enabled);
        string finished = Constant.lastTime;

        // The panel appears 75 frames (1.5 s) after the finish pass: the 10 frames in Lap plus 65
        // here, and not yet after 64.
        Engine.Frames(64);
        Assert.False(car.LevelCompletedPanel.activeSelf);
        Engine.Frames(1);
        Assert.True(car.LevelCompletedPanel.activeSelf);
        Assert.Equal(new[] { "100", "123", "-23", finished },
            new[] { car.levelCompleted_driftValue.text, car.levelCompleted_penaltyValue.text, car.levelCompleted_totalscoreTxt.text, car.levelCompleted_finishedTime.text });
        // At the finish the car is held with InstantBrakeTorque, the engine sound stops and time
        // is paused.
        Assert.Equal(0f, car.speed);
        Assert.All(Brakes(car), torque => Assert.Equal(car.InstantBrakeTorque, torque));
        Assert.False(car.engineSound.isPlaying);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(977f, PlayerPrefs.GetFloat("TotalScore"));
    }

    [Fact]
    public void EnginePitchFollowsSpeed()
    {
        var car = Race().car;
        // A velocity of 20 gives an engine pitch of 1.6.
        car.rb.velocity = new Vector3(0, 0, 20);
        Engine.Frames(1);
        Assert.Equal(1.6f, car.engineSound.pitch, 3);
    }

    /// <summary>
    /// A retry reloads the race's own scene on the next frame, which unloads the old objects.
    /// </summary>
    static void AssertSceneReloaded()
    {
        Engine.Frames(1);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.Find("car"));
    }

    [Fact]
    public void PausePanelPausesResumesRestartsAndGoesHome()
    {
        var race = Race();
        var s = race.sounds;
        // Pausing stops time, music and engine, and resuming starts all three again.
        race.pause.pauseBtn();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(race.pause.pausePanel.activeSelf);
        Assert.False(s.bg.isPlaying || s.engin.isPlaying);
        race.pause.resumeBtn_AND_closeBtn();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(race.pause.pausePanel.activeSelf);
        Assert.True(s.bg.isPlaying && s.engin.isPlaying);

        race.pause.pauseBtn();
        Constant.drift_points = 30;
        // Home resets time and drift points and loads build index 2.
        race.pause.homeBtn();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0, Constant.drift_points);
        Assert.True(race.loading.gameObject.activeSelf);
        Assert.Equal(2, race.loading.scene_no);

        race.pause.pauseBtn();
        // Restart resets time and the timer flag and reloads this level.
        race.pause.restartBtn();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Constant.TimerValue);
        AssertSceneReloaded();
    }

    [Fact]
    public void LevelCompletedPanelClosesGoesNextOrToTheMenuAndRetries()
    {
        var race = Race();
        var panel = race.levelCompleted;
        panel.LevelCompletedPanel.SetActive(true);
        Constant.level_complete = true;
        Time.timeScale = 0;
        // Closing keeps the completed flag. Next clears it along with the timer flag and loads
        // scene 4 for level 1; menu loads 2 with the menu music playing and the engine stopped.
        panel.closeBtn();
        Assert.False(panel.LevelCompletedPanel.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Constant.level_complete);

        panel.nextBtn();
        Assert.False(Constant.level_complete || Constant.TimerValue);
        Assert.Equal(4, race.loading.scene_no);
        panel.menuBtn();
        Assert.Equal(2, race.loading.scene_no);
        Assert.True(race.sounds.bg.isPlaying);
        Assert.False(race.sounds.engin.isPlaying);

        panel.retryBtn();
        AssertSceneReloaded();
    }

    [Fact]
    public void GameOverPanelClosesGoesHomeOrRetries()
    {
        var race = Race();
        var panel = race.gameOver;
        panel.gameover_panel.SetActive(true);
        Constant.drift_points = 30;
        Time.timeScale = 0;
        // Closing keeps drift points, while home clears them and loads build index 2.
        panel.closeBtn();
        Assert.False(panel.gameover_panel.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(30, Constant.drift_points);

        panel.homeBtn();
        Assert.Equal(0, Constant.drift_points);
        Assert.Equal(2, race.loading.scene_no);
        Assert.True(race.loading.gameObject.activeSelf);

        panel.retryBtn();
        AssertSceneReloaded();
    }

    [Fact]
    public void RotatingItemTurnsThirtyDegreesASecondUnlessPaused()
    {
        // The coin turns 30 degrees a second: 50 frames add 30, and 50 paused frames add nothing.
        var item = Race().rotatingItem.transform;
        float start = item.eulerAngles.y;
        Engine.Frames(50);
        Assert.Equal(start + 30f, item.eulerAngles.y, 2);
        Time.timeScale = 0;
        Engine.Frames(50);
        Assert.Equal(start + 30f, item.eulerAngles.y, 2);
    }
}
