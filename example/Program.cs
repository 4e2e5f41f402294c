// The engine's part, which Unity plays in the game: it builds each scene's objects with the
// references their inspectors hold, plays frames and taps buttons; the scripts do the rest.
using System;
using System.Collections.Generic;
using UnityEngine;

// Builds a new GameObject, which joins the current scene as it is made, and attaches one T. Awake
// runs inside AddComponent, so fields set after this call are not there yet in Awake, but they are
// there in Start on the next frame.
static T Add<T>(string name) where T : Component, new() { return new GameObject(name).AddComponent<T>(); }
// Steps the engine in quarter-second frames while t is below seconds. Play(1) runs four frames,
// Play(0.25f) one and Play(2.25f) nine. Time.time keeps adding across calls and across LoadLevel.
static void Play(float seconds) { for (float t = 0; t < seconds; t += 0.25f) Engine.PlayFrame(0.25f); }
static string Inset(GUITexture t) { return $"({t.pixelInset.x}, {t.pixelInset.y}, {t.pixelInset.width}, {t.pixelInset.height})"; }

// The resolution is set before any scene exists, so the first frame already scales the touch
// controls to it. For 1920x1080 SceneTests expects a 360x360 wheel and a (-10, -20, 216, 432)
// throttle inset.
Screen.SetResolution(1920, 1080, true);

// LoadLevel drops every object and every pending Invoke. Each section therefore starts from an
// empty scene, and objects from the race do not carry into the menu.
Application.LoadLevel("race");
TouchWheel touchWheel = Add<TouchWheel>("TW_SteeringWheel");
GUITexture throttle = Add<GUITexture>("TB_Throttle");
GUITexture brake = Add<GUITexture>("TB_Brake");
Add<TouchScaler>("TouchControls");
WheelCollider collider = Add<WheelCollider>("WheelCollider_FL");
collider.transform.position = new Vector3(0, 0.5f, 0);
// The collider reaches 0.35 + 0.3 = 0.65 down from its centre, so from y = 0.5 its ray meets the
// ground at y = 0.
collider.radius = 0.35f;
collider.suspensionDistance = 0.3f;
collider.steerAngle = 15;
collider.rpm = 100;
RGK_BasicCar_Wheel wheel = Add<RGK_BasicCar_Wheel>("Wheel_FL");
wheel.CorrespondingCollider = collider;
Add<GameMusic>("GameMusic").ac_crash = new AudioClip { name = "crash" };
// The first of these frames runs Start on every script added above. Their cross-references are
// assigned before it runs.
Play(1);
Console.WriteLine($"Touch controls: wheel {touchWheel.WheelSize.x}x{touchWheel.WheelSize.y}, throttle {Inset(throttle)}, brake {Inset(brake)}");
Console.WriteLine($"Wheel: at 1 s the wheel is still frozen at {wheel.transform.position}");
// This brings Time.time to 3 s. SceneTests finds the wheel still at the origin after 8 frames and
// on the ground after 10.
Play(2);
Console.WriteLine($"Wheel: at 3 s it sits on the ground at {wheel.transform.position}, RotationValue {wheel.RotationValue}");
// At y = 2 the 0.65 reach falls short of the ground, so GetGroundHit reports no hit. SceneTests
// expects the wheel to hang at 2 - 0.3 = 1.7.
collider.transform.position = new Vector3(0, 2, 0);
Play(0.25f);
Console.WriteLine($"Wheel: lifted clear of the ground it hangs at {wheel.transform.position}");
Console.Write("Crash sound: ");
// The call goes through the static instance, not a local reference. That static is only filled
// once a GameMusic exists in the scene.
GameMusic.instance.SoundCrash();

Application.LoadLevel("menu");
Console.Write("Like button: ");
// SendMessage calls OnClick on each component that has it, private or not. Components without it
// are skipped.
Add<BTNFacebookLike>("BTN_Like").gameObject.SendMessage("OnClick");
Console.Write("More games button: ");
Add<BTNMoreGames>("BTN_MoreGames").gameObject.SendMessage("OnClick");
TLoadLevel_BTN play = Add<TLoadLevel_BTN>("BTN_Play");
play.levelName = "race";
play.useLoadingScreen = true;
Console.Write("Play button: ");
// With the loading screen, SceneTests expects level_loader_screen to load and "race" to be stored
// under tlevel_loader_level_to_load. That load also removes this button from the scene.
play.gameObject.SendMessage("OnClick");
// The loader is added into the freshly cleared loading-screen level. SceneTests sees no change
// after 7 frames with this delay and "race" loaded after 9, which is the nine frames Play(2.25f)
// runs.
Add<TLevelLoader>("LevelLoader").simulated_delay = 2;
Console.Write("Loading screen, 2 s later: ");
Play(2.25f);
TLoadLevel_BTN retry = Add<TLoadLevel_BTN>("BTN_Retry");
// SceneTests expects reloadThisScene to reload the level that is currently loaded, which here is
// "race", whatever levelName holds.
retry.reloadThisScene = true;
Console.Write("Retry button: ");
retry.gameObject.SendMessage("OnClick");

Application.LoadLevel("ads_debug");
AdsExecuter ads = Add<AdsExecuter>("AdsExecuter");
ads.st_chartboost = "no cached ad";
ads.st_last_result = "none";
ads.st_adcolony_status = "not configured";
AdsDebugObject overlay = Add<AdsDebugObject>("AdsDebug");
overlay.text_status = Add<tk2dTextMesh>("TXT_Status");
overlay.text_status_picturezone = Add<tk2dTextMesh>("TXT_PictureZone");
overlay.text_result = Add<tk2dTextMesh>("TXT_Result");
overlay.text_status_adcolony = Add<tk2dTextMesh>("TXT_AdColony");
// A single frame fills the overlay. SceneTests expects its first text to read "Waiting" and the
// other three to copy the AdsExecuter strings.
Play(0.25f);
Console.WriteLine($"Ads overlay: {overlay.text_status.text} | {overlay.text_status_picturezone.text} | {overlay.text_result.text} | {overlay.text_status_adcolony.text}");

TPlayerPrefs.SetInt("best_score", 1200);
// TPlayerPrefs prefixes each key with the current profile, "DEFAULT_DB=" by default. After this
// switch "best_score" means "PLAYER2=best_score", which is unset, so the next line prints 0.
TPlayerPrefs.SetDataBase("PLAYER2=");
Console.WriteLine($"Profiles: PLAYER2 best_score, 0 when missing: {TPlayerPrefs.GetInt("best_score", 0)}");
TPlayerPrefs.SetInt("best_score", 300);
TPlayerPrefs.SetDefaultDataBase();
// Prints 1200 from the default profile and 300 from the PLAYER2 one, because both values share one
// PlayerPrefs store.
Console.WriteLine($"Profiles: DEFAULT_DB best_score {TPlayerPrefs.GetInt("best_score")}, PLAYER2=best_score {PlayerPrefs.GetInt("PLAYER2=best_score")}");
UserData.adsRemoved = true;
UserData.extraLifes = false;
// Perks are stored as ints, and only 1 reads as true. invulnerable is not set here, so it shows
// whatever an earlier run saved, or false.
Console.WriteLine($"Perks: adsRemoved {UserData.adsRemoved}, invulnerable {UserData.invulnerable}, extraLifes {UserData.extraLifes}");

_achievements_data achievements = new _achievements_data { list_achievements = new List<TAchievement> {
	new TAchievement { s_key_name = "first_race", s_title = "First race", s_description = "Finish a race", ach_type = TAchievement.ACHIVEMENT_TYPE.TBOOL, b_target = true },
	new TAchievement { s_key_name = "distance", s_title = "Road trip", s_description = "Drive 100 km", ach_type = TAchievement.ACHIVEMENT_TYPE.TFLOAT, f_target = 100 } } };
// With no saved data this keeps the asset list, resets it and saves it. After an earlier run's
// PlayerPrefs.Save, the saved list is loaded instead, including "crashes" and the distance already
// driven.
achievements.LoadFromXML();
TAchievement crashes = new TAchievement { s_key_name = "crashes", s_title = "Demolition", s_description = "Crash 10 times", ach_type = TAchievement.ACHIVEMENT_TYPE.TINT, i_target = 10 };
// A key that is already in the list is refused, so the second add prints false. On a later run the
// saved list already holds "crashes", so both print false.
Console.WriteLine($"Achievements: loaded {achievements.list_achievements.Count}; crashes added: {achievements.AddAchievement(crashes)}, added again: {achievements.AddAchievement(crashes)}");
achievements.GetByKey("distance").f_current += 42.5f;
// This saves into PlayerPrefs in memory only; the final Save below is what writes the file.
achievements.SaveASXML();
foreach (TAchievement ach in achievements.list_achievements)
{
	// The view turns the values of the achievement's own type into strings.
	AchievementData view = new AchievementData(ach);
	Console.WriteLine($"Achievement {view.IdKey} \"{view.Title}\" {view.Description} ({view.Type}): {view.CurrentValue} of {view.TargetValue} from {view.InitialValue}, completed {view.IsCompleted}");
}

PlayerPrefs.Save();
