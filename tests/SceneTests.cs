/*
 * Drives the scene scripts through the stub engine. Scene.New clears the level, the settings and
 * the profile; Scene.Add builds objects the way the example program does; Scene.Play runs
 * quarter-second frames. Scene.Printed captures console output so the OpenURL, LoadLevel and
 * PlayClipAtPoint lines can be compared. References are set after Add, so scripts see them from
 * Start on the first played frame.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts share static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Scene
{
	// A new level with no objects, no settings and the default profile.
	public static void New()
	{
		Application.LoadLevel("test");
		PlayerPrefs.DeleteAll();
		TPlayerPrefs.SetDefaultDataBase();
	}

	public static T Add<T>(string name) where T : Component, new() { return new GameObject(name).AddComponent<T>(); }

	public static void Play(int frames)
	{
		// Each frame is 0.25 s, so Play(8) covers 2 s and Play(10) covers 2.5 s.
		for (int i = 0; i < frames; i++) Engine.PlayFrame(0.25f);
	}

	public static string Printed(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		// The finally restores the console even when the action throws, so later tests still print
		// normally.
		try { action(); } finally { Console.SetOut(console); }
		return printed.ToString().Trim();
	}
}

public class SceneTests
{
	public SceneTests() { Scene.New(); }

	[Fact]
	public void TouchControlsScaleToTheScreenEachFrame()
	{
		Screen.SetResolution(1920, 1080, true);
		TouchWheel wheel = Scene.Add<TouchWheel>("TW_SteeringWheel");
		GUITexture throttle = Scene.Add<GUITexture>("TB_Throttle");
		GUITexture brake = Scene.Add<GUITexture>("TB_Brake");
		Scene.Add<TouchScaler>("scaler");
		Scene.Play(1);
		// The expected sizes follow screen height only. At 1080, 360 is a third of it, 432 is 0.4
		// and 216 is 0.2; at 1000, 400 is 0.4 and 333 is a third with the fraction dropped.
		Assert.Equal(new Vector2(360, 360), wheel.WheelSize);
		Assert.Equal(new Rect(-10, -20, 216, 432), throttle.pixelInset);
		Assert.Equal(new Rect(-86.4f, -20, 345.6f, 216), brake.pixelInset);
		Screen.SetResolution(1600, 1000, true);
		// A second frame after the resize shows the controls are scaled again every frame, not
		// only once.
		Scene.Play(1);
		Assert.Equal(new Vector2(333, 333), wheel.WheelSize);
		Assert.Equal(400, throttle.pixelInset.height);
	}

	static RGK_BasicCar_Wheel Wheel(float height)
	{
		WheelCollider collider = Scene.Add<WheelCollider>("collider");
		collider.transform.position = new Vector3(1, height, 0);
		// The collider is turned 30 degrees about y. Its up stays (0, 1, 0), so the ground ray
		// still points straight down.
		collider.transform.rotation = Quaternion.Euler(0, 30, 0);
		collider.radius = 0.35f;
		collider.suspensionDistance = 0.3f;
		collider.steerAngle = 60;
		collider.rpm = 100;
		RGK_BasicCar_Wheel wheel = Scene.Add<RGK_BasicCar_Wheel>("wheel");
		wheel.CorrespondingCollider = collider;
		return wheel;
	}

	static void AssertNear(Vector3 expected, Vector3 actual)
	{
		Assert.Equal(new[] { expected.x, expected.y, expected.z }, new[] { actual.x, actual.y, actual.z }, (a, b) => Math.Abs(a - b) < 1e-4);
	}

	[Fact]
	public void WheelStaysFrozenThenSitsOnTheGround()
	{
		RGK_BasicCar_Wheel wheel = Wheel(0.5f);
		Scene.Play(8);
		// For the first 2 s the wheel stays at the origin, where its own object was created.
		AssertNear(new Vector3(0, 0, 0), wheel.transform.position);
		Assert.Equal(0, wheel.RotationValue);
		Scene.Play(2);
		// The ground hit is at y = 0, and the wheel centre sits one radius, 0.35, above it.
		AssertNear(new Vector3(1, 0.35f, 0), wheel.transform.position);
		// The wheel's x axis maps to (0, 0, -1): the collider's 30 degrees plus the 60 degree
		// steer make 90 about y.
		AssertNear(new Vector3(0, 0, -1), wheel.transform.rotation * new Vector3(1, 0, 0));
		// At 100 rpm the wheel turns 600 degrees a second, which is 150 per 0.25 s frame, so one
		// grounded frame gives 150 and the next gives 300.
		Assert.Equal(150, wheel.RotationValue, 3);
		Scene.Play(1);
		// The expected forward comes from the collider's turn, then the steer of 60 about y, then
		// the 150 degree roll about x.
		Vector3 forward = Quaternion.Euler(0, 30, 0) * (Quaternion.Euler(150, 60, 0) * new Vector3(0, 0, 1));
		AssertNear(forward, wheel.transform.rotation * new Vector3(0, 0, 1));
		Assert.Equal(300, wheel.RotationValue, 3);
	}

	[Fact]
	public void WheelWithNoGroundHangsAtFullSuspension()
	{
		RGK_BasicCar_Wheel wheel = Wheel(2);
		Scene.Play(10);
		// The reach of 0.65 falls short of the ground from y = 2, so the wheel hangs a full
		// suspension distance, 0.3, below the collider at 1.7.
		AssertNear(new Vector3(1, 1.7f, 0), wheel.transform.position);
	}

	[Fact]
	public void LevelLoadsThroughTheLoadingScreenAfterTheDelay()
	{
		TLevelLoader.LoadLevel("race", true);
		Assert.Equal("level_loader_screen", Application.loadedLevelName);
		Scene.Add<TLevelLoader>("loader").simulated_delay = 2;
		// Seven frames, 1.75 s, are too few for the 2 s delay. Nine frames, 2.25 s, are enough.
		Scene.Play(7);
		Assert.Equal("level_loader_screen", Application.loadedLevelName);
		Scene.Play(2);
		Assert.Equal("race", Application.loadedLevelName);
	}

	[Fact]
	public void LevelLoadsDirectlyWithoutTheLoadingScreen()
	{
		TLevelLoader.LoadLevel("garage");
		Assert.Equal("garage", Application.loadedLevelName);
		// A direct load stores no level to load.
		Assert.False(PlayerPrefs.HasKey("tlevel_loader_level_to_load"));
	}

	[Fact]
	public void LevelButtonLoadsItsLevelThroughTheLoadingScreen()
	{
		TLoadLevel_BTN button = Scene.Add<TLoadLevel_BTN>("play");
		button.levelName = "race";
		button.useLoadingScreen = true;
		button.gameObject.SendMessage("OnClick");
		Assert.Equal("level_loader_screen", Application.loadedLevelName);
		Assert.Equal("race", PlayerPrefs.GetString("tlevel_loader_level_to_load"));
	}

	[Fact]
	public void LevelButtonReloadsTheLoadedScene()
	{
		Application.LoadLevel("menu");
		TLoadLevel_BTN button = Scene.Add<TLoadLevel_BTN>("retry");
		button.levelName = "race";
		button.reloadThisScene = true;
		// The printed line shows the current level, "menu", being loaded again, not levelName.
		Assert.Equal("LoadLevel: menu", Scene.Printed(() => button.gameObject.SendMessage("OnClick")));
	}

	[Fact]
	public void FacebookButtonOpensTheStudioPage()
	{
		GameObject like = Scene.Add<BTNFacebookLike>("like").gameObject;
		Assert.Equal("OpenURL: https://www.facebook.com/pages/Sample-Studio/1000000000000000", Scene.Printed(() => like.SendMessage("OnClick")));
	}

	[Fact]
	public void MoreGamesButtonOpensTheStoreListing()
	{
		GameObject more = Scene.Add<BTNMoreGames>("more").gameObject;
		Assert.Equal("OpenURL: https://play.google.com/store/apps/developer?id=Sample+Studio", Scene.Printed(() => more.SendMessage("OnClick")));
	}

	[Fact]
	public void CrashSoundPlaysAtTheMusicObject()
	{
		GameMusic music = Scene.Add<GameMusic>("music");
		music.ac_crash = new AudioClip { name = "crash" };
		music.transform.position = new Vector3(1, 2, 3);
		// The clip plays at the music object's position, which Vector3.ToString prints with two
		// decimals.
		Assert.Equal("PlayClipAtPoint: crash at (1.00, 2.00, 3.00)", Scene.Printed(() => GameMusic.instance.SoundCrash()));
	}

	[Fact]
	public void AdsOverlayShowsTheAdsStatus()
	{
		AdsExecuter ads = Scene.Add<AdsExecuter>("ads");
		ads.st_chartboost = "cached";
		ads.st_last_result = "finished";
		ads.st_adcolony_status = "ready";
		AdsDebugObject overlay = Scene.Add<AdsDebugObject>("overlay");
		overlay.text_status = Scene.Add<tk2dTextMesh>("status");
		overlay.text_status_picturezone = Scene.Add<tk2dTextMesh>("picturezone");
		overlay.text_result = Scene.Add<tk2dTextMesh>("result");
		overlay.text_status_adcolony = Scene.Add<tk2dTextMesh>("adcolony");
		Scene.Play(1);
		// After one frame the first text is not taken from AdsExecuter; the other three mirror its
		// strings.
		Assert.Equal(new[] { "Waiting", "cached", "finished", "ready" }, new[] { overlay.text_status.text,
			overlay.text_status_picturezone.text, overlay.text_result.text, overlay.text_status_adcolony.text });
	}
}
