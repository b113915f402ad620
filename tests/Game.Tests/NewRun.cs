using System.Collections.Generic;
using System.IO;
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// Starts a scene of the example as a new run of the game would: the game's static values back at their
/// start, a fresh save folder (unless kept), the scenes registered.
/// </summary>
static class NewRun
{
	public static GameControllerScript gc;
	public static PlayerScript ps;

	public static void Reset(bool keepSave = false)
	{
		Host.Reset();
		if (!keepSave) Host.PersistentDataPath = Directory.CreateTempSubdirectory().FullName;
		GameControllerScript._currentWayPoint = GameControllerScript._currentLang = 0;
		PlayerScript.currentHealth = 100; PlayerScript.currentMoney = 0;
		PlayerScript.currentBullets = 8; PlayerScript.currentBulletsRifle = 20;
		PlayerScript.additionalTime = PlayerScript._Star2LastTimeSet = PlayerScript.lastTimeCrime = 0;
		PlayerScript._WeaponState = PlayerScript._CurrentStar = 0;
		PlayerScript._HandStrikePowerMulty = 1;
		PlayerScript._IsGotBat = PlayerScript._IsGotPistol = PlayerScript._IsGotRifle = PlayerScript._IsGotMachinGan = false;
		PlayerScript._IsDead = PlayerScript._IsCarControll = PlayerScript._IsJabStrikeShootNow = PlayerScript._IsFindingAimForShoot = false;
		PlayerScript._IsBriefCaseInHand = PlayerScript._IsTightToRun = PlayerScript._IsPoliceSuround = false;
		WalkinPersonScript.needRun = PoliceWalkScript._IsStartCatch = PoliceWalkScript._IsStartShootingTrigger = false;
		WalkinPersonScript._CountStrikedByHandMan = 0;
		ZombieScript._CurrentZombieCount = ZombieZoneScript._ZombieKilledInZoneCount = 0;
		CarController._CanDriveFuel = true;
		CarController.CurrentCarSpeed = 0;
		CarPlayerScript.MissionCarHealth = 0;
		CameraCarTokenScript.tokenTransform = null;
		Appodeal.initializedTypes = 0;
		Appodeal.shownTypes.Clear();
		SaveLoad.savedGames = new List<Character>();
		Scenes.RegisterAll();
	}

	/// <summary>Loads a city scene, lets Start run and keeps its controller and player.</summary>
	public static void Load(int scene)
	{
		Host.LoadScene(scene);
		Host.Step();
		gc = GameObject.Find("GameController").GetComponent<GameControllerScript>();
		ps = gc.player.GetComponent<PlayerScript>();
	}

	/// <summary>Loads a city scene and presses "Play".</summary>
	public static void Play(int scene)
	{
		Load(scene);
		gc.SwitchToGameMain();
		Host.Run(0.5f);
	}
}
