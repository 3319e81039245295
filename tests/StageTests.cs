/*
 * Covers play inside a stage: the start and pause controls, turning and lifting the view, falls
 * and checkpoints, coins, balls, the moving platform and other props. Most tests begin with
 * Playing and then feed in input, trigger events and waits. They check positions, angles, textures
 * and the logged sounds and level loads. Many end with a replay to confirm that each piece goes
 * back to its starting state.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests : Play
{
	[Fact]
	public void StageShowsItsNumberAndSeedsAndPlaysOnceStarted()
	{
		Prefs(("CurrentStageIndex", 12), ("SeedNum", 3));
		// The W key pressed before the start button must leave the bean at (0, 1, 0).
		Start("Stage012", "key W 1");
		// Stage digits put the ones first: 12 shows 2 then 1, and 123 shows 3 then 2 with the
		// hundreds dropped.
		Assert.Equal(("digit2", "digit1"), (Texture("StageNum0"), Texture("StageNum1")));
		Assert.Equal(new[] { true, true, false, false }, Shown("Seed", 4));
		Assert.Equal(new Vector3(0, 1, 0), Pos("GreenBean"));
		Do("tap BtnStartGame", "key W 1");
		// After the start, one second of W must push the bean past 9 on x, and a -1 tilt must then
		// push it past 19 on z.
		Assert.True(Get<Rigidbody>("GreenBean").velocity.x > 9);
		Do("tilt -1 0 0", "wait 1");
		Assert.True(Get<Rigidbody>("GreenBean").velocity.z > 19);
		Assert.Equal(new[] { "digit2", "digit0", "digit0", "digit0" }, Enumerable.Range(0, 4).Select(i => Texture("Time" + i)));
		Assert.True(Vector3.Distance(Pos("GreenBean"), Pos("CameraCenter")) < 0.5f);
		Prefs(("CurrentStageIndex", 123));
		Do("load Stage012");
		Assert.Equal(("digit3", "digit2"), (Texture("StageNum0"), Texture("StageNum1")));
	}

	[Fact]
	public void SwipeTurnsTheViewAndTheCameraButtonLiftsIt()
	{
		Playing();
		// A 200 pixel swipe must not turn the view, while a 300 pixel swipe turns it by 90 degrees
		// over about 1.1 seconds and is still between 60 and 89 at 0.9.
		Do("swipe 100 100 300 100", "wait 1.1");
		Angle(0, Yaw("CameraCenter"));
		Do("swipe 100 100 400 100", "wait 0.9");
		Assert.InRange(Yaw("CameraCenter"), 60, 89);
		Do("wait 0.2", "key W 0.5");
		Angle(90, Yaw("CameraCenter"));
		// With the view turned 90 degrees, W now drives the bean toward negative z.
		Assert.True(Get<Rigidbody>("GreenBean").velocity.z < -4);
		// Holding the camera button raises the camera to about 39 high, looking nearly straight
		// down. One second after release it sits 3 above the centre at 43 degrees.
		Do("hold BtnCamera 1");
		Assert.InRange(Pos("MyCamera").y, 38, 40);
		Assert.InRange(Get("MyCamera").transform.eulerAngles.x, 83, 85);
		Do("wait 1");
		Near(Pos("CameraCenter").y + 3, Pos("MyCamera").y);
		Near(43, Get("MyCamera").transform.eulerAngles.x);
	}

	[Fact]
	public void PauseMenuStopsContinuesReplaysAndGoesBack()
	{
		Playing();
		Do("key W 1", "tap BtnPause");
		Assert.Equal((false, true), (Get("GamePage").active, Get("PausePage").active));
		// Pause must freeze both the bean and the coin's spin for the whole second.
		Vector3 bean = Pos("GreenBean");
		Quaternion coin = Get("Coin1").transform.rotation;
		Do("wait 1");
		Assert.Equal((bean, coin), (Pos("GreenBean"), Get("Coin1").transform.rotation));
		Do("tap BtnContinue");
		Assert.Equal((true, true), (Get("GamePage").active, Get("BtnStartGame").active));
		// After replay and a restart, the bean is back at (0, 1, 0) and the first timer digit
		// reads 0.
		Do("tap BtnPause", "tap BtnReplay", "tap BtnStartGame", "wait 0.1");
		Assert.Equal(new Vector3(0, 1, 0), Pos("GreenBean"));
		Assert.Equal("digit0", Texture("Time0"));
		Do("tap BtnPause", "tap BtnBackMenu");
		Assert.Contains("level SelectionList", Printed);
	}

	[Fact]
	public void FallingCostsASeedAndRestartsUntilNoneIsLeft()
	{
		Playing();
		// A fall to y -21 costs one seed and zeroes the score within 1.9 s. The bean stays down
		// there until, by 2.1 s, a reset puts it back at the start as kinematic.
		Do("move GreenBean 5 -21 0", "wait 1.9");
		Assert.Equal((2, 0), (Pref("SeedNum"), Pref("CurrentScore")));
		Assert.Contains("vibrate", Printed);
		Assert.Equal(("dropdown", new Vector3(5, -21, 0)), (Texture("BtnStartGame"), Pos("GreenBean")));
		Do("wait 0.2");
		Assert.Equal((new Vector3(0, 1, 0), true), (Pos("GreenBean"), Get<Rigidbody>("GreenBean").isKinematic));
		Assert.Equal(new[] { true, false, false, false }, Shown("Seed", 4));
		// Two more falls use up the seeds, and the last one loads the score screen within 0.1 s
		// instead of resetting.
		Do("tap BtnStartGame", "move GreenBean 0 -21 0", "wait 2.1", "tap BtnStartGame", "move GreenBean 0 -21 0", "wait 0.1");
		Assert.Equal(0, Pref("SeedNum"));
		Assert.Contains("level ComputeScore", Printed);
	}

	[Fact]
	public void CheckPointIsTakenOnceAndRestartsThere()
	{
		Playing();
		ParticleSystem[] particles = Get("CheckLight").GetComponentsInChildren(typeof(ParticleSystem)).Cast<ParticleSystem>().ToArray();
		// Entering twice plays the sound only once, and the particles take the taken colour.
		Do("enter CheckPoint", "enter CheckPoint");
		Assert.Equal(1, Count("play sound0"));
		Assert.All(particles, p => Assert.Equal(new Color(1, 0.453f, 0.453f, 1), p.startColor));
		// Once the checkpoint is taken, a fall restarts the bean at (10, 0.2, 0). Replay goes back
		// to (0, 1, 0) and makes the checkpoint takeable again.
		Do("move GreenBean 0 -21 0", "wait 2.1");
		Assert.Equal(new Vector3(10, 0.2f, 0), Pos("GreenBean"));
		Do("tap BtnPause", "tap BtnReplay");
		Assert.Equal(new Vector3(0, 1, 0), Pos("GreenBean"));
		Assert.All(particles, p => Assert.Equal(new Color(1, 0.844f, 0.453f, 1), p.startColor));
		Do("enter CheckPoint");
		Assert.Equal(2, Count("play sound0"));
	}

	[Fact]
	public void CoinsAreTakenPulledPausedAndBroughtBack()
	{
		Playing();
		Vector3 sensor = Pos("Coin2Sensor");
		// Coin1 is collected, while staying in Coin2Sensor pulls that sensor toward the bean.
		Do("enter GreenBean Coin1", "stay Coin2Sensor");
		Assert.Equal("digit1", Texture("CoinNum"));
		Assert.Contains("play sound7", Printed);
		Assert.False(Get<Renderer>("Coin1").enabled || Get<Collider>("Coin1").enabled || Get<Coin>("Coin1").enabled);
		Assert.False(Get("Coin1Light").active || Get<Collider>("Coin1Sensor").enabled);
		Assert.True(Vector3.Distance(Pos("Coin2Sensor"), Pos("GreenBean")) < Vector3.Distance(sensor, Pos("GreenBean")));
		Do("tap BtnPause");
		Vector3 pulled = Pos("Coin2Sensor");
		Quaternion spin = Get("Coin2").transform.rotation;
		// While paused, staying in the sensor must neither move nor spin the coin.
		Do("stay Coin2Sensor", "wait 0.5");
		Assert.Equal((pulled, spin), (Pos("Coin2Sensor"), Get("Coin2").transform.rotation));
		Do("tap BtnReplay");
		Assert.True(Get<Renderer>("Coin1").enabled && Get<Collider>("Coin1").enabled && Get("Coin1Light").active);
		Assert.Equal((sensor, "digit0"), (Pos("Coin2Sensor"), Texture("CoinNum")));
	}

	[Fact]
	public void TurnTriggersTakeTheShortWayRound()
	{
		// Starting from 0, TurnRight ends at 270 and TurnBack returns to 0, and SetAnglar -90 also
		// ends at 270.
		Start("Stage001", "enter TurnRight", "wait 1.1");
		Angle(270, Yaw("CameraCenter"));
		Do("enter TurnBack", "wait 1.1");
		Angle(0, Yaw("CameraCenter"));
		Do("send MyCamera SetAnglar -90", "wait 3");
		Angle(270, Yaw("CameraCenter"));
	}

	[Fact]
	public void BallsWakeOnTheSwitchAndSleepAgainOnRestart()
	{
		Playing();
		// The switch wakes both balls, and replay must put them back to sleep with Ball1 at (15,
		// 1, 2).
		Do("enter BallSwitch", "move Ball1 20 1 2");
		Assert.False(Get<Rigidbody>("Ball1").sleeping || Get<Rigidbody>("Ball2").sleeping);
		Do("tap BtnPause", "tap BtnReplay");
		Assert.True(Get<Rigidbody>("Ball1").sleeping && Get<Rigidbody>("Ball2").sleeping);
		Assert.Equal(new Vector3(15, 1, 2), Pos("Ball1"));
	}

	[Fact]
	public void BlockedPathOpensWhenABallArrivesAndCloses()
	{
		Playing();
		// After 0.3 s, a ball entering the blocked spot clears the smoke, shows the coin and
		// breaks Path1. Path2 changes by 0.95 s.
		Do("enter NoGood Ball1", "wait 0.3");
		Assert.Contains("play sound8", Printed);
		Assert.Equal((false, true, false), (Get("Smoke").active, Get("NoGoodCoin").active, Get("Alter").active));
		Assert.Equal(("path0", "broken"), (Get<Renderer>("Path0").material.name, Get<Renderer>("Path1").material.name));
		Do("wait 0.65");
		Assert.Equal("path2", Get<Renderer>("Path2").material.name);
		Do("tap BtnPause", "tap BtnReplay");
		Assert.Equal((true, true), (Get("Smoke").active, Get("Alter").active));
	}

	[Fact]
	public void DirectorShowsItsObjectsThenHidesThem()
	{
		Playing();
		Do("enter Director");
		Assert.True(Get<Renderer>("Show0").enabled && Get<Renderer>("Show1").enabled && Get<Animation>("Show1").isPlaying);
		Assert.Contains("play sound5", Printed);
		// The objects stay shown for 10 seconds after exit. An enter with no later exit keeps them
		// shown at 10.5 s.
		Do("exit Director", "wait 9.9");
		Assert.True(Get<Renderer>("Show0").enabled);
		Do("wait 0.2");
		Assert.False(Get<Renderer>("Show0").enabled || Get<Renderer>("Show1").enabled);
		Do("enter Director", "exit Director", "enter Director", "wait 10.5");
		Assert.True(Get<Renderer>("Show0").enabled);
	}

	[Fact]
	public void PlatformOpensForItsCoinsAndCarriesTheBall()
	{
		Playing();
		// With both coins taken, the platform lights its first light at once and its second after
		// 3 s. It opens at about 6 s, and its last light turns red near 19 s.
		Do("enter GreenBean Coin1", "enter GreenBean Coin2", "enter MoveLand");
		Assert.Equal(1, Count("play sound9"));
		Assert.Equal((true, false), (Get("MagicLight0").active, Get("MagicLight1").active));
		Do("wait 3.1");
		Assert.Equal((2, true), (Count("play sound9"), Get("MagicLight1").active));
		Do("wait 3");
		Assert.Equal(("open", new Color(0, 1, 0, 1)), (Get<Renderer>("Land").material.name, Get<Renderer>("LandLight0").material.color));
		Do("wait 13.1");
		Assert.Equal(new Color(1, 0, 0, 1), Get<Renderer>("LandLight2").material.color);
		Do("wait 5");
		// By 24 s the platform has turned 90 degrees, by 26 s it carries the kinematic bean 1.5
		// above it, and by 28 s it reaches x 76.
		Angle(90, Yaw("MoveLand"));
		Do("wait 2");
		Assert.True(Get<Rigidbody>("GreenBean").isKinematic);
		Assert.Equal(Pos("MoveLand") + new Vector3(0, 1.5f, 0), Pos("GreenBean"));
		Do("wait 2.1");
		Near(76, Pos("MoveLand").x, 0.1f);
		// The restart message puts the platform back at LandFrom facing 0.
		Do("send MoveLand OnReStartApplication");
		Assert.Equal(Pos("LandFrom"), Pos("MoveLand"));
		Angle(0, Yaw("MoveLand"));
	}

	[Fact]
	public void PlatformStaysLockedWithoutCoins()
	{
		Playing();
		Do("enter MoveLand", "wait 3.1");
		Assert.Equal((0, false, "locked"), (Count("play sound9"), Get("MagicLight0").active, Get<Renderer>("Land").material.name));
	}

	[Fact]
	public void TutorialPicturePausesUntilItIsTapped()
	{
		Playing();
		// The tap at (790, 5) must not close the picture. The bean stays kinematic until the
		// picture itself is tapped.
		Do("send MyCamera ShowInfo 2", "tap 790 5");
		Assert.Equal((true, "info2"), (Get("ShowInfo").active, Texture("ShowInfo")));
		Assert.True(Get<Rigidbody>("GreenBean").isKinematic);
		Do("tap ShowInfo");
		Assert.False(Get("ShowInfo").active || Get<Rigidbody>("GreenBean").isKinematic);
	}

	/// <summary>
	/// Forward direction of the object: its rotation applied to +z.
	/// </summary>
	static Vector3 Facing(string name) { return Get(name).transform.rotation * new Vector3(0, 0, 1); }

	[Fact]
	public void PropsSpinOrbitRockAndFaceTheCamera()
	{
		Start("Stage001");
		float low = 0, high = 0;
		// 250 steps of 0.02 s sample five seconds of swinging.
		for (int i = 0; i < 250; i++)
		{
			Do("wait 0.02");
			// IEEERemainder maps the 0 to 360 angle into -180 to 180, so a swing to -45 reads as
			// -45 rather than 315.
			float swing = (float)Math.IEEERemainder(Get("Swing").transform.eulerAngles.z, 360);
			(low, high) = (Math.Min(low, swing), Math.Max(high, swing));
		}
		Assert.Equal((-45f, 45f), (MathF.Round(low, 2), MathF.Round(high, 2)));
		float alter = Yaw("Alter"), role = Yaw("Role");
		Vector3 orbit = Pos("Orbiter") - Pos("Alter");
		Do("wait 1");
		// In one second Alter turns 200 degrees and Role 100, and the Orbiter's heading around
		// Alter in the x–z plane drops by 30.
		Angle(alter + 200, Yaw("Alter"));
		Angle(role + 100, Yaw("Role"));
		Vector3 turned = Pos("Orbiter") - Pos("Alter");
		Angle(30, MathF.Atan2(orbit.z, orbit.x) * 180 / MathF.PI - MathF.Atan2(turned.z, turned.x) * 180 / MathF.PI);
		// Each light's forward direction must point at the camera within 0.01.
		foreach (string light in new[] { "GBLight", "Coin1Light" })
			Assert.True(Vector3.Distance(Facing(light), Vector3.Normalize(Pos("MyCamera") - Pos(light))) < 0.01f);
	}

	[Fact]
	public void LeafThrowsTheBallAndTheBallBouncesByItsMaterial()
	{
		Playing();
		Do("hit Leaf");
		Assert.True(Get<Animation>("Leaf").isPlaying);
		// The leaf hit must leave the bean moving up at about 10.
		Near(10, Get<Rigidbody>("GreenBean").velocity.y);
		Do("key W 0.2", "hit GreenBean");
		// After a short W press and a hit, the x speed must be near 2 − 0.8·1.8 = 0.56.
		Near(2 - 0.8f * 1.8f, Get<Rigidbody>("GreenBean").velocity.x);
		// Material 2 gives mass 2 and the iron texture, and material 0 gives mass 0.5.
		Do("send GreenBean ChangeMaterialForGame 2");
		Assert.Equal((2f, "iron"), (Get<Rigidbody>("GreenBean").mass, Get<Renderer>("GreenBean").material.mainTexture.name));
		Do("send GreenBean ChangeMaterialForGame 0");
		Assert.Equal(0.5f, Get<Rigidbody>("GreenBean").mass);
	}
}
