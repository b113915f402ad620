/*
 * Drives the city scene's menus, language screens, map, save, delete and exit through the game
 * controller and checks what the player would see and what comes back on the next start. Each case
 * starts from Launch, which resets the game's static values and loads the city. LaunchSaved writes
 * a save and then starts a second session on the same data folder, so that load code runs as it
 * would on a real restart. SavedFile reads the file on disk directly. Host.Step and Host.Run move
 * the game clock forward, so that deferred work such as scene reloads and start code can happen.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Menus, language, map, saved games, delete and exit, in the example's city scene.</summary>
public class MenuAndSaveTests
{
	/// <summary>
	/// Shared by every case; safe only because the assembly turns off parallel test runs. Launch
	/// overwrites both each time.
	/// </summary>
	static GameControllerScript gc;
	static PlayerScript ps;

	/// <summary>Starts the app afresh (statics as a new process has them) and loads the city; keepSave: same data folder.</summary>
	static void Launch(bool keepSave = false)
	{
		// Without keepSave, NewRun gives the run a fresh temporary data folder, so saves from
		// earlier cases are never read.
		NewRun.Reset(keepSave);
		NewRun.Load(Scenes.City);
		// Taken after the load, since every new session replaces both objects.
		gc = NewRun.gc; ps = NewRun.ps;
	}

	/// <summary>Saves the given waypoint and language as the game does, then starts a new session on that save.</summary>
	static void LaunchSaved(int wayPoint, int lang)
	{
		Launch();
		// Written straight into the static field before saving, because SaveGame stores whatever
		// that field holds.
		GameControllerScript._currentWayPoint = wayPoint;
		gc.SetCurrentLang(lang);
		gc.SaveGame(false);
		// Statics go back to new-game values while the folder stays the same, so only what the
		// save restores can differ from a fresh start.
		Launch(true);
	}

	static string[] Texts(GameObject canvas) => canvas.GetComponentsInChildren<Text>().Select(t => t.text).ToArray();

	static Character SavedFile()
	{
		// Emptied first so that Single sees only what the file on disk holds, not entries still in
		// memory from the game's own load.
		SaveLoad.savedGames = new List<Character>();
		SaveLoad.Load();
		return Assert.Single(SaveLoad.savedGames);
	}

	[Fact]
	public void MainMenuComesUpInTheSavedLanguageWithTheCityHidden()
	{
		// Waypoint 0 with language 1, so only the language should carry over.
		LaunchSaved(0, 1);
		Assert.True(gc.canvasMenu.activeSelf);
		Assert.False(gc.city.activeSelf);
		Assert.False(gc.player.activeSelf);
		Assert.False(gc.canvasGame.activeSelf);
		// The leading spaces in the last two labels are part of the expected text.
		Assert.Equal(new[] { "Меню игры", "Играть", "Опции", " Выйти", " Карта" }, Texts(gc.canvasMenu));
	}

	[Fact]
	public void PlayShowsTheCityPlayerAndFirstMissionInTheSavedLanguage()
	{
		LaunchSaved(0, 2);
		// Set after the load and before Play, so the game screen has to pick them up when it
		// opens; health 60 is expected to show as 0.6 on the slider.
		PlayerScript.currentMoney = 250;
		PlayerScript.currentHealth = 60;
		gc.SwitchToGameMain();
		// One frame lets the game screen's start code fill in its texts.
		Host.Step();
		Assert.True(gc.canvasGame.activeSelf && gc.city.activeSelf && gc.player.activeSelf);
		Assert.False(gc.canvasMenu.activeSelf);
		Assert.Equal("Encuentra la casa de Tony", ps.missionInfo.text);
		Assert.Equal("$ 250", ps.currentMoneyText.text);
		Assert.Equal(0.6f, ps.healthSlider.value, 3);
		// At waypoint 0 the radar target sits on the marker for waypoint 1.
		Assert.Equal(GameObject.Find("WayPtn1").transform.position, GameObject.Find("TargetRadarPoint").transform.position);
		// Only the first door arrow is left on; all the others are hidden.
		Assert.Equal(new[] { "ArrowFinalDoor1" }, gc._lDoors.Where(d => d.activeSelf).Select(d => d.name));
	}

	[Fact]
	public void OptionsAndLanguageScreensFollowTheChosenLanguageAtOnce()
	{
		Launch();
		gc.SwitchToMenuOptions();
		Assert.True(gc.canvasOptions.activeSelf);
		Assert.Equal(new[] { "Game options", "Language", "Delete game", "Return" }, Texts(gc.canvasOptions));
		gc.SwitchToMenuOptionsLang();
		Assert.False(gc.canvasOptions.activeSelf);
		// Changing the language while this screen is open redraws it straight away.
		gc.SetCurrentLang(1);
		Assert.Equal("Язык игры", Texts(gc.canvasOptionsLang)[0]);
		gc.SetCurrentLang(2);
		// Index 4 is the return label on the language screen.
		Assert.Equal(new[] { "Idioma del juego", "Retorno" }, new[] { Texts(gc.canvasOptionsLang)[0], Texts(gc.canvasOptionsLang)[4] });
		gc.SwitchToMenuMain();
		Assert.False(gc.canvasOptionsLang.activeSelf);
		Assert.Equal("Menú juego", Texts(gc.canvasMenu)[0]);
		// Opening the options screen again redraws it in the language now chosen.
		gc.SwitchToMenuOptions();
		Assert.Equal("Opciones juego", Texts(gc.canvasOptions)[0]);

		// Only the language screen is redrawn at once: the other screens wait for their own SetText.
		gc.SetCurrentLang(0);
		Assert.Equal("Opciones juego", Texts(gc.canvasOptions)[0]);
	}

	[Fact]
	public void MapPutsMarkersBelowPlayerAndMissionDoorAndClampsItsCamera()
	{
		LaunchSaved(0, 1);
		gc.SwitchToGameMain();
		Host.Step();
		// The player's height of 2 matters: the marker is expected 70 below him, at 2 - 70 = -68.
		gc.player.transform.position = new Vector3(30, 2, -20);
		gc.SwitchToMenuMap();
		Assert.True(gc.canvasMap.activeSelf && gc.mapCamera.activeSelf);
		Assert.False(gc.mainCamera.activeSelf);
		Assert.False(gc.player.activeSelf);
		Assert.Equal(new Vector3(30, -68, -20), gc.mapCurrentLocation.transform.position);
		Assert.Equal(gc._lDoors[0].transform.position + new Vector3(0, -70, 0), gc.mapAimLocation.transform.position);
		// The map camera takes the player's x and z at a height of 122.
		Assert.Equal(new Vector3(30, 122, -20), gc.mapCamera.transform.position);
		Assert.Equal("Больница", gc.canvasMap.GetComponent<LangMapMenuScript>().HospitalString.text);

		LangMapMenuScript map = gc.canvasMap.GetComponent<LangMapMenuScript>();
		gc.mapCamera.transform.position = new Vector3(620, 122, -450);
		map.MoveCamera();
		// Going by these three cases, x is clamped to 0..500 and z to -400..50: 620 becomes 500,
		// -450 becomes -400, and in the next case -300 becomes 0 and 80 becomes 50.
		Assert.Equal(new Vector3(500, 122, -400), gc.mapCamera.transform.position);
		gc.mapCamera.transform.position = new Vector3(-300, 122, 80);
		map.MoveCamera();
		Assert.Equal(new Vector3(0, 122, 50), gc.mapCamera.transform.position);
		gc.mapCamera.transform.position = new Vector3(250, 122, -100);
		map.MoveCamera();
		// A point inside both ranges is left where it was.
		Assert.Equal(new Vector3(250, 122, -100), gc.mapCamera.transform.position);
	}

	[Fact]
	public void ProgressSavedOnQuitComesBackOnTheNextLaunch()
	{
		Launch();
		gc.SwitchToGameMain();
		Host.Step();
		gc.SetNextWayPoint(3);
		ps.UpdateTextMoney(500, false);
		PlayerScript._IsGotPistol = true;
		PlayerScript.currentBulletsRifle = 30;
		// Arming with only the pistol owned gives weapon state 2.
		ps.SetWeaponState(true);
		Assert.Equal(2, PlayerScript._WeaponState);
		// This shot is the only thing that moves the pistol off its starting 8 bullets.
		ps.ShootPistol();
		// The car hit is what takes health from 100 to the 90 checked after the restart.
		ps.AccidentByCar();
		PlayerScript._CurrentStar = 1;
		// One second of play, so that the time stored on exit is above zero.
		Host.Run(1);
		gc.SetCurrentLang(2);
		// Read just before the exit; it should come back as additionalTime.
		float playTime = Time.time;
		gc.ExitApp();
		Assert.True(Host.Quitted);

		Launch(true);
		Assert.Equal(1, GameControllerScript._currentWayPoint); // 3 rolls back to its mission's start
		Assert.Equal(500, PlayerScript.currentMoney);
		Assert.Equal(7, PlayerScript.currentBullets); // a new game starts with 8
		Assert.Equal(30, PlayerScript.currentBulletsRifle);
		Assert.True(PlayerScript._IsGotPistol);
		Assert.Equal(90, PlayerScript.currentHealth);
		Assert.Equal(1, PlayerScript._CurrentStar);
		Assert.Equal(playTime, PlayerScript.additionalTime, 3);
		Assert.Equal(2, GameControllerScript._currentLang);
		// The player is put at the start point on load, not where he was when he quit.
		Assert.Equal(gc.startPoint.position, gc.player.transform.position);
		Assert.Equal("Jugar", Texts(gc.canvasMenu)[1]);
	}

	[Fact]
	public void LoadRollsTheWaypointBackToItsMissionStartAndRearmsThatMission()
	{
		// Waypoint 10 rolls back to 9, and the first mission car's trigger is armed again while
		// the second is not.
		LaunchSaved(10, 0);
		Assert.Equal(9, GameControllerScript._currentWayPoint);
		Assert.True(gc.missionCarCollider1.activeSelf);
		Assert.False(gc.missionCarCollider2.activeSelf);
		gc.SwitchToGameMain();
		Host.Step();
		Assert.Equal("Find white car near warehouse", ps.missionInfo.text);
		Assert.Equal(GameObject.Find("WayPtn10").transform.position, GameObject.Find("TargetRadarPoint").transform.position);

		LaunchSaved(26, 0);
		Assert.Equal(25, GameControllerScript._currentWayPoint);
		Assert.True(gc.missionCarCollider2.activeSelf && gc.carMission2.activeSelf);

		// Waypoints 20 and 6 both roll back, and the briefcase is put back into the player's hand
		// for that mission.
		LaunchSaved(20, 0);
		Assert.Equal(19, GameControllerScript._currentWayPoint);
		Assert.True(ps.briefcase.activeSelf && PlayerScript._IsBriefCaseInHand);
		gc.SwitchToGameMain();
		Host.Step();
		Assert.True(ps.briefcase.activeInHierarchy);

		LaunchSaved(6, 0);
		Assert.Equal(5, GameControllerScript._currentWayPoint);
		Assert.True(ps.briefcase.activeSelf);

		LaunchSaved(37, 0);
		// Waypoint 37 is kept as saved, and no briefcase is given.
		Assert.Equal(37, GameControllerScript._currentWayPoint);
		Assert.False(ps.briefcase.activeSelf);
	}

	[Fact]
	public void WaypointZeroKeepsTheNewGameValuesButTheLanguage()
	{
		Launch();
		PlayerScript.currentMoney = 900;
		gc.SetCurrentLang(1);
		// The money set just above goes into the save, yet after the restart it is expected to be
		// 0.
		gc.SaveGame(false);
		Launch(true);
		Assert.Equal(0, PlayerScript.currentMoney);
		Assert.Equal((8, 20, 80), (PlayerScript.currentBullets, PlayerScript.currentBulletsRifle, PlayerScript.currentBulletsMachineGan));
		Assert.False(PlayerScript._IsGotBat || PlayerScript._IsGotPistol || PlayerScript._IsGotRifle || PlayerScript._IsGotMachinGan);
		Assert.Equal(1, GameControllerScript._currentLang);
	}

	[Fact]
	public void DeleteGameYesResetsSavesAndReloadsTheSceneNoJustCloses()
	{
		LaunchSaved(12, 0);
		PlayerScript.currentMoney = 700;
		gc.SwitchToMenuOptions();
		gc.DeleteGameButton();
		Assert.True(gc.canvasYesNo.activeSelf);
		Assert.Equal(new[] { "Delete game", "yes", "no" }, Texts(gc.canvasYesNo));
		// Answer 0 only closes the dialog; the waypoint keeps its rolled-back 11 and the file
		// still holds 12.
		gc.SendYesNoAnswerForDeleteGame(0);
		Assert.False(gc.canvasYesNo.activeSelf);
		Assert.Equal(11, GameControllerScript._currentWayPoint);
		Assert.Equal(12, SavedFile()._levelNumber);

		gc.DeleteGameButton();
		GameControllerScript old = gc;
		// Answer 1 writes a zeroed save at once and reloads the scene a little later.
		gc.SendYesNoAnswerForDeleteGame(1);
		Host.Step();
		Character saved = SavedFile();
		Assert.Equal(0, saved._levelNumber);
		Assert.Equal(0, saved._moneyCount);
		// The reload has not happened after 0.4 s but has happened by 0.52 s, so it falls between
		// the two.
		Host.Run(0.4f);
		Assert.Same(old, GameObject.Find("GameController").GetComponent<GameControllerScript>());
		Host.Run(0.12f);
		GameControllerScript fresh = GameObject.Find("GameController").GetComponent<GameControllerScript>();
		Assert.NotSame(old, fresh);
		// A frame for the new scene's start code, which opens the main menu.
		Host.Step();
		Assert.True(fresh.canvasMenu.activeSelf);
		Assert.Equal(0, GameControllerScript._currentWayPoint);
	}

	[Fact]
	public void ExitFromTheMenuOrTheGameQuitsAndSavesTheProgress()
	{
		Launch();
		GameControllerScript._currentWayPoint = 7;
		PlayerScript.currentMoney = 42;
		// Exit from the menu saves the current waypoint before quitting.
		gc.ExitApp();
		Assert.True(Host.Quitted);
		Assert.Equal(7, SavedFile()._levelNumber);

		Launch(true);
		gc.SwitchToGameMain();
		Host.Step();
		GameControllerScript._currentWayPoint = 9;
		// Exit from the game saves too; money 42 is in the save only because the restart loaded it
		// from the first exit.
		ps.ExitApp();
		Assert.True(Host.Quitted);
		Character saved = SavedFile();
		Assert.Equal(9, saved._levelNumber);
		Assert.Equal(42, saved._moneyCount);
	}
}
