/*
 * Checks single game parts, each built with Scenes.Add on an object of its own or inside a race
 * loaded by Race, by setting inputs such as Car.speed or a transform's pose, stepping time with
 * Host.Frame or Host.Run and reading the results. Static events are subscribed through local
 * handlers and unsubscribed at the end of the test, so counts from one test do not carry into
 * another. Numbers in the assertions follow from the host's fixed frame step, which the frame-rate
 * test reads as 20 ms.
 */
using IxviDor;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PartsTests : Play
{
    [Fact]
    public void RaceTimer_CountsUpOrDownWhileStarted()
    {
        FTimer timer = Scenes.Add<FTimer>("Timer");
        timer.timeText = timer.gameObject.AddComponent<Text>();
        Host.Run(0.5f);
        // Before startTimer the time stays at 0 however long the host runs.
        Assert.Equal(0f, timer.time);
        timer.startTimer(0f);
        Host.Run(1.5f);
        Assert.Equal(1.5f, timer.time, 3);
        // 1.5 s prints as 00:01 followed by three millisecond digits; the digits are left open to
        // allow float drift.
        Assert.Matches("^00:01:[0-9]{3}$", timer.timeText.text);
        timer.stopTimer();
        Host.Run(1f);
        Assert.Equal(1.5f, timer.time, 3);
        // setReverseCounter starts counting again even though stopTimer was called before, here
        // down from 10 to 9 in one second.
        timer.setReverseCounter(10f);
        Host.Run(1f);
        Assert.Equal(9f, timer.time, 3);
        timer.unsetReverseCounter();
        // After unsetReverseCounter, setTimer(3) counts up from 3, reaching 4 a second later.
        timer.setTimer(3f);
        Host.Run(1f);
        Assert.Equal(4f, timer.time, 3);
        timer.resetTimer();
        // Reset writes a bare "0", not the 00:00:000 form.
        Assert.Equal((0f, "0"), (timer.time, timer.timeText.text));
    }

    [Fact]
    public void RaceTimer_FormatsMinutesSecondsAndMilliseconds()
    {
        FTimer timer = Scenes.Add<FTimer>("Timer");
        Assert.Equal("00:07:250", timer.getFormatedTime(7.25f));
        Assert.Equal("00:05:000", timer.getFormatedTime(5f));
        // 75.5 s is 1 minute and 15 seconds, with the .5 giving 500 milliseconds.
        Assert.Equal("01:15:500", timer.getFormatedTime(75.5f));
        Assert.Equal("02:00:000", timer.getFormatedTime(120f));
    }

    [Fact]
    public void GroundAndWheels_RayRaisesGroundEventsWheelsSpinAndTiresTween()
    {
        Race();
        ManualWheelRotation wheel = Host.Find<ManualWheelRotation>();
        ParticleSystem dust = wheel.particals.GetComponent<ParticleSystem>();
        TireUpDown tire = Scenes.Add<TireUpDown>("Tire", Car.transform);
        int enter = 0, exit = 0;
        VehicalFunctionality.CarCollide_Enter onEnter = () => enter++;
        VehicalFunctionality.CarCollide_Exit onExit = () => exit++;
        VehicalFunctionality.carCollide_Enter += onEnter;
        VehicalFunctionality.carCollide_Exit += onExit;
        // Speed 20 gives a spin rate of 300; one frame turns the wheel 6 degrees about x,
        // consistent with 300 degrees a second over a 0.02 s step.
        Car.speed = 20f;
        Host.Frame();
        Assert.Equal(300f, wheel.speed);
        Assert.Equal(6f, wheel.transform.localRotation.eulerAngles.x, 3);
        Assert.True(dust.isPlaying);
        // Lifting the car to y 5 leaves the ground: only the exit event fires, the dust stops and
        // the tire eases back to 0 about z.
        Car.transform.position = new Vector3(0f, 5f, 5f);
        Host.Run(0.2f);
        Assert.Equal((0, 1), (enter, exit));
        Assert.False(dust.isPlaying);
        Assert.Equal(0f, tire.transform.localRotation.eulerAngles.z, 3);
        // Back on the ground the enter event fires, the dust plays and the tire reaches -90 about
        // z, reported as 270 because angles are kept in [0, 360).
        Car.transform.position = new Vector3(0f, 0.5f, 5f);
        Host.Run(0.2f);
        Assert.Equal((1, 1), (enter, exit));
        Assert.True(dust.isPlaying);
        Assert.Equal(270f, tire.transform.localRotation.eulerAngles.z, 3);
        // At speed 5 the dust stops even though the car is on the ground.
        Car.speed = 5f;
        Host.Frame();
        Assert.False(dust.isPlaying);
        VehicalFunctionality.carCollide_Enter -= onEnter;
        VehicalFunctionality.carCollide_Exit -= onExit;
    }

    [Fact]
    public void Wheels_SpinRateFollowsSpeedBands()
    {
        Race();
        ManualWheelRotation wheel = Host.Find<ManualWheelRotation>();
        // Each speed is set and given one frame before the rate is read; 50 lands in the same band
        // as 60.
        float[] rates = new[] { 2f, 5f, 20f, 40f, 60f, 50f }.Select(speed => { Car.speed = speed; Host.Frame(); return wheel.speed; }).ToArray();
        Assert.Equal(new[] { 0f, 200f, 300f, 500f, 800f, 800f }, rates);
    }

    [Fact]
    public void SpeedMonitor_RaisesAtOnceThenEveryRecheckWhileOver()
    {
        Race();
        int alerts = 0;
        VehicalSpeedMonitor.OverSpeedLimit onAlert = () => alerts++;
        VehicalSpeedMonitor.onOverSpeedLimit += onAlert;
        Car.speed = 60f;
        // Crossing the limit alerts on the first frame; the next alert comes between 4.9 and 5.1 s
        // later while the car stays over.
        Host.Frame();
        Assert.Equal(1, alerts);
        Host.Run(4.9f);
        Assert.Equal(1, alerts);
        Host.Run(0.2f);
        Assert.Equal(2, alerts);
        // Dropping below the limit for one frame and crossing again alerts at once instead of
        // waiting for the recheck.
        Car.speed = 40f;
        Host.Frame();
        Car.speed = 60f;
        Host.Frame();
        Assert.Equal(3, alerts);
        VehicalSpeedMonitor.onOverSpeedLimit -= onAlert;
    }

    [Fact]
    public void OpponentRecovery_EasesBackToStartPose()
    {
        OppVeh_BackPos opponent = Scenes.Add<OppVeh_BackPos>("Opponent");
        // A frame runs first so the opponent records its start pose of zero position and rotation
        // before being moved.
        Host.Frame();
        opponent.transform.localPosition = new Vector3(3f, 0f, 4f);
        opponent.transform.localRotation = Quaternion.Euler(new Vector3(0f, 30f, 0f));
        Host.Run(0.1f);
        // Distance 5 falls to 4 in 0.1 s, 10 units a second, and 30 degrees falls to 28, 20
        // degrees a second.
        Assert.Equal(4f, opponent.transform.localPosition.magnitude, 3);
        Assert.Equal(28f, opponent.transform.localRotation.eulerAngles.y, 3);
        Host.Run(1.5f);
        Assert.Equal(Vector3.zero, opponent.transform.localPosition);
        Assert.Equal(Vector3.zero, opponent.transform.localRotation.eulerAngles);
        // From 350 the turn goes up through 360 to 0, the short way, so 0.1 s later it reads 352
        // rather than 348.
        opponent.transform.localRotation = Quaternion.Euler(new Vector3(0f, 350f, 0f));
        Host.Run(0.1f);
        Assert.Equal(352f, opponent.transform.localRotation.eulerAngles.y, 3);
    }

    [Fact]
    public void Arrows_FaceTheirTargetAndKeepRotationWithout()
    {
        ArrowAnim anim = Scenes.Add<ArrowAnim>("Arrow");
        ArrowPoint point = Scenes.Add<ArrowPoint>("Pointer");
        anim.transform.rotation = point.transform.rotation = Quaternion.Euler(new Vector3(0f, 45f, 0f));
        // With no target set, both arrows keep their 45-degree heading.
        Host.Frame();
        Assert.Equal(45f, anim.transform.eulerAngles.y, 3);
        Assert.Equal(45f, point.transform.eulerAngles.y, 3);
        Transform target = Scenes.Make("Target", Scenes.Make("Parent").transform).transform;
        // The target's world position is the parent's (10, 0, 10) plus (0, 0, -10), that is (10,
        // 0, 0), straight along x from the origin, which gives a heading of 90 degrees.
        target.parent.localPosition = new Vector3(10f, 0f, 10f);
        target.localPosition = new Vector3(0f, 0f, -10f);
        anim.setLocation(target);
        point.pointAt(target);
        Host.Frame();
        Assert.Equal(90f, anim.transform.eulerAngles.y, 3);
        Assert.Equal(90f, point.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void FrameRate_SurvivesLoadsAndDrawsSmoothedFrameTime()
    {
        Load("Splash");
        FPS_Test_ fps = Host.Find<FPS_Test_>();
        // One second on, the next scene has loaded and the frame-rate object still exists.
        Host.Run(1f);
        Assert.NotNull(Host.Find<SharedContent>());
        Assert.True(fps);
        Host.Run(2f);
        // A 0.02 s step reads as 20.0 ms and 1 / 0.02 = 50 fps; Single also proves only one label
        // was drawn.
        Assert.Equal("20.0 ms (50 fps)", Host.Labels.Single());
    }

    [Fact]
    public void LevelEvents_RaiseWhenTheirFlagsAreSet()
    {
        int signals = 0, gameovers = 0;
        LevelDetail.TrafficSignalEve onSignal = () => signals++;
        LevelDetail.TrafficGameover onGameover = () => gameovers++;
        LevelDetail.onTrafficSignalEve += onSignal;
        LevelDetail.onTrafficGameover += onGameover;
        Scenes.Add<LevelDetail>("Level1");
        // A level added with default flags raises the signal event once and no game-over.
        Assert.Equal((1, 0), (signals, gameovers));
        // The flags are set inside Host.Build, so they are already in place when the second level
        // raises its events: game-over fires and no further signal event does.
        Host.Build(() =>
        {
            LevelDetail level = Scenes.Add<LevelDetail>("Level2");
            level.trafficSignals = false;
            level.gameoverWithTraffic = true;
        });
        Assert.Equal((1, 1), (signals, gameovers));
        LevelDetail.onTrafficSignalEve -= onSignal;
        LevelDetail.onTrafficGameover -= onGameover;
    }
}
