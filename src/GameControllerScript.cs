/*
 * Runs the game's flow from one MonoBehaviour. Story progress, language and player stats live in
 * static fields, and SaveLoad writes and reads them. The screen methods switch between menu,
 * options, language, map, service dialogs and gameplay by toggling canvases, the player, the city
 * and the cameras. Start picks the normal or zombie loadout, loads the save, then shows the main
 * menu. Talking1 to Talking20 are timed cutscene coroutines: they show localized lines from
 * TalkigsScript, move money or items, bring back the gameplay canvas and advance the story through
 * SetNextWayPoint, which re-aims the radar and the door arrow.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.IO;
using System.Collections.Generic;
using AppodealAds.Unity.Api;


/// <summary>
/// Needs at least three AudioSource components and a TalkigsScript on its own GameObject.
/// SetGameOver also expects this component on an active object named GameController.
/// </summary>
public class GameControllerScript : MonoBehaviour {

	/// <summary>
	/// Must carry a PlayerScript. It is switched off on every menu and dialog screen and on only by
	/// SwitchToGameMain, and the talks move, rotate and animate it directly through that script.
	/// </summary>
	public GameObject player;

	/// <summary>
	/// Disabled on every menu and dialog screen and enabled only by SwitchToGameMain. While it is
	/// off, GameObject.Find cannot return any object below it.
	/// </summary>
	public GameObject city;
	/// <summary>
	/// Visible in gameplay and on the map screen, hidden on the other screens. It is touched only
	/// when canvasMap is assigned.
	/// </summary>
	public GameObject cityMap;


	/// <summary>
	/// Hidden at the start of each talk and shown again before that talk calls SetNextWayPoint, so
	/// the on-screen controls cannot be used during a cutscene.
	/// </summary>
	public GameObject canvasGame;//контроллер на телефон
	public GameObject canvasMenu;//Меню
	/// <summary>
	/// The talks read its first two Text children. Index 0 carries the player's lines and index 1
	/// the other character's lines, as the section labels inside the talks say. With fewer than two
	/// Text children, those index lookups throw.
	/// </summary>
	public GameObject canvasMessage;//Короткие Сообщения для игрока
	public GameObject canvasOptions;//Опции для начальной сцены игрока
	public GameObject canvasOptionsLang;//Выбор языка
	public GameObject canvasYesNo;//Если отменить - да! или нет!
	public GameObject canvasGameOver;//Если игра окончена

	/// <summary>
	/// Screen switches test this for null before touching the map camera, the map markers, _zomb
	/// and the three service dialogs. Those references are therefore needed only in a scene that
	/// assigns a map canvas.
	/// </summary>
	public GameObject canvasMap;//Карта
	/// <summary>
	/// Each of these three dialogs is opened by its SwitchToMenu...YesNo method and answered by the
	/// matching SendYesNoAnswerFor... method, which always ends in SwitchToGameMain.
	/// </summary>
	public GameObject canvasHospitalYesNo;//Больница!
	public GameObject canvasPizzaYesNo;//Пицца!
	public GameObject canvasGasStationYesNo;//Лукойл!



/// <summary>
/// Static, so it keeps its value when DeleteGame reloads scene 0. A value of 1 selects the Rus
/// dialogue arrays, 2 the Esp arrays and any other value the Eng arrays. The static TalkigsScript
/// string tables are indexed by it directly, so it must stay inside their length.
/// </summary>
public static int _currentLang = 0;
/// <summary>
/// Assigned in Start from the first AudioSource on this object. Gameplay plays it, and menus,
/// service dialogs and talks stop it, so it must be set before SwitchToMenuMain runs.
/// </summary>
[HideInInspector]//не показывать свойство для редактора
public AudioSource _backAction;
/// <summary>
/// This is the second AudioSource; it plays in Talking1, 3, 5 to 9, 11, 13, 15, 16, 18 and 19. The
/// field after it, _backTalk1, is the third AudioSource and plays in the other seven talks.
/// </summary>
[HideInInspector]//не показывать свойство для редактора
public AudioSource _backTalk;
[HideInInspector]//не показывать свойство для редактора
public AudioSource _backTalk1;

	/// <summary>
	/// Story progress shared by every method here. SetRadarWayPoint aims at waypoint
	/// _currentWayPoint + 1, each talk advances it through SetNextWayPoint, SaveGame stores it as
	/// _levelNumber, and SetGameOver resets it to 0.
	/// </summary>
	public static int _currentWayPoint = 0;
	/// <summary>
	/// mainCamera must carry an ArrowDoorScript. SetRadarWayPoint gives it the target door and
	/// image renderers, SwitchToMenuMap reads that door back, and the talks place and aim this
	/// camera at their cameraPoints.
	/// </summary>
	public GameObject mainCamera;
	public GameObject mapCamera;
	/// <summary>
	/// SwitchToMenuMap puts mapCurrentLocation 70 units below the player. It puts mapAimLocation 70
	/// units below the door currently held by ArrowDoorScript.
	/// </summary>
	public GameObject mapCurrentLocation;
	public GameObject mapAimLocation;

//Переменные для первого задания в районе 4
	public Transform startPoint;

	//Типа ГТА3 если мы в зомби игре
	public GameObject _zomb;//Галочка: типа ГТА3
	/// <summary>
	/// Recomputed in Start. It is true exactly when _zomb is assigned in the inspector, and that
	/// choice decides the starting weapons and ammo.
	/// </summary>
	public static bool _IsZombieGame = false;

	/// <summary>
	/// Door arrow objects. SetRadarWayPoint keeps only the one named ArrowFinalDoor followed by the
	/// next waypoint number active and switches off all the others.
	/// </summary>
	public GameObject[] _lDoors;

//Коллайдеры мини заданий в основном зоне
	public GameObject missionBiteCollider;
	/// <summary>
	/// These mission objects, together with missionBiteCollider above, are switched on by the talk
	/// that hands out the task and off by a later talk. LoadGame switches them on again when a save
	/// is rolled back to that step, because the activation itself is not stored.
	/// </summary>
	public GameObject missionCarCollider1;
	public GameObject missionPistolCollider;
	public GameObject carMission1;
	public GameObject missionPistolMarketCollider;
	public GameObject missionCarCollider2;
	/// <summary>
	/// Shown together with missionCarCollider2 by Talking15, and by LoadGame for a saved 26. Hidden
	/// by Talking16.
	/// </summary>
	public GameObject carMission2;
	public GameObject missionPistolSuperMarketCollider;
	/// <summary>
	/// Active only while Talking20 runs; it is switched on at that talk's start and off just before
	/// its waypoint change.
	/// </summary>
	public GameObject missionHughJones;

/// <summary>
/// Set by SetGameOver and written into the save record as _isGameOver.
/// </summary>
public static bool IsGameOver = false;
/// <summary>
/// Static reset to a fresh run that can be called without an instance. Progress, money, stars and
/// bonus time go to 0, health to 100, pistol and rifle ammo to 8, the bat and pistol are removed,
/// and the weapon state goes to 0. Rifle and machine-gun ownership and machine-gun ammo are left as
/// they are.
/// </summary>
public static void SetGameOver(bool needSave){
	_currentWayPoint = 0;
	IsGameOver = true;
	PlayerScript.currentMoney = 0;
	PlayerScript.currentHealth = 100;
	PlayerScript._CurrentStar = 0;
	PlayerScript.additionalTime = 0f;
	PlayerScript.currentBullets = 8;
	PlayerScript.currentBulletsRifle = 8;		
	WalkinPersonScript._CountStrikedByHandMan=0;
	PlayerScript._IsGotBat = false;
	PlayerScript._IsGotPistol = false;
	PlayerScript._WeaponState=0;

	if(needSave){
			// With needSave true, the reset values are written at once. GameObject.Find returns
			// only an active object, so an active GameController carrying this script must exist
			// or GetComponent is called on null.
			GameControllerScript thisGameManager = GameObject.Find ("GameController").GetComponent<GameControllerScript> ();
			thisGameManager.SaveGame(true);
	}
}
	/// <summary>
	/// Order matters here. The loadout for the mode is set first so LoadGame can overwrite parts of
	/// it for a resumed game. The audio sources are fetched before SwitchToMenuMain stops
	/// _backAction, and the main menu is shown last.
	/// </summary>
	void Start(){
		if(_zomb!=null){_IsZombieGame = true;} else {_IsZombieGame = false;}

		// Zombie mode starts with all four weapons and large ammo stocks; normal mode starts
		// unarmed with 8 pistol, 20 rifle and 80 machine-gun rounds. LoadGame overwrites pistol
		// and rifle ammo and the bat and pistol flags only for a saved waypoint above 0. Rifle and
		// machine-gun ownership and machine-gun ammo therefore always come from here.
		if(_IsZombieGame){
			PlayerScript._IsGotBat = true;
			PlayerScript._IsGotPistol = true;
			PlayerScript._IsGotRifle = true;
			PlayerScript._IsGotMachinGan = true;
			PlayerScript.currentBullets = 120;
			PlayerScript.currentBulletsRifle = 100;
			PlayerScript.currentBulletsMachineGan = 150;
		} else {
			PlayerScript._IsGotBat = false;
			PlayerScript._IsGotPistol = false;
			PlayerScript._IsGotRifle = false;
			PlayerScript._IsGotMachinGan = false;
			PlayerScript.currentBullets = 8;
			PlayerScript.currentBulletsRifle = 20;
			PlayerScript.currentBulletsMachineGan = 80;
		}	

		// GetComponents returns the AudioSources in component order, so their order on the
		// GameObject decides which clip is the action music and which are the two talk tracks.
		// Fewer than three sources throws an IndexOutOfRangeException here or on the next two
		// lines.
		_backAction = gameObject.GetComponents<AudioSource>()[0];//-----Звук фона, экшена
		_backTalk = gameObject.GetComponents<AudioSource>()[1];//-----Звук фона, беседи
		_backTalk1 = gameObject.GetComponents<AudioSource>()[2];//-----Звук фона, беседи

		// LoadGame runs after the mode defaults, so a resumed game keeps its saved values.
		// SwitchToMenuMain then hides the player and the city until the player enters gameplay.
		LoadGame ();
		SwitchToMenuMain();
	}



/// <summary>
/// Keeps exactly one save. The shared list is cleared, a single Character named game is filled from
/// the static fields, and SaveLoad.Save writes the list. Calls come from OnApplicationQuit and from
/// SetGameOver.
/// </summary>
public void SaveGame(bool _IsFirstStartScene){
	SaveLoad.savedGames.Clear ();
	Character newSave = new Character();
	newSave.name = "game";
	newSave._levelNumber = _currentWayPoint;
	newSave._moneyCount = PlayerScript.currentMoney;
	newSave._bulletCount = PlayerScript.currentBullets;
	newSave._bulletCountRifle = PlayerScript.currentBulletsRifle;
	newSave._health = PlayerScript.currentHealth;
	newSave._isGameOver = IsGameOver;
	newSave._currentStar = PlayerScript._CurrentStar;
	// Accumulates play time across sessions. Time.time counts seconds since the application
	// started, and LoadGame puts the previous total into additionalTime. Example: a loaded total
	// of 300 saved after 120 s of this run stores 420. After SetGameOver zeroes additionalTime,
	// only Time.time is stored.
	newSave._additionalTime = PlayerScript.additionalTime + Time.time;

	// Only bat and pistol ownership go into the record. Rifle and machine-gun ownership and
	// machine-gun ammo are not part of it.
	newSave._IsGotBat = PlayerScript._IsGotBat;
	newSave._IsGotPistol = PlayerScript._IsGotPistol;

	// The language travels with the progress, and LoadGame restores it even for a game still at
	// waypoint 0.
	newSave._currentLang = _currentLang;

	// The record goes into the now-empty list before Save, so the written list holds this one
	// entry.
	SaveLoad.savedGames.Add(newSave);
	SaveLoad.Save();
}

/// <summary>
/// Reads the save through SaveLoad.Load and applies every record in the list; a file written by
/// SaveGame holds one. The language is always restored, but stats and position only past waypoint
/// 0. The waypoint is then rolled back to the start of the current scene, and that step's mission
/// objects and briefcase are shown again.
/// </summary>
public void LoadGame(){
	SaveLoad.Load ();
	foreach(Character ch in SaveLoad.savedGames){
		
		// Applied before the waypoint test, so the chosen language survives even when no progress
		// was made.
		_currentLang = ch._currentLang;

		// Money, pistol and rifle ammo, time, stars, weapons and health are restored only when the saved
		// waypoint is above zero; a waypoint of 0 keeps the values set in Start, including the
		// weapon flags and ammo set there.
		_currentWayPoint = ch._levelNumber; if(_currentWayPoint>0){
		PlayerScript.currentMoney = ch._moneyCount;
		PlayerScript.currentBullets = ch._bulletCount;
		PlayerScript.currentBulletsRifle = ch._bulletCountRifle;
		PlayerScript.additionalTime = ch._additionalTime;
		PlayerScript._CurrentStar = ch._currentStar;
		PlayerScript._IsGotBat = ch._IsGotBat;
		PlayerScript._IsGotPistol = ch._IsGotPistol;
		PlayerScript.currentHealth = ch._health;

		//После установок, устанавливаем начальную точку для игрока
		player.transform.position = startPoint.position;
		// The move to startPoint happens only inside the waypoint-above-0 branch, so a new game
		// keeps the player at its position in the scene.
		player.transform.rotation = startPoint.rotation;}
		//После установок, устанавливаем начальную точку для игрока

		//--------------------------
//--1 Average first
		if(_currentWayPoint>=2 && _currentWayPoint<=4){//Это если записана одна из трех следующих точек
		// A saved 2 to 4 becomes 1, the value Talking1 sets, so everything from Talking2 onward is
		// replayed after a reload. Each block below maps a value or range the same way to the last
		// waypoint a talk set. Example: a save at 3 resumes at 1 with WayPtn2 as the radar target.
		_currentWayPoint = 1;}
//--1 Average first


//--2 Talking first
		if(_currentWayPoint==6){//Это если записана одна из трех следующих точек
		// Talking3 sets 5 after handing over the case and Talking4 sets 6 after taking it. Rolling
		// a saved 6 back to 5 also lets the briefcase check at the end show the case in hand
		// again, so the delivery can be repeated.
		_currentWayPoint = 5;}
//--2 Talking first

//--3 mission_walking
		if(_currentWayPoint==8){//Это если записана одна из трех следующих точек
		// Talking5 sets 7 and switches on missionBiteCollider. A saved 8 resumes at 7, and the
		// collider is switched on again here because its state is not saved.
		_currentWayPoint = 7;
		missionBiteCollider.SetActive(true);}//Активизировать задание 1
//--3 mission_walking

//--4 mission_car
		if(_currentWayPoint==10){//Это если записана одна из трех следующих точек
		// Talking6 sets 9 and switches on missionCarCollider1, so a saved 10 resumes at 9 with
		// that collider active again.
		_currentWayPoint = 9;
		missionCarCollider1.SetActive(true);}//Активизировать задание 2
//--4 mission_car

//--5 mission_pistol
		if(_currentWayPoint==12){//Это если записана одна из трех следующих точек
		// Talking7 sets 11 and enables missionPistolCollider; a saved 12 returns to that state.
		_currentWayPoint = 11;
		missionPistolCollider.SetActive(true);}//Активизировать задание 3
//--5 mission_pistol

//--6 mission_pistol_market
		if(_currentWayPoint==14){//Это если записана одна из трех следующих точек
		// Talking8 sets 13 and enables missionPistolMarketCollider; a saved 14 returns to that
		// state.
		_currentWayPoint = 13;
		missionPistolMarketCollider.SetActive(true);}//Активизировать задание 4
//--6 mission_pistol_market

//--7 Average Second
		if(_currentWayPoint>=16 && _currentWayPoint<=18){//Это если записана одна из трех следующих точек
		// Talking9 sets 15 and Talking10 sets 16, so any save from 16 to 18 replays the office
		// scene of Talking10.
		_currentWayPoint = 15;}
//--7 Average Second


//--8 Talking Market: Бинты стоят деньги
		if(_currentWayPoint==20){//Это если записана одна из трех следующих точек
		// Talking11 sets 19 after handing over the second case and Talking12 sets 20 after taking
		// it. A saved 20 goes back to 19, where the briefcase check below shows the case again.
		_currentWayPoint = 19;}
//--8 Talking Market: Бинты стоят деньги



//--10 Average Third
		if(_currentWayPoint>=22 && _currentWayPoint<=24){//Это если записана одна из трех следующих точек
		// Talking13 sets 21 and Talking14 sets 22, so saves from 22 to 24 resume at 21.
		_currentWayPoint = 21;}
//--10 Average Third


//--11 mission_car second
		if(_currentWayPoint==26){//Это если записана одна из трех следующих точек
		// Talking15 sets 25 and shows both the second car collider and the car. A saved 26 needs
		// both brought back, since neither is stored.
		_currentWayPoint = 25;
		missionCarCollider2.SetActive(true);
		carMission2.SetActive(true);
		}//Активизировать задание 5 Автомобиль
//--11 mission_car second

//--12 Average Third
		if(_currentWayPoint>=28 && _currentWayPoint<=30){//Это если записана одна из трех следующих точек
		// Talking16 sets 27 and Talking17 sets 28, so saves from 28 to 30 resume at 27.
		_currentWayPoint = 27;}
//--12 Average Third



//--13 mission_pistol_super_marker second
		if(_currentWayPoint==32){//Это если записана одна из трех следующих точек
		// Talking18 sets 31 and enables missionPistolSuperMarketCollider; a saved 32 returns to
		// that state.
		_currentWayPoint = 31;
		missionPistolSuperMarketCollider.SetActive(true);}//Активизировать задание 6 Супермаркет
//--13 mission_pistol_super_marker second

//--14
		if(_currentWayPoint>=34 && _currentWayPoint<=36){
		// Talking19 sets 33 and Talking20 sets 34, so saves from 34 to 36 resume at 33.
		_currentWayPoint = 33;}
//--14

		//Кейс в руке у игрока
		if(_currentWayPoint==5 || _currentWayPoint==19){
		// Runs after the rollbacks, so it sees the final value. A waypoint of 5 or 19 is where
		// Talking3 or Talking11 left the case in the player's hand, and a saved 6 or 20 now lands
		// here too.
		player.GetComponent<PlayerScript>().briefcase.SetActive(true);
		PlayerScript._IsBriefCaseInHand = true;}

		}
	}//Конец метода для загрузки с файла
	/// <summary>
	/// Progress reaches disk here on quit and through SetGameOver. The talks themselves only change
	/// the static fields.
	/// </summary>
	void OnApplicationQuit(){
		SaveGame(false);
	}

	/// <summary>
	/// Aims the radar marker and the door arrow at the next story waypoint. It finds the objects
	/// named WayPtn, ArrowFinalDoor and ArrowImage followed by _currentWayPoint + 1. It then moves
	/// TargetRadarPoint onto the waypoint, leaves only the matching door active and hands the door
	/// and image renderers to the camera's ArrowDoorScript.
	/// </summary>
	public IEnumerator SetRadarWayPoint(){
		// A zero-second wait still suspends the coroutine, so the lookups run on a later frame
		// instead of inside the StartCoroutine call.
		yield return new WaitForSeconds(0.0f);
		GameObject radar = GameObject.Find("TargetRadarPoint");
		GameObject wayP=null;//Обнулить сначала ссылку
		//Двери
		string objDoorName = "ArrowFinalDoor";
		string objDoorImageName = "ArrowImage";
		// Example: at _currentWayPoint 5 the names are WayPtn6, ArrowFinalDoor6 and ArrowImage6.
		// Find returns null for a missing or inactive object.
		wayP = GameObject.Find ("WayPtn"+(_currentWayPoint+1));
		objDoorName += (_currentWayPoint+1);
		// If the waypoint, the radar or the camera is missing, the radar stays where it was and no
		// door changes.
		if(wayP!=null && radar!=null && mainCamera!=null){
			radar.transform.position = wayP.transform.position;
			objDoorImageName += (_currentWayPoint+1);
			foreach(GameObject obj in _lDoors){
				// The matching door is switched on before it is searched for by name, because
				// GameObject.Find skips inactive objects. The image object must be active too, or
				// GetComponent is called on null.
				if(obj.name != objDoorName){ obj.SetActive (false);} else {
				obj.SetActive (true);
				mainCamera.GetComponent<ArrowDoorScript>().targetFunalDoor = GameObject.Find(objDoorName).GetComponent<Renderer>();
				mainCamera.GetComponent<ArrowDoorScript>().targetArrowImage = GameObject.Find(objDoorImageName).GetComponent<Renderer>();
				}
			}
		}
	}

	public void ExitApp(){
        // Application.Quit closes a built player; in the editor it has no effect.
        Application.Quit();
	}

	//------------------начало menu---------------------
	public void SwitchToMenuMain(){//чтобы вставить на кнопки в inspecrote----
		// Main menu: stops the action music and hides every other canvas, the player and the city.
		// It then refreshes the menu text for _currentLang. _zomb is hidden here and shown again
		// by SwitchToGameMain.
		_backAction.Stop();
		canvasMessage.SetActive(false);
		canvasOptions.SetActive(false);
		canvasOptionsLang.SetActive(false);

		// The map, camera swap, markers and service dialogs are handled only when a map canvas
		// exists; otherwise those references may be left empty.
		if(canvasMap!=null){
			canvasMap.SetActive(false);
			mainCamera.SetActive(true);mapCamera.SetActive(false);cityMap.SetActive(false);
			if(_zomb!=null){_zomb.SetActive(false);}mapCurrentLocation.SetActive(false);
			canvasHospitalYesNo.SetActive(false);canvasGasStationYesNo.SetActive(false);canvasPizzaYesNo.SetActive(false);
		}
		
		canvasYesNo.SetActive(false);
		canvasGame.SetActive(false);
		canvasMenu.SetActive(true);
		player.SetActive(false);
		city.SetActive(false);
		canvasGameOver.SetActive(false);
		// SetText runs after the canvas is active, so the menu always shows the language picked
		// most recently.
		canvasMenu.GetComponent<LangMainMenuScript>().SetText();
	}

	public void SwitchToGameMain(){
		// Enters gameplay. It hides every menu and dialog, shows the controls, the city and the
		// player, restarts the action music, and refreshes the player's controls, animation,
		// health slider and money text.
		_backAction.Play();
		canvasGame.SetActive(true);
		canvasMenu.SetActive(false);
		canvasMessage.SetActive(false);
		canvasOptions.SetActive(false);
		canvasOptionsLang.SetActive(false);
		if(canvasMap!=null){
			canvasMap.SetActive(false);
			// In gameplay the main camera renders, the map camera is off, cityMap stays visible
			// and both map markers are hidden.
			mainCamera.SetActive(true);mapCamera.SetActive(false);cityMap.SetActive(true);
			if(_zomb!=null){_zomb.SetActive(true);}mapCurrentLocation.SetActive(false);mapAimLocation.SetActive(false);
			canvasHospitalYesNo.SetActive(false);canvasGasStationYesNo.SetActive(false);canvasPizzaYesNo.SetActive(false);
		}
		canvasYesNo.SetActive(false);
		canvasGameOver.SetActive(false);
		// The city and the player are enabled before the radar coroutine and the PlayerScript
		// calls, so objects below them are visible to GameObject.Find in SetRadarWayPoint.
		city.SetActive(true);
		player.SetActive(true);
		player.GetComponent<PlayerScript>().RefreshControlCanvas();
		// Re-aiming on every return to gameplay keeps the radar and the door arrow in step with
		// _currentWayPoint after loading, after the map and after any dialog.
		StartCoroutine (SetRadarWayPoint());
		player.GetComponent<PlayerScript>().StartStopAnimation();
		player.GetComponent<PlayerScript>().UpdateHealthSlider();
		player.GetComponent<PlayerScript>().UpdateTextMoney(0, false);
	}

	public void SwitchToMenuOptions(){
		// Options screen: hides the game world, the map and every other canvas, shows only
		// canvasOptions and fills its text for the current language.
		canvasMenu.SetActive(false);
		player.SetActive(false);
		city.SetActive(false);
		canvasMessage.SetActive(false);
		canvasOptions.SetActive(true);
		canvasOptionsLang.SetActive(false);
		if(canvasMap!=null){
			canvasMap.SetActive(false);
			mainCamera.SetActive(true);mapCamera.SetActive(false);cityMap.SetActive(false);
			if(_zomb!=null){_zomb.SetActive(false);}mapCurrentLocation.SetActive(false);mapAimLocation.SetActive(false);
			canvasHospitalYesNo.SetActive(false);canvasGasStationYesNo.SetActive(false);canvasPizzaYesNo.SetActive(false);
		}
		
		canvasYesNo.SetActive(false);
		canvasGameOver.SetActive(false);
		canvasOptions.GetComponent<LangOptionsMenuScript>().SetText();
	}

	public void SwitchToMenuMap(){
		// Map screen: swaps the main camera for the map camera 120 units above the player and
		// drops the two markers 70 units below the player and the current door. Example: a player
		// at (10, 0, 20) puts the map camera at (10, 120, 20) and the player marker at (10, -70,
		// 20).
		canvasMenu.SetActive(false);
		player.SetActive(false);
		city.SetActive(false);
		canvasMessage.SetActive(false);
		canvasOptions.SetActive(false);
		canvasOptionsLang.SetActive(false);
		if(canvasMap!=null){
			canvasHospitalYesNo.SetActive(false);canvasGasStationYesNo.SetActive(false);canvasPizzaYesNo.SetActive(false);
			canvasMap.SetActive(true);mainCamera.SetActive(false);mapCamera.SetActive(true);cityMap.SetActive(true);
			mapCurrentLocation.SetActive(true);mapAimLocation.SetActive(true);
			// Reads the door that SetRadarWayPoint gave ArrowDoorScript. Gameplay must have aimed
			// the radar at least once with a matching door before the map opens, or
			// targetFunalDoor has no object to read.
			mapAimLocation.transform.position = mainCamera.GetComponent<ArrowDoorScript>().targetFunalDoor.transform.position + new Vector3(0, -70, 0);
			mapCurrentLocation.transform.position = player.transform.position + new Vector3(0, -70, 0);
			mapCamera.transform.position = player.transform.position + new Vector3(0, 120, 0);
		}
		canvasYesNo.SetActive(false);
		canvasGameOver.SetActive(false);
		// The text is set after the canvas is shown, as on every other screen.
		canvasMap.GetComponent<LangMapMenuScript>().SetText();
	}

		public void SwitchToMenuOptionsLang(){
		// Language picker: hides the world and the map and shows canvasOptionsLang with refreshed
		// text. SetCurrentLang redraws it again while it stays open.
		canvasMenu.SetActive(false);
		player.SetActive(false);
		city.SetActive(false);
		canvasMessage.SetActive(false);
		canvasOptions.SetActive(false);
		if(canvasMap!=null){
			canvasHospitalYesNo.SetActive(false);canvasGasStationYesNo.SetActive(false);canvasPizzaYesNo.SetActive(false);
			canvasMap.SetActive(false);mainCamera.SetActive(true);mapCamera.SetActive(false);cityMap.SetActive(false);mapCurrentLocation.SetActive(false);mapAimLocation.SetActive(false);
		}
		canvasGameOver.SetActive(false);
		canvasOptionsLang.SetActive(true);
		canvasOptionsLang.GetComponent<LangSelectMenuScript>().SetText();
		canvasYesNo.SetActive(false);
	}

		public void SwitchToMenuHospitalYesNo(){
		// Hospital offer: stops the action music and hides the game world and every other canvas,
		// leaving only canvasHospitalYesNo. SendYesNoAnswerForHospital returns to gameplay. The
		// pizza and gas station screens below follow the same steps with their own canvas.
		_backAction.Stop();
		canvasMessage.SetActive(false);
		canvasOptions.SetActive(false);
		canvasOptionsLang.SetActive(false);
		if(canvasMap!=null){
			canvasMap.SetActive(false);mainCamera.SetActive(true);mapCamera.SetActive(false);cityMap.SetActive(false);mapCurrentLocation.SetActive(false);
			canvasPizzaYesNo.SetActive(false);canvasGasStationYesNo.SetActive(false);canvasHospitalYesNo.SetActive(true);
		}
		canvasYesNo.SetActive(false);
		canvasGame.SetActive(false);
		canvasMenu.SetActive(false);
		player.SetActive(false);
		city.SetActive(false);
		canvasGameOver.SetActive(false);
		canvasHospitalYesNo.GetComponent<LangHospitalYesNoScript>().SetText();
	}
 
		public void SwitchToMenuPizzaYesNo(){
		// Same steps as the hospital screen, with canvasPizzaYesNo left as the only visible
		// dialog.
		_backAction.Stop();
		canvasMessage.SetActive(false);
		canvasOptions.SetActive(false);
		canvasOptionsLang.SetActive(false);
		if(canvasMap!=null){
			canvasMap.SetActive(false);mainCamera.SetActive(true);mapCamera.SetActive(false);cityMap.SetActive(false);mapCurrentLocation.SetActive(false);
			canvasHospitalYesNo.SetActive(false);canvasGasStationYesNo.SetActive(false);canvasPizzaYesNo.SetActive(true);
		}
		canvasYesNo.SetActive(false);
		canvasGame.SetActive(false);
		canvasMenu.SetActive(false);
		player.SetActive(false);
		city.SetActive(false);
		canvasGameOver.SetActive(false);
		canvasPizzaYesNo.GetComponent<LangPizzaYesNoScript>().SetText();
	}

	public void SwitchToMenuGasStationYesNo(){
		// Same steps again, with canvasGasStationYesNo left as the only visible dialog.
		_backAction.Stop();
		canvasMessage.SetActive(false);
		canvasOptions.SetActive(false);
		canvasOptionsLang.SetActive(false);
		if(canvasMap!=null){
			canvasMap.SetActive(false);mainCamera.SetActive(true);mapCamera.SetActive(false);cityMap.SetActive(false);mapCurrentLocation.SetActive(false);
			canvasPizzaYesNo.SetActive(false);canvasHospitalYesNo.SetActive(false);canvasGasStationYesNo.SetActive(true);
		}
		canvasYesNo.SetActive(false);
		canvasGame.SetActive(false);
		canvasMenu.SetActive(false);
		player.SetActive(false);
		city.SetActive(false);
		canvasGameOver.SetActive(false);
		canvasGasStationYesNo.GetComponent<LangGasStationYesNoScript>().SetText();
	}

	public void SetCurrentLang(int currentLang){
		// Stores the chosen language for every later text lookup. Only the picker redraws at once;
		// the other screens pick the change up when their SetText runs on the next switch.
		_currentLang = currentLang;
		if(canvasOptionsLang.activeSelf){
		canvasOptionsLang.GetComponent<LangSelectMenuScript>().SetText();}
	}
	//-------------конец menu------------------
	public void SendYesNoAnswerForDeleteGame(int isReplyYes){

		// Only 1 counts as yes and starts the delete. Any other value just closes the confirmation
		// and leaves the save as it is.
		if (isReplyYes == 1) {
			StartCoroutine (DeleteGame ());
		} else {
			canvasYesNo.SetActive (false);
		}
	}

		public void SendYesNoAnswerForHospital(int isReplyYes){

		if (isReplyYes == 1) {
			if(Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
			{
				Appodeal.show(Appodeal.REWARDED_VIDEO);
			}
			else
			{
				Appodeal.show(Appodeal.INTERSTITIAL);
			}
			SwitchToGameMain ();
			// Health already at or above 100 is left as it is; only lower values are raised to
			// exactly 100.
			if(PlayerScript.currentHealth<100){ PlayerScript.currentHealth = 100;}
			player.GetComponent<PlayerScript>().UpdateHealthSlider();
		} else {
			SwitchToGameMain ();
		}
	}

		public void SendYesNoAnswerForPizza(int isReplyYes){

		if (isReplyYes == 1) {
			if(Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
			{
				Appodeal.show(Appodeal.REWARDED_VIDEO);
			}
			else
			{
				Appodeal.show(Appodeal.INTERSTITIAL);
			}
			SwitchToGameMain ();
			// Only the starting value is checked, not the result: 95 becomes 105, and 100 stays
			// 100.
			if(PlayerScript.currentHealth<100){ PlayerScript.currentHealth += 10;}
			player.GetComponent<PlayerScript>().UpdateHealthSlider();
		} else {
			SwitchToGameMain ();
		}
	}

		public void SendYesNoAnswerForGasStation(int isReplyYes){

		if (isReplyYes == 1) {
			if(Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
			{
				Appodeal.show(Appodeal.REWARDED_VIDEO);
			}
			else
			{
				Appodeal.show(Appodeal.INTERSTITIAL);
			}
			SwitchToGameMain ();
			// Sets the fuel of the car held in PlayerScript's _CarGangedForDrive to 1. That
			// reference and its CarPlayerScript must exist, or this line throws.
			player.GetComponent<PlayerScript>()._CarGangedForDrive.GetComponent<CarPlayerScript>()._fuelQuantity = 1;
		} else {
			SwitchToGameMain ();
		}
	}

	public void DeleteGameButton(){
		// Opens the delete confirmation in the current language; the answer arrives in
		// SendYesNoAnswerForDeleteGame.
		canvasYesNo.SetActive (true);
		canvasYesNo.GetComponent<LangYesNoMenuScript> ().SetText ();
	}

	public IEnumerator DeleteGame(){
		// The path is the platform's persistent data folder plus the save file name. File.Delete
		// does nothing if the file does not exist.
		File.Delete (Application.persistentDataPath + "/savedGamesgta1.gd");
		// SetGameOver(true) resets the statics and writes a fresh save in place of the deleted
		// one. Static values it does not reset, such as _currentLang, survive the scene reload.
		GameControllerScript.SetGameOver (true);
		yield return new WaitForSeconds(0.5f);
		// After half a second, scene 0 is loaded, which runs Start again and reads the fresh save.
		SceneManager.LoadScene (0);
	}
//--------------------------Конец различионго рода опции-----------


//На карте, когда большое движение народа переместиться в другую точку.

	public IEnumerator Talking1(Vector3 startPos, Quaternion startRot, Transform returnPoint, GameObject house, GameObject cityLow, Transform[] cameraPoints){

	// First conversation. It freezes gameplay, stages the camera and player from the given pose,
	// and plays six timed lines from the talk1 arrays across the two Text fields. The player then
	// walks out and is returned to the city at returnPoint, the story advances to waypoint 1, and
	// an ad is shown.
	_backAction.Stop();
		canvasMessage.SetActive(false);
		PlayerScript pS = player.GetComponent<PlayerScript>();
		// Run energy is zeroed on entry and again just before the waypoint changes.
		pS.currentRunEnergy = 0;
		canvasGame.SetActive(false);
		pS.StopAllAudio();
		// The weapon state is set to 0 before SetWeaponState so the player stands unarmed through
		// the scene. Talking7 and Talking8 later set 1 and 2 in the same two steps.
		PlayerScript._WeaponState = 0; pS.SetWeaponState(false);
		yield return new WaitForSeconds(0.1f);


		// The camera is placed only when both mainCamera and cameraPoints exist. This talk needs
		// at least three camera points, using point 0 as the position and point 2 as the look
		// target.
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[0].transform.position;
		mainCamera.transform.LookAt(cameraPoints[2].transform.position);}

		// Idle is triggered before the move, so the player stands still at startPos facing
		// startRot.
		pS.animControll.SetTrigger ("Idle");pS.gameObject.transform.position = startPos; pS.gameObject.transform.rotation = startRot;
		yield return new WaitForSeconds(0.5f);
		// The talk music starts once the scene is staged. It is stopped and the action music
		// resumed near the end.
		_backTalk.Play ();

////////////Основная функциональность: Беседа
		yield return new WaitForSeconds(3.5f);
		canvasMessage.SetActive(true);

//Игрок и его сообщения--------------------
		Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0];
		Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1];
		// Lines come from the TalkigsScript on this same GameObject. Each talk1 array needs at
		// least six entries, indexes 0 to 5.
		TalkigsScript talkS = GetComponent<TalkigsScript>();

		// The second field is emptied first, so only the player's opening line shows.
		txtMess1.text=string.Empty;
		//---------------
		yield return new WaitForSeconds(0.25f);
		//---1 сообщение
		if(_currentLang==1){txtMess.text=talkS.talk1Rus[0].ToString();}
		else if(_currentLang==2){txtMess.text=talkS.talk1Esp[0].ToString();}
		else {txtMess.text=talkS.talk1Eng[0].ToString();}
		//---2 сообщение
		yield return new WaitForSeconds(2.2f);
		pS.animControll.SetTrigger ("StrutWalk");
		yield return new WaitForSeconds(1.45f);
		// The walk animation runs for 1.45 s, then the player is shifted 1.8 units along negative
		// X in one step, ending beside the other character before Idle.
		pS.transform.position+=new Vector3(-1.8f,0.0f,0);
		pS.animControll.SetTrigger ("Idle");
		yield return new WaitForSeconds(1.35f);
//-----------------------------------------
		txtMess.text=string.Empty;

//Сообщения для неизвестного персонажа--------------------
		yield return new WaitForSeconds(0.25f);
		//---3 сообщение
		if(_currentLang==1){txtMess1.text=talkS.talk1Rus[1].ToString();}
		else if(_currentLang==2){txtMess1.text=talkS.talk1Esp[1].ToString();}
		else {txtMess1.text=talkS.talk1Eng[1].ToString();}
		//---4 сообщение
		yield return new WaitForSeconds(5.0f);
		// TalkOne plays as the second field is cleared; 0.25 s later the player's reply replaces
		// it in the first field.
		pS.animControll.SetTrigger ("TalkOne");
		txtMess1.text=string.Empty;
		yield return new WaitForSeconds(0.25f);
		if(_currentLang==1){txtMess.text=talkS.talk1Rus[2].ToString();}
		else if(_currentLang==2){txtMess.text=talkS.talk1Esp[2].ToString();}
		else {txtMess.text=talkS.talk1Eng[2].ToString();}
		//---5 сообщение
		yield return new WaitForSeconds(2.45f);
		pS.animControll.SetTrigger ("TalkOne");
//-----------------------------------------
		yield return new WaitForSeconds(2.55f);
		txtMess.text=string.Empty;

//---следующие сообщения-------------------
		yield return new WaitForSeconds(0.25f);
		if(_currentLang==1){txtMess1.text=talkS.talk1Rus[3].ToString();}
		else if(_currentLang==2){txtMess1.text=talkS.talk1Esp[3].ToString();}
		else {txtMess1.text=talkS.talk1Eng[3].ToString();}
		//---6 сообщение
		yield return new WaitForSeconds(5.0f);
		// Entry 4 overwrites entry 3 in the same field after 5 s, with no clearing in between.
		if(_currentLang==1){txtMess1.text=talkS.talk1Rus[4].ToString();}
		else if(_currentLang==2){txtMess1.text=talkS.talk1Esp[4].ToString();}
		else {txtMess1.text=talkS.talk1Eng[4].ToString();}
		//---7 сообщение
		yield return new WaitForSeconds(1.5f);
		pS.animControll.SetTrigger ("TalkTwo");
		yield return new WaitForSeconds(3.5f);
		txtMess1.text=string.Empty;
		//---8 сообщение
		yield return new WaitForSeconds(0.25f);
		if(_currentLang==1){txtMess.text=talkS.talk1Rus[5].ToString();}
		else if(_currentLang==2){txtMess.text=talkS.talk1Esp[5].ToString();}
		else {txtMess.text=talkS.talk1Eng[5].ToString();}
		//-----------
		yield return new WaitForSeconds(2.5f);
		pS.animControll.SetTrigger ("Idle");
		yield return new WaitForSeconds(2.0f);
//-----------------------------

/////////////
		pS.transform.LookAt(startPos);
		yield return new WaitForSeconds(0.4f);
		//Враказы сообщения
		pS.animControll.SetTrigger ("StrutWalk");pS.animControll.speed = 1.5f;
		yield return new WaitForSeconds(1.25f);
		txtMess.text=string.Empty;txtMess1.text=string.Empty;pS.animControll.speed = 1;
//-----------------------------------------
		canvasMessage.SetActive(false);
		yield return new WaitForSeconds(0.25f);
		// The exit returns to the outside: cityLow is shown, the player jumps to returnPoint, and
		// the interior house is disabled before the gameplay canvas comes back.
		cityLow.SetActive (true);
		player.transform.position = returnPoint.position;player.transform.rotation = returnPoint.rotation;
		pS.animControll.SetTrigger("Idle");
		house.SetActive (false);
		canvasGame.SetActive(true);
		yield return new WaitForSeconds(0.25f);

		pS.SwitchCanvasControlCar(false);
		// The talk music gives way to the action music after control returns.
		_backTalk.Stop (); _backAction.Play ();
		pS.currentRunEnergy = 0;
		yield return new WaitForSeconds(0.25f);
		// Waypoint 1 makes the radar aim at WayPtn2 and updates the mission message through
		// SetNextWayPoint.
		SetNextWayPoint (1);
		yield return new WaitForSeconds(0.85f);
		pS.animControll.SetTrigger("Idle");
		//-------------------Реклама

		_backAction.Play ();

					// A rewarded video if one is loaded, otherwise an interstitial. The same
					// choice closes most talks and the three service dialogs.
					if(Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
						{
							Appodeal.show(Appodeal.REWARDED_VIDEO);
						}
						else
						{
							Appodeal.show(Appodeal.INTERSTITIAL);
						}
		//-------------------Реклама
		yield return new WaitForSeconds(2.5f);
	}


//В доме на первом этаже рядом с УБОПом


	public IEnumerator Talking2(Vector3 startPos, Quaternion startRot, Transform returnPoint, GameObject house, GameObject cityLow, Transform[] cameraPoints){

		// Short interior scene. It cycles the camera through three points aimed at the
		// DollarPackScript object in house and shows one TakeMoneyString line. Gameplay then
		// resumes in place at waypoint 2 and the gangsters inside start walking. The player is not
		// moved back to returnPoint, and house stays active.
		_backAction.Stop();
		canvasMessage.SetActive(false);
		PlayerScript pS = player.GetComponent<PlayerScript>();
		pS.currentRunEnergy = 0;
		canvasGame.SetActive(false);
		yield return new WaitForSeconds(0.1f);

		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[0].transform.position;
		// house must contain an active DollarPackScript, because the look target comes from it in
		// every camera move of this scene.
		mainCamera.transform.LookAt(house.GetComponentInChildren<DollarPackScript>().transform);}

		pS.animControll.SetTrigger ("Idle");pS.gameObject.transform.position = startPos; pS.gameObject.transform.rotation = startRot;
		yield return new WaitForSeconds(0.5f);
		_backTalk1.Play ();
////////////Основная функциональность: Беседа
		yield return new WaitForSeconds(2.5f);
//Игрок и его сообщения--------------------
		Text txtMess = canvasMessage.GetComponentsInChildren<Text>(true)[0];
		// includeInactive true is needed because canvasMessage is still disabled at this point.
		// Both fields are cleared before the canvas is shown, so earlier lines do not appear.
		Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>(true)[1];


		txtMess1.text=string.Empty;txtMess.text=string.Empty;
		canvasMessage.SetActive(true);
		pS.StopAllAudio();
		//---------------
		yield return new WaitForSeconds(0.25f);
		//---1 сообщение
		txtMess.text=TalkigsScript.TakeMoneyString[_currentLang].ToString();
		

		// Camera cuts go to point 1 after 1.5 s, to point 2 after another 2 s, and back to point 0
		// after 2 s more, always aimed at the money object.
		yield return new WaitForSeconds(1.5f);
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[1].transform.position;
		mainCamera.transform.LookAt(house.GetComponentInChildren<DollarPackScript>().transform);}

		yield return new WaitForSeconds(2.0f);
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[2].transform.position;
		mainCamera.transform.LookAt(house.GetComponentInChildren<DollarPackScript>().transform);}

		yield return new WaitForSeconds(2.0f);
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[0].transform.position;
		mainCamera.transform.LookAt(house.GetComponentInChildren<DollarPackScript>().transform);}


		txtMess.text=string.Empty;txtMess1.text=string.Empty;
		yield return new WaitForSeconds(2.0f);
//-----------------------------------------
		canvasMessage.SetActive(false);
		yield return new WaitForSeconds(0.25f);
		canvasGame.SetActive(true);
		pS.SwitchCanvasControlCar(false);
		// The waypoint is set before the gangsters start walking, and the player is still inside
		// house.
		SetNextWayPoint (2);

		//ZombieWalk--------------
		WalkingGangsterScript[] _listG = house.GetComponentsInChildren<WalkingGangsterScript>();
		// The first gangster starts at once and every later one after 10 s, because i is 0 only on
		// the first pass. Example with three gangsters: delays of 0, 10 and 10 s. The whole scene
		// lasts about 12 s.
		float i=0;
		foreach(WalkingGangsterScript item in _listG){
				StartCoroutine(item.StartWalkWithDelay(10.0f*i));
				i=1;}
		//ZombieWalk--------------
		yield return new WaitForSeconds(0.85f);
	}



	public IEnumerator Talking3(Vector3 startPos, Quaternion startRot, Transform returnPoint, GameObject house, GameObject cityLow, Transform[] cameraPoints){

		// Briefcase purchase scene. 40000 is taken from the player on entry and the
		// UrbanPoliceScript character in house is set up holding the case. Six talk2 lines play
		// with camera cuts, the case moves to the player's hand, and the story goes to waypoint 5
		// with an ad.
		_backAction.Stop();
		canvasMessage.SetActive(false);
		PlayerScript pS = player.GetComponent<PlayerScript>();
		pS.currentRunEnergy = 0;

		//MISSION // Забираем деньги у игрока
		PlayerScript.currentMoney -= 40000;
		// The deduction happens before the first wait, so the money is gone as soon as the
		// coroutine starts.
		UrbanPoliceScript urbanPoliceS = house.GetComponentInChildren<UrbanPoliceScript>();
		urbanPoliceS.anim.SetTrigger("IdleCase");
		// house must contain an UrbanPoliceScript. It gets the IdleCase trigger and SetInPoint1
		// before the scene, and its briefCase object is shown after the first wait.
		urbanPoliceS.SetInPoint1();
		//MISSION

		PlayerScript._WeaponState = 0; pS.SetWeaponState(false);
		canvasGame.SetActive(false);
		pS.StopAllAudio();
		yield return new WaitForSeconds(0.1f);

		//LOKK-------
		urbanPoliceS.briefCase.SetActive(true);
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[0].transform.position;
		// Camera point 0 looks at the other character, not at a camera point.
		mainCamera.transform.LookAt(urbanPoliceS.transform);}
		//LOKK-------



		pS.animControll.SetTrigger ("Idle");pS.gameObject.transform.position = startPos; pS.gameObject.transform.rotation = startRot;
		yield return new WaitForSeconds(0.5f);
		_backTalk.Play ();

////////////Основная функциональность: Беседа
		yield return new WaitForSeconds(2.5f);
		canvasMessage.SetActive(true);

//Игрок и его сообщения--------------------
		Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0];
		Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1];
		TalkigsScript talkS = GetComponent<TalkigsScript>();

		txtMess1.text=string.Empty;
		//---------------
		pS.animControll.SetTrigger ("StrutWalk");
		yield return new WaitForSeconds(0.25f);
		//---1 сообщение
		if(_currentLang==1){txtMess.text=talkS.talk2Rus[0].ToString();}
		else if(_currentLang==2){txtMess.text=talkS.talk2Esp[0].ToString();}
		else {txtMess.text=talkS.talk2Eng[0].ToString();}
		//---2 сообщение
		yield return new WaitForSeconds(1.45f);
		// The player steps 1.8 units along negative X to meet the other character, then plays
		// ShakeHand for 1.5 s.
		pS.transform.position+=new Vector3(-1.8f,0.0f,0);
		pS.animControll.SetTrigger ("ShakeHand");
		yield return new WaitForSeconds(1.5f);
		pS.animControll.SetTrigger ("Idle");
		yield return new WaitForSeconds(1.5f);
//-----------------------------------------
		txtMess.text=string.Empty;
		yield return new WaitForSeconds(0.25f);
		//---3 сообщение
		if(_currentLang==1){txtMess1.text=talkS.talk2Rus[1].ToString();}
		else if(_currentLang==2){txtMess1.text=talkS.talk2Esp[1].ToString();}
		else {txtMess1.text=talkS.talk2Eng[1].ToString();}
		//---4 сообщение
		yield return new WaitForSeconds(3.5f);
		txtMess1.text=string.Empty;
		pS.animControll.SetTrigger ("TalkTwo");
		yield return new WaitForSeconds(0.5f);
		if(_currentLang==1){txtMess.text=talkS.talk2Rus[2].ToString();}
		else if(_currentLang==2){txtMess.text=talkS.talk2Esp[2].ToString();}
		else {txtMess.text=talkS.talk2Eng[2].ToString();}
		//---5 сообщение
		yield return new WaitForSeconds(3.5f);
		txtMess.text=string.Empty;
		pS.animControll.SetTrigger ("Idle");
		yield return new WaitForSeconds(0.5f);
		if(_currentLang==1){txtMess1.text=talkS.talk2Rus[3].ToString();}
		else if(_currentLang==2){txtMess1.text=talkS.talk2Esp[3].ToString();}
		else {txtMess1.text=talkS.talk2Eng[3].ToString();}
		//---6 сообщение
		yield return new WaitForSeconds(4.0f);
		// The other character's Shake trigger and the cut to camera point 1 happen together; the
		// cut back to point 0 follows 1 s after the player's ShakeHand.
		urbanPoliceS.anim.SetTrigger("Shake");
		//LOKK-------
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[1].transform.position;
		mainCamera.transform.LookAt(urbanPoliceS.transform);}
		//LOKK-------
		if(_currentLang==1){txtMess1.text=talkS.talk2Rus[4].ToString();}
		else if(_currentLang==2){txtMess1.text=talkS.talk2Esp[4].ToString();}
		else {txtMess1.text=talkS.talk2Eng[4].ToString();}
		//---7 сообщение
		yield return new WaitForSeconds(1.5f);
		pS.animControll.SetTrigger ("ShakeHand");
		//LOKK-------
		yield return new WaitForSeconds(1.0f);
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[0].transform.position;
		mainCamera.transform.LookAt(urbanPoliceS.transform);}
		//LOKK-------

		yield return new WaitForSeconds(0.5f);
		// Handover: the case is hidden on the other character and shown on the player with
		// _IsBriefCaseInHand set, the same state LoadGame recreates for waypoint 5.
		urbanPoliceS.briefCase.SetActive(false);
		urbanPoliceS.anim.SetTrigger("IdleCase");
		pS.briefcase.SetActive(true);PlayerScript._IsBriefCaseInHand = true;
		yield return new WaitForSeconds(0.5f);
		pS.animControll.SetTrigger ("Idle");
		//---8 сообщение
		yield return new WaitForSeconds(3.5f);
		txtMess1.text=string.Empty;
		yield return new WaitForSeconds(0.25f);
		if(_currentLang==1){txtMess.text=talkS.talk2Rus[5].ToString();}
		else if(_currentLang==2){txtMess.text=talkS.talk2Esp[5].ToString();}
		else {txtMess.text=talkS.talk2Eng[5].ToString();}
		//-----------
		yield return new WaitForSeconds(2.5f);
//-----------------------------

/////////////
		pS.transform.LookAt(startPos);
		yield return new WaitForSeconds(0.4f);
		//Враказы сообщения
		pS.animControll.SetTrigger ("StrutWalk");pS.animControll.speed = 1.5f;
		yield return new WaitForSeconds(1.25f);
		txtMess.text=string.Empty;txtMess1.text=string.Empty;pS.animControll.speed = 1;
//-----------------------------------------
		canvasMessage.SetActive(false);
		yield return new WaitForSeconds(0.25f);
		cityLow.SetActive (true);
		player.transform.position = returnPoint.position;player.transform.rotation = returnPoint.rotation;
		pS.animControll.SetTrigger("Idle");
		house.SetActive (false);
		canvasGame.SetActive(true);
		yield return new WaitForSeconds(0.25f);

		pS.SwitchCanvasControlCar(false);
		_backTalk.Stop (); _backAction.Play ();
		pS.currentRunEnergy = 0;
		yield return new WaitForSeconds(0.25f);
		// Waypoint 5 is also the value LoadGame rolls a saved 6 back to.
		SetNextWayPoint (5);
		yield return new WaitForSeconds(0.85f);
		pS.animControll.SetTrigger("Idle");
		//-------------------Реклама

					if(Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
						{
							Appodeal.show(Appodeal.REWARDED_VIDEO);
						}
						else
						{
							Appodeal.show(Appodeal.INTERSTITIAL);
						}
		//-------------------Реклама
		yield return new WaitForSeconds(2.5f);
	}







	public IEnumerator Talking4(Vector3 startPos, Quaternion startRot, Transform returnPoint, GameObject house, GameObject cityLow, Transform[] cameraPoints){

		// Delivery scene. It finds the house's two gangsters and its in and out briefcases by
		// name, and puts the player's case down as BriefcaseHouse3_In. The player receives
		// BriefcaseHouse3_Out, four talk3 lines play, and the story advances to waypoint 6 without
		// an ad.
		_backAction.Stop();
		// GameObject.Find returns only active objects, so all four objects must be active on
		// entry. BriefcaseHouse3_In is found first and only then hidden until the handover.
		GameObject manBat = GameObject.Find("man_gangsterBatHouse3");
		GameObject manPistol = GameObject.Find("man_gangsterPistolHouse3");
		GameObject caseForIn = GameObject.Find("BriefcaseHouse3_In");caseForIn.SetActive (false);
		GameObject caseForOut = GameObject.Find("BriefcaseHouse3_Out");
		canvasMessage.SetActive(false);
		PlayerScript pS = player.GetComponent<PlayerScript>();
		pS.currentRunEnergy = 0;
		PlayerScript._WeaponState = 0; pS.SetWeaponState(false);
		canvasGame.SetActive(false);
		pS.StopAllAudio();
		yield return new WaitForSeconds(0.1f);

		//LOKK-------
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[0].transform.position;
		// The opening shot looks at the out case the player will receive later.
		mainCamera.transform.LookAt(caseForOut.transform);}
		//LOKK-------



		pS.animControll.SetTrigger ("Idle");pS.gameObject.transform.position = startPos; pS.gameObject.transform.rotation = startRot;
		yield return new WaitForSeconds(0.5f);
		_backTalk1.Play ();

////////////Основная функциональность: Беседа
		yield return new WaitForSeconds(2.5f);
		canvasMessage.SetActive(true);

//Игрок и его сообщения--------------------
		Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0];
		Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1];
		TalkigsScript talkS = GetComponent<TalkigsScript>();

		txtMess1.text=string.Empty;
		//---------------
		pS.animControll.SetTrigger ("StrutWalk");
		yield return new WaitForSeconds(0.25f);
		//---1 сообщение
		if(_currentLang==1){txtMess.text=talkS.talk3Rus[0].ToString();}
		else if(_currentLang==2){txtMess.text=talkS.talk3Esp[0].ToString();}
		else {txtMess.text=talkS.talk3Eng[0].ToString();}
		//---2 сообщение
		yield return new WaitForSeconds(1.45f);
		// This interior steps the player 1.8 units along positive Z instead of negative X.
		pS.transform.position+=new Vector3(0.0f,0f,1.8f);
		pS.animControll.SetTrigger ("ShakeHand");
		yield return new WaitForSeconds(1.5f);
		// The player's case disappears as the house's in case appears, in the same frame.
		// _IsBriefCaseInHand is not changed here.
		pS.briefcase.SetActive(false);
		caseForIn.SetActive(true);
		pS.animControll.SetTrigger ("Idle");
//-----------------------------------------
yield return new WaitForSeconds(0.5f);
		pS.animControll.SetTrigger ("TalkTwo");
		yield return new WaitForSeconds(0.25f);
		//---1 сообщение
		if(_currentLang==1){txtMess.text=talkS.talk3Rus[1].ToString();}
		else if(_currentLang==2){txtMess.text=talkS.talk3Esp[1].ToString();}
		else {txtMess.text=talkS.talk3Eng[1].ToString();}
		//---2 сообщение
		yield return new WaitForSeconds(3.5f);
		txtMess.text=string.Empty;
		yield return new WaitForSeconds(0.5f);
		// The pistol gangster gets its own ShakeHand trigger and runs its animator at 0.85 speed.
		manPistol.GetComponent<Animator>().SetTrigger("ShakeHand");
		manPistol.GetComponent<Animator>().speed = 0.85f;
		if(_currentLang==1){txtMess1.text=talkS.talk3Rus[2].ToString();}
		else if(_currentLang==2){txtMess1.text=talkS.talk3Esp[2].ToString();}
		else {txtMess1.text=talkS.talk3Eng[2].ToString();}
		//---3 сообщение
		yield return new WaitForSeconds(3.5f);
		txtMess.text=string.Empty;
		// The player turns to the bat gangster before taking the out case.
		pS.transform.LookAt(manBat.transform);
		pS.animControll.SetTrigger ("ShakeHand");
		yield return new WaitForSeconds(1.0f);
//-----------------------------------------
		yield return new WaitForSeconds(0.5f);
		caseForOut.SetActive(false);
		// Taking the out case shows the player's briefcase again and sets _IsBriefCaseInHand.
		pS.briefcase.SetActive(true); PlayerScript._IsBriefCaseInHand = true;
		pS.animControll.SetTrigger ("Idle");
		//---8 сообщение
		txtMess1.text=string.Empty;
		yield return new WaitForSeconds(0.25f);
		if(_currentLang==1){txtMess.text=talkS.talk3Rus[3].ToString();}
		else if(_currentLang==2){txtMess.text=talkS.talk3Esp[3].ToString();}
		else {txtMess.text=talkS.talk3Eng[3].ToString();}
		//-----------
		yield return new WaitForSeconds(2.5f);
//-----------------------------

/////////////
		pS.transform.LookAt(startPos);
		yield return new WaitForSeconds(0.4f);
		//Враказы сообщения
		pS.animControll.SetTrigger ("StrutWalk");pS.animControll.speed = 1.5f;
		yield return new WaitForSeconds(1.25f);pS.animControll.speed = 1;
		txtMess.text=string.Empty;txtMess1.text=string.Empty;
//-----------------------------------------
		canvasMessage.SetActive(false);
		yield return new WaitForSeconds(0.25f);
		cityLow.SetActive (true);
		player.transform.position = returnPoint.position;player.transform.rotation = returnPoint.rotation;
		pS.animControll.SetTrigger("Idle");
		house.SetActive (false);
		canvasGame.SetActive(true);
		yield return new WaitForSeconds(0.25f);

		pS.SwitchCanvasControlCar(false);
		_backTalk1.Stop (); _backAction.Play ();
		pS.currentRunEnergy = 0;
		yield return new WaitForSeconds(0.25f);
		// LoadGame rolls waypoint 6 back to 5, which shows the briefcase again, so this delivery
		// can be repeated after a reload.
		SetNextWayPoint (6);
		yield return new WaitForSeconds(0.85f);
		pS.animControll.SetTrigger("Idle");
		// The action music is started a second time here, and no ad follows.
		_backAction.Play ();
	}

//**Занимательная миссия**-------
	public IEnumerator Talking5(Vector3 startPos, Quaternion startRot, Transform returnPoint, GameObject house, GameObject cityLow, Transform[] cameraPoints){

		// Return-of-case scene. It enables missionBiteCollider, pays 15000 and gives the player's
		// case back to the UrbanPoliceScript character. Four talk4 lines play and the story
		// advances to waypoint 7.
		_backAction.Stop();
		canvasMessage.SetActive(false);
		// The bite mission collider is active from the start of the scene. LoadGame enables it
		// again for saves at 8.
		missionBiteCollider.SetActive (true);
		PlayerScript pS = player.GetComponent<PlayerScript>();
		pS.currentRunEnergy = 0;

		//Выдаем деньги который просил у игрока офицер в первой беседе(мини доп. задания)
		PlayerScript.currentMoney += 15000;

		     UrbanPoliceScript urbanPoliceS = house.GetComponentInChildren<UrbanPoliceScript>();
		     urbanPoliceS.anim.SetTrigger("IdleCase");
                     urbanPoliceS.SetInPoint1();

		canvasGame.SetActive(false);
		pS.StopAllAudio();
		PlayerScript._WeaponState = 0; pS.SetWeaponState(false);
		yield return new WaitForSeconds(0.1f);

		// The other character starts empty-handed and receives the case during the handshake
		// below.
		urbanPoliceS.briefCase.SetActive (false);
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[0].transform.position;
		mainCamera.transform.LookAt(urbanPoliceS.transform);}



		pS.animControll.SetTrigger ("Idle");pS.gameObject.transform.position = startPos; pS.gameObject.transform.rotation = startRot;
		yield return new WaitForSeconds(0.5f);
		_backTalk.Play ();

////////////Основная функциональность: Беседа
		yield return new WaitForSeconds(2.5f);
		canvasMessage.SetActive(true);

//Игрок и его сообщения--------------------
		Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0];
		Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1];
		TalkigsScript talkS = GetComponent<TalkigsScript>();

		txtMess1.text=string.Empty;
		//---------------
		pS.animControll.SetTrigger ("StrutWalk");
		yield return new WaitForSeconds(0.25f);
		//---1 сообщение
		if(_currentLang==1){txtMess.text=talkS.talk4Rus[0].ToString();}
		else if(_currentLang==2){txtMess.text=talkS.talk4Esp[0].ToString();}
		else {txtMess.text=talkS.talk4Eng[0].ToString();}
		//---2 сообщение
		yield return new WaitForSeconds(1.45f);
		pS.transform.position+=new Vector3(-1.8f,0.0f,0);
		pS.animControll.SetTrigger ("ShakeHand");
		yield return new WaitForSeconds(0.5f);
			urbanPoliceS.anim.SetTrigger("Shake");
		yield return new WaitForSeconds(1.5f);
		// The case appears on the other character while it is hidden on the player and
		// _IsBriefCaseInHand is cleared.
		urbanPoliceS.briefCase.SetActive(true);
		urbanPoliceS.anim.SetTrigger("IdleCase");
		pS.briefcase.SetActive(false);PlayerScript._IsBriefCaseInHand = false;
		yield return new WaitForSeconds(0.5f);
		pS.animControll.SetTrigger ("Idle");
//-----------------------------------------
		yield return new WaitForSeconds(1.5f);
		txtMess.text=string.Empty;
		yield return new WaitForSeconds(0.25f);
		//---3 сообщение
		if(_currentLang==1){txtMess1.text=talkS.talk4Rus[1].ToString();}
		else if(_currentLang==2){txtMess1.text=talkS.talk4Esp[1].ToString();}
		else {txtMess1.text=talkS.talk4Eng[1].ToString();}
		//---4 сообщение
		yield return new WaitForSeconds(5.5f);
		if(_currentLang==1){txtMess1.text=talkS.talk4Rus[2].ToString();}
		else if(_currentLang==2){txtMess1.text=talkS.talk4Esp[2].ToString();}
		else {txtMess1.text=talkS.talk4Eng[2].ToString();}
		yield return new WaitForSeconds(0.5f);
		// The two waits add up to 5 s of the third talk4 line.
		yield return new WaitForSeconds(4.5f);
		txtMess1.text=string.Empty;
		yield return new WaitForSeconds(0.5f);
		pS.animControll.SetTrigger ("ShakeHand");
		if(_currentLang==1){txtMess.text=talkS.talk4Rus[3].ToString();}
		else if(_currentLang==2){txtMess.text=talkS.talk4Esp[3].ToString();}
		else {txtMess.text=talkS.talk4Eng[3].ToString();}
		yield return new WaitForSeconds(1.5f);
		pS.animControll.SetTrigger ("Idle");yield return new WaitForSeconds(0.5f);
//-----------------------------
		pS.transform.LookAt(startPos);
		yield return new WaitForSeconds(0.4f);
		//Враказы сообщения
		pS.animControll.SetTrigger ("StrutWalk");pS.animControll.speed = 1.5f;
		yield return new WaitForSeconds(1.25f);pS.animControll.speed = 1;
		canvasMessage.SetActive(false);
		yield return new WaitForSeconds(0.25f);
		cityLow.SetActive (true);
		player.transform.position = returnPoint.position;player.transform.rotation = returnPoint.rotation;
		pS.animControll.SetTrigger("Idle");
		house.SetActive (false);txtMess.text=string.Empty;txtMess1.text=string.Empty;
		canvasGame.SetActive(true);
		yield return new WaitForSeconds(0.25f);

		pS.SwitchCanvasControlCar(false);
		_backTalk.Stop (); _backAction.Play ();
		pS.currentRunEnergy = 0;
		yield return new WaitForSeconds(0.25f);
		// Waypoint 7 matches the rollback target for a saved 8.
		SetNextWayPoint (7);
		pS.animControll.SetTrigger("Idle");
		yield return new WaitForSeconds(0.85f);
		_backAction.Play ();
		//-------------------Реклама
					if(Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
						{
							Appodeal.show(Appodeal.REWARDED_VIDEO);
						}
						else
						{
							Appodeal.show(Appodeal.INTERSTITIAL);
						}
		//-------------------Реклама
		yield return new WaitForSeconds(2.5f);
	}




//**Заказное преступление(Авто)**-------
	public IEnumerator Talking6(Vector3 startPos, Quaternion startRot, Transform returnPoint, GameObject house, GameObject cityLow, Transform[] cameraPoints){

		// Car job briefing. It enables missionCarCollider1, disables missionBiteCollider and pays
		// 5000. Four talk5 lines play and the story advances to waypoint 9.
		_backAction.Stop();
		canvasMessage.SetActive(false);missionCarCollider1.SetActive (true);missionBiteCollider.SetActive (false);
		PlayerScript pS = player.GetComponent<PlayerScript>();
		pS.currentRunEnergy = 0;

		//Выдаем деньги который просил у игрока офицер в первой беседе(мини доп. задания)
		PlayerScript.currentMoney += 5000;

		     UrbanPoliceScript urbanPoliceS = house.GetComponentInChildren<UrbanPoliceScript>();
		     // This scene uses the WalkArround trigger and SetInPoint0 instead of IdleCase and
		     // SetInPoint1, and the case, pistol and bat are all hidden on the character after the
		     // first wait.
		     urbanPoliceS.anim.SetTrigger("WalkArround");
                     urbanPoliceS.SetInPoint0();

		PlayerScript._WeaponState = 0; pS.SetWeaponState(false);
		canvasGame.SetActive(false);
		pS.StopAllAudio();
		yield return new WaitForSeconds(0.1f);

		urbanPoliceS.briefCase.SetActive (false);urbanPoliceS.pistol.SetActive (false);urbanPoliceS.baseballBat.SetActive (false);
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[0].transform.position;
		mainCamera.transform.LookAt(cameraPoints[2].transform);}

		pS.animControll.SetTrigger ("Idle");pS.gameObject.transform.position = startPos; pS.gameObject.transform.rotation = startRot;
		yield return new WaitForSeconds(0.5f);
		_backTalk.Play ();

////////////Основная функциональность: Беседа
		yield return new WaitForSeconds(2.5f);
		canvasMessage.SetActive(true);

//Игрок и его сообщения--------------------
		Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0];
		Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1];
		TalkigsScript talkS = GetComponent<TalkigsScript>();

		txtMess1.text=string.Empty;
		//---------------
		pS.animControll.SetTrigger ("StrutWalk");
		yield return new WaitForSeconds(0.25f);
		//---1 сообщение
		if(_currentLang==1){txtMess.text=talkS.talk5Rus[0].ToString();}
		else if(_currentLang==2){txtMess.text=talkS.talk5Esp[0].ToString();}
		else {txtMess.text=talkS.talk5Eng[0].ToString();}
		//---2 сообщение
		yield return new WaitForSeconds(1.45f);
		pS.transform.position+=new Vector3(-1.8f,0.0f,0);
		pS.animControll.SetTrigger ("TalkTwo");
		yield return new WaitForSeconds(1.5f);
		// The player's case is hidden and _IsBriefCaseInHand cleared while the first talk5 line is
		// up.
		pS.briefcase.SetActive(false);PlayerScript._IsBriefCaseInHand = false;
		yield return new WaitForSeconds(0.5f);
		yield return new WaitForSeconds(1.5f);
//-----------------------------------------
		txtMess.text=string.Empty;
		yield return new WaitForSeconds(0.25f);
		//---3 сообщение
		if(_currentLang==1){txtMess1.text=talkS.talk5Rus[1].ToString();}
		else if(_currentLang==2){txtMess1.text=talkS.talk5Esp[1].ToString();}
		else {txtMess1.text=talkS.talk5Eng[1].ToString();}
		//---4 сообщение
		yield return new WaitForSeconds(5.5f);
		if(_currentLang==1){txtMess1.text=talkS.talk5Rus[2].ToString();}
		else if(_currentLang==2){txtMess1.text=talkS.talk5Esp[2].ToString();}
		else {txtMess1.text=talkS.talk5Eng[2].ToString();}
		yield return new WaitForSeconds(0.5f);
		yield return new WaitForSeconds(4.5f);
		txtMess1.text=string.Empty;
		yield return new WaitForSeconds(0.5f);
		pS.animControll.SetTrigger ("ShakeHand");
		if(_currentLang==1){txtMess.text=talkS.talk5Rus[3].ToString();}
		else if(_currentLang==2){txtMess.text=talkS.talk5Esp[3].ToString();}
		else {txtMess.text=talkS.talk5Eng[3].ToString();}
		yield return new WaitForSeconds(1.5f);
		pS.animControll.SetTrigger ("Idle");yield return new WaitForSeconds(0.5f);
//-----------------------------
		pS.transform.LookAt(startPos);
		yield return new WaitForSeconds(0.4f);
		//Враказы сообщения
		pS.animControll.SetTrigger ("StrutWalk");pS.animControll.speed = 1.5f;
		yield return new WaitForSeconds(1.25f);pS.animControll.speed = 1;
		canvasMessage.SetActive(false);
		yield return new WaitForSeconds(0.25f);
		cityLow.SetActive (true);
		player.transform.position = returnPoint.position;player.transform.rotation = returnPoint.rotation;
		pS.animControll.SetTrigger("Idle");
		house.SetActive (false);txtMess.text=string.Empty;txtMess1.text=string.Empty;
		canvasGame.SetActive(true);
		yield return new WaitForSeconds(0.25f);

		pS.SwitchCanvasControlCar(false);
		_backTalk.Stop (); _backAction.Play ();
		pS.currentRunEnergy = 0;
		yield return new WaitForSeconds(0.25f);
		// Waypoint 9 is also where LoadGame resumes a save at 10, with missionCarCollider1 enabled
		// again.
		SetNextWayPoint (9);
		pS.animControll.SetTrigger("Idle");
		yield return new WaitForSeconds(0.85f);
		_backAction.Play ();
		//-------------------Реклама
					if(Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
						{
							Appodeal.show(Appodeal.REWARDED_VIDEO);
						}
						else
						{
							Appodeal.show(Appodeal.INTERSTITIAL);
						}
		//-------------------Реклама
		yield return new WaitForSeconds(2.5f);
	}

//**Заказное преступление (Пистолет)**-------
	public IEnumerator Talking7(Vector3 startPos, Quaternion startRot, Transform returnPoint, GameObject house, GameObject cityLow, Transform[] cameraPoints){

		// First car job result and pistol job briefing. It turns off the car job objects, enables
		// missionPistolCollider, heals 10 and pays 10000 unless the mission car's health reached
		// 0. The bat goes to the player and the story advances to waypoint 11.
		_backAction.Stop();
		canvasMessage.SetActive(false);
		PlayerScript pS = player.GetComponent<PlayerScript>();
		pS.currentRunEnergy = 0;

		// The car job collider and its car are switched off before any wait, and the pistol job
		// collider comes on.
		missionCarCollider1.SetActive (false);carMission1.SetActive (false);	
		missionPistolCollider.SetActive (true);

		GameObject carMission = GameObject.Find("CarDrive1Mission8");

		     UrbanPoliceScript urbanPoliceS = house.GetComponentInChildren<UrbanPoliceScript>();
		     urbanPoliceS.anim.SetTrigger("IdleCase");
                     urbanPoliceS.SetInPoint1();

		canvasGame.SetActive(false);
		pS.StopAllAudio();
		PlayerScript._WeaponState = 0; pS.SetWeaponState(false);
		yield return new WaitForSeconds(0.1f);

		// The bat is the only prop shown on the other character, so it can be handed over later in
		// the scene.
		urbanPoliceS.briefCase.SetActive (false);urbanPoliceS.pistol.SetActive (false);urbanPoliceS.baseballBat.SetActive (true);
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[0].transform.position;
		mainCamera.transform.LookAt(urbanPoliceS.transform);}

		pS.animControll.SetTrigger ("Idle");pS.gameObject.transform.position = startPos; pS.gameObject.transform.rotation = startRot;
		yield return new WaitForSeconds(0.5f);
		_backTalk.Play ();

////////////Основная функциональность: Беседа
		yield return new WaitForSeconds(2.5f);
		canvasMessage.SetActive(true);

//Игрок и его сообщения--------------------
		PlayerScript.currentHealth += 10;
		// Health rises by 10 with no upper limit applied here; for example, 100 becomes 110. The
		// slider is then redrawn.
		pS.UpdateHealthSlider();

		Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0];
		Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1];
		TalkigsScript talkS = GetComponent<TalkigsScript>();

		txtMess1.text=string.Empty;

		pS.animControll.SetTrigger ("StrutWalk");
		yield return new WaitForSeconds(0.25f);
		//---1 сообщение
		int failureLinesOffset = 0;
		// The payment is added first and taken back when CarPlayerScript.MissionCarHealth is 0 or
		// below, so a failed job nets 0. Failure also shifts only the opening line to index 5, so
		// the talk6 arrays need six entries; the later lines are the same for both outcomes.
		PlayerScript.currentMoney += 10000;
		if(CarPlayerScript.MissionCarHealth<=0){failureLinesOffset = 5; PlayerScript.currentMoney -= 10000;}

		if(_currentLang==1){txtMess.text=talkS.talk6Rus[0+failureLinesOffset].ToString();}
		else if(_currentLang==2){txtMess.text=talkS.talk6Esp[0+failureLinesOffset].ToString();}
		else {txtMess.text=talkS.talk6Eng[0+failureLinesOffset].ToString();}
		//---2 сообщение
		yield return new WaitForSeconds(1.45f);
		pS.transform.position+=new Vector3(-1.8f,0.0f,0);
		pS.animControll.SetTrigger ("TalkOne");
		yield return new WaitForSeconds(3.0f);
		txtMess.text=string.Empty;
//-----------------------------------------
//---3 сообщение
		yield return new WaitForSeconds(1.25f);
		if(_currentLang==1){txtMess1.text=talkS.talk6Rus[1].ToString();}
		else if(_currentLang==2){txtMess1.text=talkS.talk6Esp[1].ToString();}
		else {txtMess1.text=talkS.talk6Eng[1].ToString();}
		//---4 сообщение
		yield return new WaitForSeconds(5.5f);
		yield return new WaitForSeconds(0.5f);
		if(_currentLang==1){txtMess1.text=talkS.talk6Rus[2].ToString();}
		else if(_currentLang==2){txtMess1.text=talkS.talk6Esp[2].ToString();}
		else {txtMess1.text=talkS.talk6Eng[2].ToString();}
		yield return new WaitForSeconds(5.0f);
		urbanPoliceS.anim.SetTrigger("Shake");
		//LOKK-------
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[1].transform.position;
		mainCamera.transform.LookAt(urbanPoliceS.transform);}
		//LOKK-------
		if(_currentLang==1){txtMess1.text=talkS.talk6Rus[3].ToString();}
		else if(_currentLang==2){txtMess1.text=talkS.talk6Esp[3].ToString();}
		else {txtMess1.text=talkS.talk6Eng[3].ToString();}
		//---7 сообщение
		yield return new WaitForSeconds(1.5f);
		pS.animControll.SetTrigger ("ShakeHand");
		yield return new WaitForSeconds(1.0f);
		//LOKK-------
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[0].transform.position;
		mainCamera.transform.LookAt(urbanPoliceS.transform);}
		//LOKK-------

		yield return new WaitForSeconds(0.5f);
		// Bat handover: the bat is hidden on the other character and shown on the player,
		// _IsGotBat is set, and weapon state 1 is applied with the briefcase flag cleared.
		urbanPoliceS.baseballBat.SetActive(false);
		urbanPoliceS.anim.SetTrigger("IdleCase");
		pS.bat.SetActive(true);PlayerScript._IsGotBat = true;
		PlayerScript._WeaponState = 1; pS.SetWeaponState(false);
		PlayerScript._IsBriefCaseInHand = false;
		yield return new WaitForSeconds(0.5f);
		pS.animControll.SetTrigger ("Idle");
		//---8 сообщение
		yield return new WaitForSeconds(2.0f);
		txtMess1.text=string.Empty;
		yield return new WaitForSeconds(0.25f);
		if(_currentLang==1){txtMess.text=talkS.talk6Rus[4].ToString();}
		else if(_currentLang==2){txtMess.text=talkS.talk6Esp[4].ToString();}
		else {txtMess.text=talkS.talk6Eng[4].ToString();}
		//-----------
		yield return new WaitForSeconds(2.5f);
//-----------------------------

/////////////
		pS.transform.LookAt(startPos);
		yield return new WaitForSeconds(0.4f);
		//Враказы сообщения
		pS.animControll.SetTrigger ("StrutWalk");pS.animControll.speed = 1.5f;
		yield return new WaitForSeconds(1.25f);
		txtMess.text=string.Empty;txtMess1.text=string.Empty;pS.animControll.speed = 1;
		canvasMessage.SetActive(false);
		yield return new WaitForSeconds(0.25f);
		cityLow.SetActive (true);
		player.transform.position = returnPoint.position;player.transform.rotation = returnPoint.rotation;
		pS.animControll.SetTrigger("Idle");
		house.SetActive (false);
		canvasGame.SetActive(true);
		yield return new WaitForSeconds(0.25f);

		pS.SwitchCanvasControlCar(false);
		_backTalk.Stop (); _backAction.Play ();
		pS.currentRunEnergy = 0;
		yield return new WaitForSeconds(0.25f);
		// Waypoint 11. LoadGame resumes a save at 12 here with missionPistolCollider enabled.
		SetNextWayPoint (11);
		pS.animControll.SetTrigger("Idle");
		yield return new WaitForSeconds(0.85f);
		//-------------------Реклама
					if(Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
						{
							Appodeal.show(Appodeal.REWARDED_VIDEO);
						}
						else
						{
							Appodeal.show(Appodeal.INTERSTITIAL);
						}
		//-------------------Реклама
		yield return new WaitForSeconds(2.5f);
	}





//**Заказное уничтожение в магазине (Штурм)**-------
	public IEnumerator Talking8(Vector3 startPos, Quaternion startRot, Transform returnPoint, GameObject house, GameObject cityLow, Transform[] cameraPoints){

		// Pistol handover scene. It swaps missionPistolCollider for missionPistolMarketCollider,
		// pays 10000 and heals 10. The player gets the pistol with weapon state 2, five talk7
		// lines play, and the story advances to waypoint 13.
		_backAction.Stop();
		canvasMessage.SetActive(false);
		missionPistolCollider.SetActive (false);missionPistolMarketCollider.SetActive (true);
		PlayerScript pS = player.GetComponent<PlayerScript>();
		pS.currentRunEnergy = 0;

		//Выдаем деньги который просил у игрока офицер в первой беседе(мини доп. задания)
		PlayerScript.currentMoney += 10000;
		     UrbanPoliceScript urbanPoliceS = house.GetComponentInChildren<UrbanPoliceScript>();
		     urbanPoliceS.anim.SetTrigger("IdleCase");
                     urbanPoliceS.SetInPoint1();

		canvasGame.SetActive(false);
		pS.StopAllAudio();
		PlayerScript._WeaponState = 0; pS.SetWeaponState(false);
		yield return new WaitForSeconds(0.1f);

		// Only the pistol is shown on the other character before the handover.
		urbanPoliceS.briefCase.SetActive (false);urbanPoliceS.baseballBat.SetActive (false);urbanPoliceS.pistol.SetActive (true);
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[0].transform.position;
		mainCamera.transform.LookAt(urbanPoliceS.transform);}

		pS.animControll.SetTrigger ("Idle");pS.gameObject.transform.position = startPos; pS.gameObject.transform.rotation = startRot;
		yield return new WaitForSeconds(0.5f);
		_backTalk.Play ();

////////////Основная функциональность: Беседа
		yield return new WaitForSeconds(2.5f);
		canvasMessage.SetActive(true);

//Игрок и его сообщения--------------------
		PlayerScript.currentHealth += 10;
		// Same uncapped +10 health as Talking7, redrawn at once.
		pS.UpdateHealthSlider();

		Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0];
		Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1];
		TalkigsScript talkS = GetComponent<TalkigsScript>();

		txtMess1.text=string.Empty;
//---------------

		pS.animControll.SetTrigger ("StrutWalk");
		yield return new WaitForSeconds(0.25f);
		//---1 сообщение
		if(_currentLang==1){txtMess.text=talkS.talk7Rus[0].ToString();}
		else if(_currentLang==2){txtMess.text=talkS.talk7Esp[0].ToString();}
		else {txtMess.text=talkS.talk7Eng[0].ToString();}
		//---2 сообщение
		yield return new WaitForSeconds(1.45f);
		pS.transform.position+=new Vector3(-1.8f,0.0f,0);
		pS.animControll.SetTrigger ("TalkOne");
		yield return new WaitForSeconds(3.0f);
		txtMess.text=string.Empty;
//-----------------------------------------
//---3 сообщение
		yield return new WaitForSeconds(1.25f);
		if(_currentLang==1){txtMess1.text=talkS.talk7Rus[1].ToString();}
		else if(_currentLang==2){txtMess1.text=talkS.talk7Esp[1].ToString();}
		else {txtMess1.text=talkS.talk7Eng[1].ToString();}
		//---4 сообщение
		yield return new WaitForSeconds(2.5f);
		pS.animControll.SetTrigger ("TalkTwo");
		yield return new WaitForSeconds(3.0f);
		yield return new WaitForSeconds(0.5f);
		if(_currentLang==1){txtMess1.text=talkS.talk7Rus[2].ToString();}
		else if(_currentLang==2){txtMess1.text=talkS.talk7Esp[2].ToString();}
		else {txtMess1.text=talkS.talk7Eng[2].ToString();}
		yield return new WaitForSeconds(5.0f);
		urbanPoliceS.anim.SetTrigger("Shake");
		//LOKK-------
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[1].transform.position;
		mainCamera.transform.LookAt(urbanPoliceS.transform);}
		//LOKK-------
		if(_currentLang==1){txtMess1.text=talkS.talk7Rus[3].ToString();}
		else if(_currentLang==2){txtMess1.text=talkS.talk7Esp[3].ToString();}
		else {txtMess1.text=talkS.talk7Eng[3].ToString();}
		//---7 сообщение
		yield return new WaitForSeconds(1.5f);
		pS.animControll.SetTrigger ("ShakeHand");
		yield return new WaitForSeconds(1.0f);
		//LOKK-------
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[0].transform.position;
		mainCamera.transform.LookAt(urbanPoliceS.transform);}
		//LOKK-------

		yield return new WaitForSeconds(1.0f);
		urbanPoliceS.anim.SetTrigger("IdleCase");
		urbanPoliceS.pistol.SetActive(false);
		// From here _IsGotPistol is true; SaveGame stores it and LoadGame restores it.
		pS.pistol.SetActive(true);PlayerScript._IsGotPistol = true;
		PlayerScript._WeaponState = 2; pS.SetWeaponState(false);
		PlayerScript._IsBriefCaseInHand = false;
		yield return new WaitForSeconds(0.25f);
		pS.animControll.SetTrigger ("Idle");
		//---8 сообщение
		yield return new WaitForSeconds(2.0f);
		txtMess1.text=string.Empty;
		yield return new WaitForSeconds(0.25f);
		if(_currentLang==1){txtMess.text=talkS.talk7Rus[4].ToString();}
		else if(_currentLang==2){txtMess.text=talkS.talk7Esp[4].ToString();}
		else {txtMess.text=talkS.talk7Eng[4].ToString();}
		//-----------
		yield return new WaitForSeconds(2.5f);
//-----------------------------

/////////////
		pS.transform.LookAt(startPos);
		yield return new WaitForSeconds(0.4f);
		//Враказы сообщения
		pS.animControll.SetTrigger ("StrutWalk");pS.animControll.speed = 1.5f;
		yield return new WaitForSeconds(1.25f);
		txtMess.text=string.Empty;txtMess1.text=string.Empty;pS.animControll.speed = 1;
		canvasMessage.SetActive(false);
		yield return new WaitForSeconds(0.25f);
		cityLow.SetActive (true);
		player.transform.position = returnPoint.position;player.transform.rotation = returnPoint.rotation;
		pS.animControll.SetTrigger("Idle");
		house.SetActive (false);
		canvasGame.SetActive(true);
		yield return new WaitForSeconds(0.25f);

		pS.SwitchCanvasControlCar(false);
		_backTalk.Stop (); _backAction.Play ();
		pS.currentRunEnergy = 0;
		yield return new WaitForSeconds(0.25f);
		// Waypoint 13 matches LoadGame's rollback for 14, which enables
		// missionPistolMarketCollider again.
		SetNextWayPoint (13);
		pS.animControll.SetTrigger("Idle");
		yield return new WaitForSeconds(0.15f);
		//-------------------Реклама
					if(Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
						{
							Appodeal.show(Appodeal.REWARDED_VIDEO);
						}
						else
						{
							Appodeal.show(Appodeal.INTERSTITIAL);
						}
		//-------------------Реклама

		yield return new WaitForSeconds(2.5f);
	}

//**Заказное уничтожение в магазине(Image0234.PNG) (Behind)**-------
	public IEnumerator Talking9(Vector3 startPos, Quaternion startRot, Transform returnPoint, GameObject house, GameObject cityLow, Transform[] cameraPoints){

		// Post-market debrief. It hides missionPistolMarketCollider, plays five talk8 lines with
		// no props or money, and advances to waypoint 15.
		_backAction.Stop();
		canvasGame.SetActive(false);missionPistolMarketCollider.SetActive (false);
		PlayerScript pS = player.GetComponent<PlayerScript>();
		pS.currentRunEnergy = 0;

		pS.StopAllAudio();
		PlayerScript._WeaponState = 0; pS.SetWeaponState(false);
		yield return new WaitForSeconds(0.1f);

		pS.animControll.SetTrigger ("Idle");pS.gameObject.transform.position = startPos; pS.gameObject.transform.rotation = startRot;
		// Here the player is placed before the camera, in the same frame, unlike the order in most
		// talks.
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[0].transform.position;
		mainCamera.transform.LookAt(cameraPoints[2].transform);}
		yield return new WaitForSeconds(0.5f);
		_backTalk.Play ();

////////////Основная функциональность: Беседа
		yield return new WaitForSeconds(3.5f);
		canvasMessage.SetActive(true);

//Игрок и его сообщения--------------------
		Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0];
		Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1];
		TalkigsScript talkS = GetComponent<TalkigsScript>();

		txtMess1.text=string.Empty;
		//---------------
		yield return new WaitForSeconds(0.25f);
		//---1 сообщение
		if(_currentLang==1){txtMess.text=talkS.talk8Rus[0].ToString();}
		else if(_currentLang==2){txtMess.text=talkS.talk8Esp[0].ToString();}
		else {txtMess.text=talkS.talk8Eng[0].ToString();}
		//---2 сообщение
		yield return new WaitForSeconds(2.2f);
		pS.animControll.SetTrigger ("StrutWalk");
		yield return new WaitForSeconds(1.45f);
		pS.transform.position+=new Vector3(-1.8f,0.0f,0);
		pS.animControll.SetTrigger ("Idle");
		yield return new WaitForSeconds(1.35f);
//-----------------------------------------
		txtMess.text=string.Empty;
		yield return new WaitForSeconds(0.25f);
		//---3 сообщение
		if(_currentLang==1){txtMess1.text=talkS.talk8Rus[1].ToString();}
		else if(_currentLang==2){txtMess1.text=talkS.talk8Esp[1].ToString();}
		else {txtMess1.text=talkS.talk8Eng[1].ToString();}
		//---4 сообщение
		yield return new WaitForSeconds(5.0f);
		pS.animControll.SetTrigger ("TalkOne");
		txtMess1.text=string.Empty;
		yield return new WaitForSeconds(0.25f);
		if(_currentLang==1){txtMess.text=talkS.talk8Rus[2].ToString();}
		else if(_currentLang==2){txtMess.text=talkS.talk8Esp[2].ToString();}
		else {txtMess.text=talkS.talk8Eng[2].ToString();}
		//---5 сообщение
		yield return new WaitForSeconds(2.45f);
		pS.animControll.SetTrigger ("TalkOne");
		yield return new WaitForSeconds(2.55f);
		txtMess.text=string.Empty;

//---следующие сообщения-------------------
		yield return new WaitForSeconds(0.25f);
		if(_currentLang==1){txtMess1.text=talkS.talk8Rus[3].ToString();}
		else if(_currentLang==2){txtMess1.text=talkS.talk8Esp[3].ToString();}
		else {txtMess1.text=talkS.talk8Eng[3].ToString();}
		//---6 сообщение
		pS.animControll.SetTrigger ("TalkTwo");
		yield return new WaitForSeconds(4.5f);
		txtMess1.text=string.Empty;
		//---8 сообщение
		yield return new WaitForSeconds(0.25f);
		if(_currentLang==1){txtMess.text=talkS.talk8Rus[4].ToString();}
		else if(_currentLang==2){txtMess.text=talkS.talk8Esp[4].ToString();}
		else {txtMess.text=talkS.talk8Eng[4].ToString();}
		//-----------
		yield return new WaitForSeconds(2.5f);
		pS.animControll.SetTrigger ("Idle");
		yield return new WaitForSeconds(2.0f);
//-----------------------------

/////////////
		pS.transform.LookAt(startPos);
		yield return new WaitForSeconds(0.4f);
		//Враказы сообщения
		pS.animControll.SetTrigger ("StrutWalk");pS.animControll.speed = 1.5f;
		yield return new WaitForSeconds(1.25f);
		txtMess.text=string.Empty;txtMess1.text=string.Empty;pS.animControll.speed = 1;
//-----------------------------------------
		canvasMessage.SetActive(false);
		yield return new WaitForSeconds(0.25f);
		cityLow.SetActive (true);
		player.transform.position = returnPoint.position;player.transform.rotation = returnPoint.rotation;
		pS.animControll.SetTrigger("Idle");
		house.SetActive (false);
		canvasGame.SetActive(true);
		yield return new WaitForSeconds(0.25f);

		pS.SwitchCanvasControlCar(false);
		_backTalk.Stop (); _backAction.Play ();
		pS.currentRunEnergy = 0;
		yield return new WaitForSeconds(0.25f);
		// Waypoint 15 is where LoadGame resumes any save from 16 to 18.
		SetNextWayPoint (15);
		yield return new WaitForSeconds(0.85f);
		pS.animControll.SetTrigger("Idle");
		yield return new WaitForSeconds(0.15f);
		//-------------------Реклама
					if(Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
						{
							Appodeal.show(Appodeal.REWARDED_VIDEO);
						}
						else
						{
							Appodeal.show(Appodeal.INTERSTITIAL);
						}
		//-------------------Реклама
		yield return new WaitForSeconds(2.5f);
	}

//**Подготовлен план (Сообщение второй супермаркет)**-------
	public IEnumerator Talking10(Vector3 startPos, Quaternion startRot, Transform returnPoint, GameObject house, GameObject cityLow, Transform[] cameraPoints){

		// Short office scene like Talking2. Office1String is shown, the camera cuts to point 1 and
		// back, and gameplay resumes in place at waypoint 16 without returning the player or
		// disabling house.
		_backAction.Stop();
		canvasMessage.SetActive(false);
		PlayerScript pS = player.GetComponent<PlayerScript>();
		pS.currentRunEnergy = 0;

		canvasGame.SetActive(false);
		yield return new WaitForSeconds(0.1f);

		pS.animControll.SetTrigger ("Idle");pS.gameObject.transform.position = startPos; pS.gameObject.transform.rotation = startRot;
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[0].transform.position;
		mainCamera.transform.LookAt(house.GetComponentInChildren<DollarPackScript>().transform);}
		yield return new WaitForSeconds(0.5f);
		_backTalk1.Play ();
////////////Основная функциональность: Беседа
		yield return new WaitForSeconds(2.5f);
//Игрок и его сообщения--------------------
		Text txtMess = canvasMessage.GetComponentsInChildren<Text>(true)[0];
		// includeInactive is again needed, because canvasMessage is still off at this point.
		Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>(true)[1];
		txtMess1.text=string.Empty;txtMess.text=string.Empty;
		canvasMessage.SetActive(true);
		pS.StopAllAudio();
		//---------------
		yield return new WaitForSeconds(0.25f);
		//---1 сообщение
		txtMess.text=TalkigsScript.Office1String[_currentLang].ToString();
		

		yield return new WaitForSeconds(1.5f);
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[1].transform.position;
		mainCamera.transform.LookAt(house.GetComponentInChildren<DollarPackScript>().transform);}

		yield return new WaitForSeconds(1.0f);
		txtMess.text=string.Empty;txtMess1.text=string.Empty;
		yield return new WaitForSeconds(1.0f);
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[0].transform.position;
		mainCamera.transform.LookAt(house.GetComponentInChildren<DollarPackScript>().transform);}

		canvasMessage.SetActive(false);
		yield return new WaitForSeconds(0.25f);
		canvasGame.SetActive(true);
		pS.SwitchCanvasControlCar(false);
		// LoadGame maps saves from 16 to 18 back to 15, so this scene plays again after a reload.
		SetNextWayPoint (16);
		yield return new WaitForSeconds(0.85f);
	}

//**Нападение в магазине (Штурм)**-------
	public IEnumerator Talking11(Vector3 startPos, Quaternion startRot, Transform returnPoint, GameObject house, GameObject cityLow, Transform[] cameraPoints){

		// Second briefcase purchase. 55000 is taken on entry, and only the case is shown on the
		// UrbanPoliceScript character. Three talk9 lines play, the case goes to the player, and
		// the story advances to waypoint 19.
		_backAction.Stop();
		canvasMessage.SetActive(false);
		PlayerScript pS = player.GetComponent<PlayerScript>();
		pS.currentRunEnergy = 0;

		//MISSION // Забираем деньги у игрока
		PlayerScript.currentMoney -= 55000;
		UrbanPoliceScript urbanPoliceS = house.GetComponentInChildren<UrbanPoliceScript>();
		urbanPoliceS.anim.SetTrigger("IdleCase");
		urbanPoliceS.SetInPoint1();
		//MISSION

		PlayerScript._WeaponState = 0; pS.SetWeaponState(false);
		canvasGame.SetActive(false);
		pS.StopAllAudio();
		yield return new WaitForSeconds(0.1f);

		//LOKK-------
		urbanPoliceS.pistol.SetActive (false);urbanPoliceS.baseballBat.SetActive (false);
		urbanPoliceS.briefCase.SetActive(true);
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[0].transform.position;
		mainCamera.transform.LookAt(urbanPoliceS.transform);}
		//LOKK-------



		pS.animControll.SetTrigger ("Idle");pS.gameObject.transform.position = startPos; pS.gameObject.transform.rotation = startRot;
		yield return new WaitForSeconds(0.5f);
		_backTalk.Play ();

////////////Основная функциональность: Беседа
		yield return new WaitForSeconds(2.5f);
		canvasMessage.SetActive(true);

//Игрок и его сообщения--------------------
		Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0];
		Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1];
		TalkigsScript talkS = GetComponent<TalkigsScript>();

		txtMess1.text=string.Empty;
		//---------------
		pS.animControll.SetTrigger ("StrutWalk");
		yield return new WaitForSeconds(0.25f);
		//---1 сообщение
		if(_currentLang==1){txtMess.text=talkS.talk9Rus[0].ToString();}
		else if(_currentLang==2){txtMess.text=talkS.talk9Esp[0].ToString();}
		else {txtMess.text=talkS.talk9Eng[0].ToString();}
		//---2 сообщение
		yield return new WaitForSeconds(1.45f);
		pS.transform.position+=new Vector3(-1.8f,0.0f,0);
		pS.animControll.SetTrigger ("ShakeHand");
		yield return new WaitForSeconds(1.5f);
		pS.animControll.SetTrigger ("Idle");
		yield return new WaitForSeconds(1.5f);
//-----------------------------------------
		txtMess.text=string.Empty;
		yield return new WaitForSeconds(1.5f);
		//---4 сообщение
		if(_currentLang==1){txtMess1.text=talkS.talk9Rus[1].ToString();}
		else if(_currentLang==2){txtMess1.text=talkS.talk9Esp[1].ToString();}
		else {txtMess1.text=talkS.talk9Eng[1].ToString();}
		//---5 сообщение
		yield return new WaitForSeconds(3.0f);
		urbanPoliceS.anim.SetTrigger("Shake");
		//LOKK-------
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[1].transform.position;
		mainCamera.transform.LookAt(urbanPoliceS.transform);}
		//LOKK-------
		yield return new WaitForSeconds(2.0f);
		pS.animControll.SetTrigger ("ShakeHand");
		//LOKK-------
		yield return new WaitForSeconds(1.0f);
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[0].transform.position;
		mainCamera.transform.LookAt(urbanPoliceS.transform);}
		//LOKK-------

		yield return new WaitForSeconds(0.5f);
		urbanPoliceS.briefCase.SetActive(false);
		urbanPoliceS.anim.SetTrigger("IdleCase");
		// The case in hand at waypoint 19 is the state LoadGame recreates for saves at 19 and 20.
		pS.briefcase.SetActive(true);PlayerScript._IsBriefCaseInHand = true;
		yield return new WaitForSeconds(0.5f);
		pS.animControll.SetTrigger ("Idle");
		//---8 сообщение
		yield return new WaitForSeconds(3.5f);
		txtMess1.text=string.Empty;
		yield return new WaitForSeconds(0.25f);
		if(_currentLang==1){txtMess.text=talkS.talk9Rus[2].ToString();}
		else if(_currentLang==2){txtMess.text=talkS.talk9Esp[2].ToString();}
		else {txtMess.text=talkS.talk9Eng[2].ToString();}
		//-----------
		yield return new WaitForSeconds(2.5f);
//-----------------------------

/////////////
		pS.transform.LookAt(startPos);
		yield return new WaitForSeconds(0.4f);
		//Враказы сообщения
		pS.animControll.SetTrigger ("StrutWalk");pS.animControll.speed = 1.5f;
		yield return new WaitForSeconds(1.25f);
		txtMess.text=string.Empty;txtMess1.text=string.Empty;pS.animControll.speed = 1;
//-----------------------------------------
		canvasMessage.SetActive(false);
		yield return new WaitForSeconds(0.25f);
		cityLow.SetActive (true);
		player.transform.position = returnPoint.position;player.transform.rotation = returnPoint.rotation;
		pS.animControll.SetTrigger("Idle");
		house.SetActive (false);
		canvasGame.SetActive(true);
		yield return new WaitForSeconds(0.25f);

		pS.SwitchCanvasControlCar(false);
		_backTalk.Stop (); _backAction.Play ();
		pS.currentRunEnergy = 0;
		yield return new WaitForSeconds(0.25f);
		// Waypoint 19 is the rollback target for a saved 20.
		SetNextWayPoint (19);
		yield return new WaitForSeconds(0.85f);
		pS.animControll.SetTrigger("Idle");
		//-------------------Реклама

					if(Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
						{
							Appodeal.show(Appodeal.REWARDED_VIDEO);
						}
						else
						{
							Appodeal.show(Appodeal.INTERSTITIAL);
						}
		//-------------------Реклама
		yield return new WaitForSeconds(2.5f);
	}






	public IEnumerator Talking12(Vector3 startPos, Quaternion startRot, Transform returnPoint, GameObject house, GameObject cityLow, Transform[] cameraPoints){

		// Second delivery. It reuses BriefcaseHouse3_In, hiding it at once and showing it again
		// when the player's case is put down. Two talk10 lines play and the story advances to
		// waypoint 20.
		_backAction.Stop();
		// GameObject.Find needs BriefcaseHouse3_In active at this moment; Talking4 leaves it shown
		// after its own handover.
		GameObject caseForIn = GameObject.Find("BriefcaseHouse3_In");caseForIn.SetActive (false);
		canvasMessage.SetActive(false);
		PlayerScript pS = player.GetComponent<PlayerScript>();
		pS.currentRunEnergy = 0;
		PlayerScript._WeaponState = 0; pS.SetWeaponState(false);
		canvasGame.SetActive(false);
		pS.StopAllAudio();
		yield return new WaitForSeconds(0.1f);

		//LOKK-------
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[0].transform.position;
		// This talk needs only camera points 0 and 1, and point 1 is the look target.
		mainCamera.transform.LookAt(cameraPoints[1].transform.position);}
		//LOKK-------



		pS.animControll.SetTrigger ("Idle");pS.gameObject.transform.position = startPos; pS.gameObject.transform.rotation = startRot;
		yield return new WaitForSeconds(0.5f);
		_backTalk1.Play ();

////////////Основная функциональность: Беседа
		yield return new WaitForSeconds(2.5f);
		canvasMessage.SetActive(true);

//Игрок и его сообщения--------------------
		Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0];
		Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1];
		TalkigsScript talkS = GetComponent<TalkigsScript>();

		txtMess1.text=string.Empty;
		//---------------
		pS.animControll.SetTrigger ("StrutWalk");
		yield return new WaitForSeconds(0.25f);
		//---1 сообщение
		if(_currentLang==1){txtMess.text=talkS.talk10Rus[0].ToString();}
		else if(_currentLang==2){txtMess.text=talkS.talk10Esp[0].ToString();}
		else {txtMess.text=talkS.talk10Eng[0].ToString();}
		//---2 сообщение
		yield return new WaitForSeconds(1.45f);
		pS.transform.position+=new Vector3(0.0f,0f,1.8f);
		pS.animControll.SetTrigger ("ShakeHand");
		yield return new WaitForSeconds(1.5f);
		// As in Talking4, the case moves from the player's hand to the house in one frame.
		pS.briefcase.SetActive(false);
		caseForIn.SetActive(true);
		pS.animControll.SetTrigger ("Idle");
//-----------------------------------------
		yield return new WaitForSeconds(0.5f);
		pS.animControll.SetTrigger ("TalkTwo");
		yield return new WaitForSeconds(0.25f);
		yield return new WaitForSeconds(0.25f);
		//---1 сообщение
		if(_currentLang==1){txtMess.text=talkS.talk10Rus[1].ToString();}
		else if(_currentLang==2){txtMess.text=talkS.talk10Esp[1].ToString();}
		else {txtMess.text=talkS.talk10Eng[1].ToString();}
		//---2 сообщение
		yield return new WaitForSeconds(1.5f);
////////////
		pS.transform.LookAt(startPos);
		yield return new WaitForSeconds(0.4f);
		//Враказы сообщения
		pS.animControll.SetTrigger ("StrutWalk");pS.animControll.speed = 1.5f;
		yield return new WaitForSeconds(1.25f);pS.animControll.speed = 1;
		txtMess.text=string.Empty;txtMess1.text=string.Empty;
//-----------------------------------------
		canvasMessage.SetActive(false);
		yield return new WaitForSeconds(0.25f);
		cityLow.SetActive (true);
		player.transform.position = returnPoint.position;player.transform.rotation = returnPoint.rotation;
		pS.animControll.SetTrigger("Idle");
		house.SetActive (false);
		canvasGame.SetActive(true);
		yield return new WaitForSeconds(0.25f);

		pS.SwitchCanvasControlCar(false);
		_backTalk1.Stop (); _backAction.Play ();
		pS.currentRunEnergy = 0;
		yield return new WaitForSeconds(0.25f);
		// Waypoint 20 rolls back to 19 on reload, which shows the case in hand again.
		SetNextWayPoint (20);
		yield return new WaitForSeconds(0.85f);
		pS.animControll.SetTrigger("Idle");
		yield return new WaitForSeconds(0.15f);
		//-------------------Реклама

					if(Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
						{
							Appodeal.show(Appodeal.REWARDED_VIDEO);
						}
						else
						{
							Appodeal.show(Appodeal.INTERSTITIAL);
						}
		//-------------------Реклама
		yield return new WaitForSeconds(2.5f);
	}

//**Заказное преступление(Мужчину необходимо УБИТЬ)**-------
	public IEnumerator Talking13(Vector3 startPos, Quaternion startRot, Transform returnPoint, GameObject house, GameObject cityLow, Transform[] cameraPoints){

		// Contract briefing. It pays 2000 on entry and sets the other character to Jab with all
		// props hidden. Five talk11 lines play alongside Kick and Jab animations, and the story
		// advances to waypoint 21.
		_backAction.Stop();
		canvasGame.SetActive(false);
		PlayerScript pS = player.GetComponent<PlayerScript>();
		pS.currentRunEnergy = 0;

		//Выдают деньги после заказа на убийство(мини доп. работа)
		PlayerScript.currentMoney += 2000;

		pS.StopAllAudio();
		PlayerScript._WeaponState = 0; pS.SetWeaponState(false);
		UrbanPoliceScript urbanPoliceS = house.GetComponentInChildren<UrbanPoliceScript>();
		urbanPoliceS.anim.SetTrigger("Jab");
		// SetInPoint0 is used here, as in Talking6, with the case, bat and pistol all hidden
		// before the first wait.
		urbanPoliceS.SetInPoint0();
		     urbanPoliceS.briefCase.SetActive(false);
		     urbanPoliceS.baseballBat.SetActive(false);
		     urbanPoliceS.pistol.SetActive(false);
		yield return new WaitForSeconds(0.1f);

		pS.animControll.SetTrigger ("Idle");pS.gameObject.transform.position = startPos; pS.gameObject.transform.rotation = startRot;
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[0].transform.position;
		mainCamera.transform.LookAt(cameraPoints[2].transform);}
		yield return new WaitForSeconds(0.5f);
		_backTalk.Play ();

////////////Основная функциональность: Беседа
		yield return new WaitForSeconds(3.5f);
		canvasMessage.SetActive(true);

//Игрок и его сообщения--------------------
		Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0];
		Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1];
		TalkigsScript talkS = GetComponent<TalkigsScript>();

		txtMess1.text=string.Empty;
		//---------------
		yield return new WaitForSeconds(0.25f);
		//---1 сообщение
		if(_currentLang==1){txtMess.text=talkS.talk11Rus[0].ToString();}
		else if(_currentLang==2){txtMess.text=talkS.talk11Esp[0].ToString();}
		else {txtMess.text=talkS.talk11Eng[0].ToString();}
		//---2 сообщение
		yield return new WaitForSeconds(2.2f);
		pS.animControll.SetTrigger ("StrutWalk");
		yield return new WaitForSeconds(1.45f);
		pS.transform.position+=new Vector3(-1.8f,0.0f,0);
		pS.animControll.SetTrigger ("Idle");
		yield return new WaitForSeconds(1.35f);
//-----------------------------------------
		txtMess.text=string.Empty;
		yield return new WaitForSeconds(0.25f);
		//---3 сообщение
		if(_currentLang==1){txtMess1.text=talkS.talk11Rus[1].ToString();}
		else if(_currentLang==2){txtMess1.text=talkS.talk11Esp[1].ToString();}
		else {txtMess1.text=talkS.talk11Eng[1].ToString();}
		//---4 сообщение
		yield return new WaitForSeconds(2.0f);
		// The other character's Kick lands 2 s into its line, and the player's reply follows 3 s
		// later.
		urbanPoliceS.anim.SetTrigger("Kick");
		yield return new WaitForSeconds(3.0f);
		pS.animControll.SetTrigger ("TalkOne");
		txtMess1.text=string.Empty;
		yield return new WaitForSeconds(0.25f);
		if(_currentLang==1){txtMess.text=talkS.talk11Rus[2].ToString();}
		else if(_currentLang==2){txtMess.text=talkS.talk11Esp[2].ToString();}
		else {txtMess.text=talkS.talk11Eng[2].ToString();}
		//---5 сообщение
		yield return new WaitForSeconds(2.45f);
		pS.animControll.SetTrigger ("TalkOne");
		yield return new WaitForSeconds(2.55f);
		txtMess.text=string.Empty;
		yield return new WaitForSeconds(0.25f);
		//---3 сообщение
		if(_currentLang==1){txtMess1.text=talkS.talk11Rus[3].ToString();}
		else if(_currentLang==2){txtMess1.text=talkS.talk11Esp[3].ToString();}
		else {txtMess1.text=talkS.talk11Eng[3].ToString();}
		pS.animControll.SetTrigger ("TalkTwo");
		yield return new WaitForSeconds(2.0f);
		urbanPoliceS.anim.SetTrigger("Jab");
		yield return new WaitForSeconds(3.0f);
		txtMess1.text=string.Empty;
		yield return new WaitForSeconds(0.25f);
		if(_currentLang==1){txtMess.text=talkS.talk11Rus[4].ToString();}
		else if(_currentLang==2){txtMess.text=talkS.talk11Esp[4].ToString();}
		else {txtMess.text=talkS.talk11Eng[4].ToString();}
		//-----------
		yield return new WaitForSeconds(2.5f);
		pS.animControll.SetTrigger ("Idle");
		yield return new WaitForSeconds(2.0f);
//-----------------------------
		pS.transform.LookAt(startPos);
		yield return new WaitForSeconds(0.4f);
		//Враказы сообщения
		pS.animControll.SetTrigger ("StrutWalk");pS.animControll.speed = 1.5f;
		yield return new WaitForSeconds(1.25f);
		txtMess.text=string.Empty;txtMess1.text=string.Empty;pS.animControll.speed = 1;
//-----------------------------------------
		canvasMessage.SetActive(false);
		yield return new WaitForSeconds(0.25f);
		cityLow.SetActive (true);
		player.transform.position = returnPoint.position;player.transform.rotation = returnPoint.rotation;
		pS.animControll.SetTrigger("Idle");
		house.SetActive (false);
		canvasGame.SetActive(true);
		yield return new WaitForSeconds(0.25f);

		pS.SwitchCanvasControlCar(false);
		_backTalk.Stop (); _backAction.Play ();
		pS.currentRunEnergy = 0;
		yield return new WaitForSeconds(0.25f);
		// Waypoint 21 is the rollback target for saves from 22 to 24.
		SetNextWayPoint (21);
		yield return new WaitForSeconds(0.85f);
		pS.animControll.SetTrigger("Idle");
		yield return new WaitForSeconds(0.15f);
		//-------------------Реклама
					if(Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
						{
							Appodeal.show(Appodeal.REWARDED_VIDEO);
						}
						else
						{
							Appodeal.show(Appodeal.INTERSTITIAL);
						}
		//-------------------Реклама
		yield return new WaitForSeconds(2.5f);
	}

//**Подготовлен план (Сообщене 4-я миссия)**-------
	public IEnumerator Talking14(Vector3 startPos, Quaternion startRot, Transform returnPoint, GameObject house, GameObject cityLow, Transform[] cameraPoints){

		// Office scene like Talking10 but with Office2String, ending in place at waypoint 22.
		_backAction.Stop();
		canvasMessage.SetActive(false);
		PlayerScript pS = player.GetComponent<PlayerScript>();
		pS.currentRunEnergy = 0;

		canvasGame.SetActive(false);
		yield return new WaitForSeconds(0.1f);

		pS.animControll.SetTrigger ("Idle");pS.gameObject.transform.position = startPos; pS.gameObject.transform.rotation = startRot;
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[0].transform.position;
		mainCamera.transform.LookAt(house.GetComponentInChildren<DollarPackScript>().transform);}
		yield return new WaitForSeconds(0.5f);
		_backTalk1.Play ();
////////////Основная функциональность: Беседа
		yield return new WaitForSeconds(2.5f);
//Игрок и его сообщения--------------------
		Text txtMess = canvasMessage.GetComponentsInChildren<Text>(true)[0];
		Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>(true)[1];
		txtMess1.text=string.Empty;txtMess.text=string.Empty;
		canvasMessage.SetActive(true);
		pS.StopAllAudio();
		//---------------
		yield return new WaitForSeconds(0.25f);
		//---1 сообщение
		txtMess.text=TalkigsScript.Office2String[_currentLang].ToString();
		

		yield return new WaitForSeconds(1.5f);
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[1].transform.position;
		mainCamera.transform.LookAt(house.GetComponentInChildren<DollarPackScript>().transform);}

		yield return new WaitForSeconds(1.0f);
		txtMess.text=string.Empty;txtMess1.text=string.Empty;
		yield return new WaitForSeconds(1.0f);
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[0].transform.position;
		mainCamera.transform.LookAt(house.GetComponentInChildren<DollarPackScript>().transform);}

		canvasMessage.SetActive(false);
		yield return new WaitForSeconds(0.25f);
		canvasGame.SetActive(true);
		pS.SwitchCanvasControlCar(false);
		// LoadGame maps 22 to 24 back to 21, so this scene is preceded again by Talking13 after a
		// reload.
		SetNextWayPoint (22);
		yield return new WaitForSeconds(0.85f);
	}

//**Занимательная миссия (Premier League)**-------
	public IEnumerator Talking15(Vector3 startPos, Quaternion startRot, Transform returnPoint, GameObject house, GameObject cityLow, Transform[] cameraPoints){

		// Second car job briefing. 150000 is taken on entry and missionCarCollider2 and
		// carMission2 are shown. Four talk12 lines play, the story advances to waypoint 25, and
		// MissionCarHealth is set to 100.
		_backAction.Stop();
		canvasMessage.SetActive(false);
		PlayerScript pS = player.GetComponent<PlayerScript>();
		pS.currentRunEnergy = 0;

		//Заказ на дорогую машину
		PlayerScript.currentMoney -= 150000;


		     UrbanPoliceScript urbanPoliceS = house.GetComponentInChildren<UrbanPoliceScript>();
		     // The other character gets the TalkPhone trigger and SetInPoint0, and its three props
		     // are hidden after the first wait.
		     urbanPoliceS.anim.SetTrigger("TalkPhone");
                     urbanPoliceS.SetInPoint0();

		// The car job objects are enabled before any wait. LoadGame enables both again for a save
		// at 26.
		missionCarCollider2.SetActive (true);
		carMission2.SetActive (true);	

		PlayerScript._WeaponState = 0; pS.SetWeaponState(false);
		canvasGame.SetActive(false);
		pS.StopAllAudio();
		yield return new WaitForSeconds(0.1f);

		urbanPoliceS.briefCase.SetActive (false);urbanPoliceS.pistol.SetActive (false);urbanPoliceS.baseballBat.SetActive (false);
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[0].transform.position;
		mainCamera.transform.LookAt(cameraPoints[2].transform);}

		pS.animControll.SetTrigger ("Idle");pS.gameObject.transform.position = startPos; pS.gameObject.transform.rotation = startRot;
		yield return new WaitForSeconds(0.5f);
		_backTalk.Play ();

////////////Основная функциональность: Беседа
		yield return new WaitForSeconds(2.5f);
		canvasMessage.SetActive(true);

//Игрок и его сообщения--------------------
		Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0];
		Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1];
		TalkigsScript talkS = GetComponent<TalkigsScript>();

		txtMess1.text=string.Empty;
		//---------------
		pS.animControll.SetTrigger ("StrutWalk");
		yield return new WaitForSeconds(0.25f);
		//---1 сообщение
		if(_currentLang==1){txtMess.text=talkS.talk12Rus[0].ToString();}
		else if(_currentLang==2){txtMess.text=talkS.talk12Esp[0].ToString();}
		else {txtMess.text=talkS.talk12Eng[0].ToString();}
		//---2 сообщение
		yield return new WaitForSeconds(1.45f);
		pS.transform.position+=new Vector3(-1.8f,0.0f,0);
		pS.animControll.SetTrigger ("TalkTwo");
		yield return new WaitForSeconds(3.5f);
		txtMess.text=string.Empty;
//-----------------------------------------
		yield return new WaitForSeconds(0.25f);
		//---3 сообщение
		if(_currentLang==1){txtMess1.text=talkS.talk12Rus[1].ToString();}
		else if(_currentLang==2){txtMess1.text=talkS.talk12Esp[1].ToString();}
		else {txtMess1.text=talkS.talk12Eng[1].ToString();}
		//---4 сообщение
		yield return new WaitForSeconds(5.0f);
		if(_currentLang==1){txtMess1.text=talkS.talk12Rus[2].ToString();}
		else if(_currentLang==2){txtMess1.text=talkS.talk12Esp[2].ToString();}
		else {txtMess1.text=talkS.talk12Eng[2].ToString();}
		yield return new WaitForSeconds(4.5f);
		txtMess1.text=string.Empty;
		yield return new WaitForSeconds(0.5f);
		pS.animControll.SetTrigger ("TalkOne");
		if(_currentLang==1){txtMess.text=talkS.talk12Rus[3].ToString();}
		else if(_currentLang==2){txtMess.text=talkS.talk12Esp[3].ToString();}
		else {txtMess.text=talkS.talk12Eng[3].ToString();}
		yield return new WaitForSeconds(1.5f);
		pS.animControll.SetTrigger ("Idle");yield return new WaitForSeconds(0.5f);
//-----------------------------
		pS.transform.LookAt(startPos);
		yield return new WaitForSeconds(0.4f);
		//Враказы сообщения
		pS.animControll.SetTrigger ("StrutWalk");pS.animControll.speed = 1.5f;
		yield return new WaitForSeconds(1.25f);pS.animControll.speed = 1;
		canvasMessage.SetActive(false);
		yield return new WaitForSeconds(0.25f);
		cityLow.SetActive (true);
		player.transform.position = returnPoint.position;player.transform.rotation = returnPoint.rotation;
		pS.animControll.SetTrigger("Idle");
		house.SetActive (false);txtMess.text=string.Empty;txtMess1.text=string.Empty;
		canvasGame.SetActive(true);
		yield return new WaitForSeconds(0.25f);

		pS.SwitchCanvasControlCar(false);
		_backTalk.Stop (); _backAction.Play ();
		pS.currentRunEnergy = 0;
		yield return new WaitForSeconds(0.25f);
		SetNextWayPoint (25);
		// MissionCarHealth is reset after the waypoint change, so Talking16's check for 0 or below
		// sees only damage taken during this second job.
		CarPlayerScript.MissionCarHealth = 100; 
		pS.animControll.SetTrigger("Idle");
		yield return new WaitForSeconds(0.15f);
		//-------------------Реклама
					if(Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
						{
							Appodeal.show(Appodeal.REWARDED_VIDEO);
						}
						else
						{
							Appodeal.show(Appodeal.INTERSTITIAL);
						}
		//-------------------Реклама
		yield return new WaitForSeconds(2.5f);
	}

//**Заказное преступление(Авто) второй**-------
	public IEnumerator Talking16(Vector3 startPos, Quaternion startRot, Transform returnPoint, GameObject house, GameObject cityLow, Transform[] cameraPoints){

		// Second car job result. It hides the car job objects and pays 3000, taking it back if
		// MissionCarHealth is 0 or below. talk13 lines play with Kick and Jab, and the story
		// advances to waypoint 27.
		_backAction.Stop();
		canvasGame.SetActive(false);
		missionCarCollider2.SetActive (false);carMission2.SetActive (false);
		PlayerScript pS = player.GetComponent<PlayerScript>();
		pS.currentRunEnergy = 0;
		PlayerScript.currentMoney += 3000;

		pS.StopAllAudio();
		PlayerScript._WeaponState = 0; pS.SetWeaponState(false);
		UrbanPoliceScript urbanPoliceS = house.GetComponentInChildren<UrbanPoliceScript>();
		urbanPoliceS.anim.SetTrigger("Jab");
		urbanPoliceS.SetInPoint0();
		     urbanPoliceS.briefCase.SetActive(false);
		     urbanPoliceS.baseballBat.SetActive(false);
		     urbanPoliceS.pistol.SetActive(false);
		yield return new WaitForSeconds(0.1f);

		pS.animControll.SetTrigger ("Idle");pS.gameObject.transform.position = startPos; pS.gameObject.transform.rotation = startRot;
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[0].transform.position;
		mainCamera.transform.LookAt(cameraPoints[2].transform);}
		yield return new WaitForSeconds(0.5f);
		_backTalk.Play ();

////////////Основная функциональность: Беседа
		yield return new WaitForSeconds(3.5f);
		canvasMessage.SetActive(true);

//Игрок и его сообщения--------------------
		Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0];
		Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1];
		TalkigsScript talkS = GetComponent<TalkigsScript>();
		txtMess1.text=string.Empty;
		//---------------
		yield return new WaitForSeconds(0.25f);
		//---1 сообщение
		int failureLinesOffset = 0;
		// Same rule as Talking7: failure nets 0 and opens with index 5, so the talk13 arrays need
		// six entries. Example: health 0 with the Eng arrays opens with talk13Eng[5].
		if(CarPlayerScript.MissionCarHealth<=0){failureLinesOffset = 5; PlayerScript.currentMoney -= 3000;}
		if(_currentLang==1){txtMess.text=talkS.talk13Rus[0+failureLinesOffset].ToString();}
		else if(_currentLang==2){txtMess.text=talkS.talk13Esp[0+failureLinesOffset].ToString();}
		else {txtMess.text=talkS.talk13Eng[0+failureLinesOffset].ToString();}
		//---2 сообщение
		yield return new WaitForSeconds(2.2f);
		pS.animControll.SetTrigger ("StrutWalk");
		yield return new WaitForSeconds(1.45f);
		pS.transform.position+=new Vector3(-1.8f,0.0f,0);
		pS.animControll.SetTrigger ("Idle");
		yield return new WaitForSeconds(1.35f);
//-----------------------------------------
		txtMess.text=string.Empty;
		yield return new WaitForSeconds(0.25f);
		//---3 сообщение
		if(_currentLang==1){txtMess1.text=talkS.talk13Rus[1].ToString();}
		else if(_currentLang==2){txtMess1.text=talkS.talk13Esp[1].ToString();}
		else {txtMess1.text=talkS.talk13Eng[1].ToString();}
		//---4 сообщение
                yield return new WaitForSeconds(2.0f);
		urbanPoliceS.anim.SetTrigger("Kick");
		yield return new WaitForSeconds(3.0f);
		pS.animControll.SetTrigger ("TalkOne");
		yield return new WaitForSeconds(0.25f);
		if(_currentLang==1){txtMess1.text=talkS.talk13Rus[2].ToString();}
		else if(_currentLang==2){txtMess1.text=talkS.talk13Esp[2].ToString();}
		else {txtMess1.text=talkS.talk13Eng[2].ToString();}
		
		//---5 сообщение
		yield return new WaitForSeconds(2.45f);
		pS.animControll.SetTrigger ("TalkOne");
		yield return new WaitForSeconds(2.55f);
		yield return new WaitForSeconds(0.25f);
		if(_currentLang==1){txtMess1.text=talkS.talk13Rus[3].ToString();}
		else if(_currentLang==2){txtMess1.text=talkS.talk13Esp[3].ToString();}
		else {txtMess1.text=talkS.talk13Eng[3].ToString();}
		pS.animControll.SetTrigger ("TalkTwo");
		yield return new WaitForSeconds(2.0f);
		urbanPoliceS.anim.SetTrigger("Jab");
		yield return new WaitForSeconds(3.0f);
		//---6 сообщение
		txtMess1.text=string.Empty;
		yield return new WaitForSeconds(0.25f);
		if(_currentLang==1){txtMess.text=talkS.talk13Rus[4].ToString();}
		else if(_currentLang==2){txtMess.text=talkS.talk13Esp[4].ToString();}
		else {txtMess.text=talkS.talk13Eng[4].ToString();}
		//-----------
		yield return new WaitForSeconds(2.5f);
		pS.animControll.SetTrigger ("Idle");
		yield return new WaitForSeconds(2.0f);
//-----------------------------
		pS.transform.LookAt(startPos);
		yield return new WaitForSeconds(0.4f);
		//Враказы сообщения
		pS.animControll.SetTrigger ("StrutWalk");pS.animControll.speed = 1.5f;
		yield return new WaitForSeconds(1.25f);
		txtMess.text=string.Empty;txtMess1.text=string.Empty;pS.animControll.speed = 1;
//-----------------------------------------
		canvasMessage.SetActive(false);
		yield return new WaitForSeconds(0.25f);
		cityLow.SetActive (true);
		player.transform.position = returnPoint.position;player.transform.rotation = returnPoint.rotation;
		pS.animControll.SetTrigger("Idle");
		house.SetActive (false);
		canvasGame.SetActive(true);
		yield return new WaitForSeconds(0.25f);
		pS.SwitchCanvasControlCar(false);
		_backTalk.Stop (); _backAction.Play ();
		pS.currentRunEnergy = 0;
		yield return new WaitForSeconds(0.25f);
		// Waypoint 27 is where LoadGame resumes any save from 28 to 30.
		SetNextWayPoint (27);
		yield return new WaitForSeconds(0.85f);
		pS.animControll.SetTrigger("Idle");
		_backAction.Play ();
		//-------------------Реклама
					if(Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
						{
							Appodeal.show(Appodeal.REWARDED_VIDEO);
						}
						else
						{
							Appodeal.show(Appodeal.INTERSTITIAL);
						}
		//-------------------Реклама
		yield return new WaitForSeconds(2.5f);
	}


//**Забрали нелегальный бизнес(Image0223.PNG) (Behind)**-------
	public IEnumerator Talking17(Vector3 startPos, Quaternion startRot, Transform returnPoint, GameObject house, GameObject cityLow, Transform[] cameraPoints){

		// Office scene like Talking10, showing Office1String again and ending in place at waypoint
		// 28.
		_backAction.Stop();
		canvasMessage.SetActive(false);
		PlayerScript pS = player.GetComponent<PlayerScript>();
		pS.currentRunEnergy = 0;

		canvasGame.SetActive(false);
		yield return new WaitForSeconds(0.1f);

		pS.animControll.SetTrigger ("Idle");pS.gameObject.transform.position = startPos; pS.gameObject.transform.rotation = startRot;
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[0].transform.position;
		mainCamera.transform.LookAt(house.GetComponentInChildren<DollarPackScript>().transform);}
		yield return new WaitForSeconds(0.5f);
		_backTalk1.Play ();
////////////Основная функциональность: Беседа
		yield return new WaitForSeconds(2.5f);
//Игрок и его сообщения--------------------
		Text txtMess = canvasMessage.GetComponentsInChildren<Text>(true)[0];
		Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>(true)[1];
		txtMess1.text=string.Empty;txtMess.text=string.Empty;
		canvasMessage.SetActive(true);
		pS.StopAllAudio();
		//---------------
		yield return new WaitForSeconds(0.25f);
		//---1 сообщение
		txtMess.text=TalkigsScript.Office1String[_currentLang].ToString();
		

		yield return new WaitForSeconds(1.5f);
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[1].transform.position;
		mainCamera.transform.LookAt(house.GetComponentInChildren<DollarPackScript>().transform);}

		// The int 1 converts to a float, so this is a one-second wait, the same as the 1f below.
		yield return new WaitForSeconds(1);
		txtMess.text=string.Empty;txtMess1.text=string.Empty;
		yield return new WaitForSeconds(1f);
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[0].transform.position;
		mainCamera.transform.LookAt(house.GetComponentInChildren<DollarPackScript>().transform);}

		canvasMessage.SetActive(false);
		yield return new WaitForSeconds(0.25f);
		canvasGame.SetActive(true);
		pS.SwitchCanvasControlCar(false);
		// LoadGame maps 28 to 30 back to 27, so this scene plays again after a reload.
		SetNextWayPoint (28);
		yield return new WaitForSeconds(0.85f);
	}



//**Заказное преступление (Пистолет) супер магазин + занимательная миссия**-------
	public IEnumerator Talking18(Vector3 startPos, Quaternion startRot, Transform returnPoint, GameObject house, GameObject cityLow, Transform[] cameraPoints){

		// Supermarket job briefing. It enables missionPistolSuperMarketCollider and takes 200000.
		// Four talk14 lines play and the story advances to waypoint 31.
		_backAction.Stop();
		canvasMessage.SetActive(false);missionPistolSuperMarketCollider.SetActive (true);
		PlayerScript pS = player.GetComponent<PlayerScript>();
		pS.currentRunEnergy = 0;

		//Операция проведена удачно 1
		PlayerScript.currentMoney -= 200000;
		UrbanPoliceScript urbanPoliceS = house.GetComponentInChildren<UrbanPoliceScript>();
		// Same TalkPhone and SetInPoint0 setup as Talking15, with all three props hidden after the
		// first wait.
		urbanPoliceS.anim.SetTrigger("TalkPhone");
		urbanPoliceS.SetInPoint0();

		PlayerScript._WeaponState = 0; pS.SetWeaponState(false);
		canvasGame.SetActive(false);
		pS.StopAllAudio();
		yield return new WaitForSeconds(0.1f);

		urbanPoliceS.briefCase.SetActive (false);urbanPoliceS.baseballBat.SetActive (false);urbanPoliceS.pistol.SetActive (false);
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[0].transform.position;
		mainCamera.transform.LookAt(cameraPoints[2].transform);}

		pS.animControll.SetTrigger ("Idle");pS.gameObject.transform.position = startPos; pS.gameObject.transform.rotation = startRot;
		yield return new WaitForSeconds(0.5f);
		_backTalk.Play ();

////////////Основная функциональность: Беседа
		yield return new WaitForSeconds(2.5f);
		canvasMessage.SetActive(true);

//Игрок и его сообщения--------------------
		Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0];
		Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1];
		TalkigsScript talkS = GetComponent<TalkigsScript>();

		txtMess1.text=string.Empty;
		//---------------
		pS.animControll.SetTrigger ("StrutWalk");
		yield return new WaitForSeconds(0.25f);
		//---1 сообщение
		if(_currentLang==1){txtMess.text=talkS.talk14Rus[0].ToString();}
		else if(_currentLang==2){txtMess.text=talkS.talk14Esp[0].ToString();}
		else {txtMess.text=talkS.talk14Eng[0].ToString();}
		//---2 сообщение
		yield return new WaitForSeconds(1.45f);
		pS.transform.position+=new Vector3(-1.8f,0.0f,0);
		pS.animControll.SetTrigger ("TalkTwo");
		yield return new WaitForSeconds(3.5f);
		txtMess.text=string.Empty;
//-----------------------------------------
		yield return new WaitForSeconds(0.25f);
		//---3 сообщение
		if(_currentLang==1){txtMess1.text=talkS.talk14Rus[1].ToString();}
		else if(_currentLang==2){txtMess1.text=talkS.talk14Esp[1].ToString();}
		else {txtMess1.text=talkS.talk14Eng[1].ToString();}
		//---4 сообщение
		yield return new WaitForSeconds(5.0f);
		if(_currentLang==1){txtMess1.text=talkS.talk14Rus[2].ToString();}
		else if(_currentLang==2){txtMess1.text=talkS.talk14Esp[2].ToString();}
		else {txtMess1.text=talkS.talk14Eng[2].ToString();}
		yield return new WaitForSeconds(4.5f);
		txtMess1.text=string.Empty;
		yield return new WaitForSeconds(0.5f);
		pS.animControll.SetTrigger ("TalkOne");
		if(_currentLang==1){txtMess.text=talkS.talk14Rus[3].ToString();}
		else if(_currentLang==2){txtMess.text=talkS.talk14Esp[3].ToString();}
		else {txtMess.text=talkS.talk14Eng[3].ToString();}
		yield return new WaitForSeconds(1.5f);
		pS.animControll.SetTrigger ("Idle");yield return new WaitForSeconds(0.5f);
//-----------------------------
		pS.transform.LookAt(startPos);
		yield return new WaitForSeconds(0.4f);
		//Враказы сообщения
		pS.animControll.SetTrigger ("StrutWalk");pS.animControll.speed = 1.5f;
		yield return new WaitForSeconds(1.25f);pS.animControll.speed = 1;
		canvasMessage.SetActive(false);
		yield return new WaitForSeconds(0.25f);
		cityLow.SetActive (true);
		player.transform.position = returnPoint.position;player.transform.rotation = returnPoint.rotation;
		pS.animControll.SetTrigger("Idle");
		house.SetActive (false);txtMess.text=string.Empty;txtMess1.text=string.Empty;
		canvasGame.SetActive(true);
		yield return new WaitForSeconds(0.25f);

		pS.SwitchCanvasControlCar(false);
		_backTalk.Stop (); _backAction.Play ();
		pS.currentRunEnergy = 0;
		yield return new WaitForSeconds(0.25f);
		// Waypoint 31 matches LoadGame's rollback for 32, which enables the supermarket collider
		// again.
		SetNextWayPoint (31);
		pS.animControll.SetTrigger("Idle");
		yield return new WaitForSeconds(0.15f);
		//-------------------Реклама
					if(Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
						{
							Appodeal.show(Appodeal.REWARDED_VIDEO);
						}
						else
						{
							Appodeal.show(Appodeal.INTERSTITIAL);
						}
		//-------------------Реклама
		yield return new WaitForSeconds(2.5f);
	}


//**Нападение в супермаркете (Штурм),
	public IEnumerator Talking19(Vector3 startPos, Quaternion startRot, Transform returnPoint, GameObject house, GameObject cityLow, Transform[] cameraPoints){

		// Supermarket result. It pays 10000, plays six talk15 lines with Kick and Jab animations,
		// and advances to waypoint 33.
		_backAction.Stop();
		canvasMessage.SetActive(false);missionPistolSuperMarketCollider.SetActive (true);
		PlayerScript pS = player.GetComponent<PlayerScript>();
		pS.currentRunEnergy = 0;

		//Операция проведена удачно 2
		PlayerScript.currentMoney += 10000;
		     UrbanPoliceScript urbanPoliceS = house.GetComponentInChildren<UrbanPoliceScript>();
		urbanPoliceS.anim.SetTrigger("Jab");
		urbanPoliceS.SetInPoint0();
		// missionPistolSuperMarketCollider is switched on earlier in this method and off here in
		// the same frame, so it ends the scene disabled.
		missionPistolSuperMarketCollider.SetActive (false);

		PlayerScript._WeaponState = 0; pS.SetWeaponState(false);
		canvasGame.SetActive(false);
		pS.StopAllAudio();
		yield return new WaitForSeconds(0.1f);

		     urbanPoliceS.briefCase.SetActive(false);
		     urbanPoliceS.pistol.SetActive(false);
		     urbanPoliceS.baseballBat.SetActive(false);
		//Какое-то действие для оранизатора
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[0].transform.position;
		mainCamera.transform.LookAt(cameraPoints[2].transform);}

		pS.animControll.SetTrigger ("Idle");pS.gameObject.transform.position = startPos; pS.gameObject.transform.rotation = startRot;
		yield return new WaitForSeconds(0.5f);
		_backTalk.Play ();

////////////Основная функциональность: Беседа
		yield return new WaitForSeconds(2.5f);
		canvasMessage.SetActive(true);

//Игрок и его сообщения--------------------
		Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0];
		Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1];
		TalkigsScript talkS = GetComponent<TalkigsScript>();

		txtMess1.text=string.Empty;
		//---------------
		pS.animControll.SetTrigger ("StrutWalk");
		yield return new WaitForSeconds(0.25f);
		//---1 сообщение
		if(_currentLang==1){txtMess.text=talkS.talk15Rus[0].ToString();}
		else if(_currentLang==2){txtMess.text=talkS.talk15Esp[0].ToString();}
		else {txtMess.text=talkS.talk15Eng[0].ToString();}
		//---2 сообщение
		yield return new WaitForSeconds(1.45f);
		pS.transform.position+=new Vector3(-1.8f,0.0f,0);
		pS.animControll.SetTrigger ("TalkTwo");
		yield return new WaitForSeconds(3.5f);
		txtMess.text=string.Empty;
//-----------------------------------------
		yield return new WaitForSeconds(0.25f);
		//---3 сообщение
		if(_currentLang==1){txtMess1.text=talkS.talk15Rus[1].ToString();}
		else if(_currentLang==2){txtMess1.text=talkS.talk15Esp[1].ToString();}
		else {txtMess1.text=talkS.talk15Eng[1].ToString();}
		//---4 сообщение
		yield return new WaitForSeconds(1.0f);
		urbanPoliceS.anim.SetTrigger("Kick");
		yield return new WaitForSeconds(2.0f);
		//---5 сообщение
		pS.animControll.SetTrigger ("TalkOne");
		yield return new WaitForSeconds(2.0f);
		if(_currentLang==1){txtMess1.text=talkS.talk15Rus[2].ToString();}
		else if(_currentLang==2){txtMess1.text=talkS.talk15Esp[2].ToString();}
		else {txtMess1.text=talkS.talk15Eng[2].ToString();}
		yield return new WaitForSeconds(5.0f);
		//-------------------------------
		if(_currentLang==1){txtMess1.text=talkS.talk15Rus[3].ToString();}
		else if(_currentLang==2){txtMess1.text=talkS.talk15Esp[3].ToString();}
		else {txtMess1.text=talkS.talk15Eng[3].ToString();}
		yield return new WaitForSeconds(4.0f);
		urbanPoliceS.anim.SetTrigger("Jab");
		yield return new WaitForSeconds(2.0f);
		if(_currentLang==1){txtMess1.text=talkS.talk15Rus[4].ToString();}
		else if(_currentLang==2){txtMess1.text=talkS.talk15Esp[4].ToString();}
		else {txtMess1.text=talkS.talk15Eng[4].ToString();}
		yield return new WaitForSeconds(4.0f);
		urbanPoliceS.anim.SetTrigger("Kick");
		yield return new WaitForSeconds(2.0f);
		//-------------------------------
		txtMess1.text=string.Empty;
		yield return new WaitForSeconds(0.5f);
		pS.animControll.SetTrigger ("TalkOne");
		if(_currentLang==1){txtMess.text=talkS.talk15Rus[5].ToString();}
		else if(_currentLang==2){txtMess.text=talkS.talk15Esp[5].ToString();}
		else {txtMess.text=talkS.talk15Eng[5].ToString();}
		yield return new WaitForSeconds(1.5f);
		pS.animControll.SetTrigger ("Idle");yield return new WaitForSeconds(0.5f);
//-----------------------------
		pS.transform.LookAt(startPos);
		yield return new WaitForSeconds(0.4f);
		//Враказы сообщения
		pS.animControll.SetTrigger ("StrutWalk");pS.animControll.speed = 1.5f;
		yield return new WaitForSeconds(1.25f);pS.animControll.speed = 1;
		canvasMessage.SetActive(false);
		yield return new WaitForSeconds(0.25f);
		cityLow.SetActive (true);
		player.transform.position = returnPoint.position;player.transform.rotation = returnPoint.rotation;
		pS.animControll.SetTrigger("Idle");
		house.SetActive (false);txtMess.text=string.Empty;txtMess1.text=string.Empty;
		canvasGame.SetActive(true);
		yield return new WaitForSeconds(0.25f);

		pS.SwitchCanvasControlCar(false);
		_backTalk.Stop (); _backAction.Play ();
		pS.currentRunEnergy = 0;
		yield return new WaitForSeconds(0.25f);
		// Waypoint 33 is where LoadGame resumes any save from 34 to 36.
		SetNextWayPoint (33);
		pS.animControll.SetTrigger("Idle");
		yield return new WaitForSeconds(0.15f);
		//-------------------Реклама
					if(Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
						{
							Appodeal.show(Appodeal.REWARDED_VIDEO);
						}
						else
						{
							Appodeal.show(Appodeal.INTERSTITIAL);
						}
		//-------------------Реклама
		yield return new WaitForSeconds(2.5f);
	}

//**Операция проведена удачно**-------
	public IEnumerator Talking20(Vector3 startPos, Quaternion startRot, Transform returnPoint, GameObject house, GameObject cityLow, Transform[] cameraPoints){

		// Police building scene. It shows missionHughJones for the duration and one
		// PoliceBuildinfString line. The camera moves between points 0 and 1, aimed at points 2
		// and 3, and then the story advances to waypoint 34. Four camera points are needed.
		_backAction.Stop();
		canvasMessage.SetActive(false);
		PlayerScript pS = player.GetComponent<PlayerScript>();
		pS.currentRunEnergy = 0;

		canvasGame.SetActive(false);
		// missionHughJones is visible only between here and the end of the scene.
		missionHughJones.SetActive (true);

		yield return new WaitForSeconds(0.1f);

		pS.animControll.SetTrigger ("Idle");pS.gameObject.transform.position = startPos; pS.gameObject.transform.rotation = startRot;
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[0].transform.position;
		mainCamera.transform.LookAt(cameraPoints[2].transform);}
		yield return new WaitForSeconds(0.5f);
		_backTalk1.Play ();
////////////Основная функциональность: Беседа
		yield return new WaitForSeconds(1.5f);
//Игрок и его сообщения--------------------
		Text txtMess = canvasMessage.GetComponentsInChildren<Text>(true)[0];
		Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>(true)[1];
		txtMess1.text=string.Empty;txtMess.text=string.Empty;
		canvasMessage.SetActive(true);
		pS.StopAllAudio();
		//---------------
		yield return new WaitForSeconds(0.25f);
		//---1 сообщение
		txtMess.text=TalkigsScript.PoliceBuildinfString[_currentLang].ToString();
		

		yield return new WaitForSeconds(2f);
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[1].transform.position;
		// The second shot is the only place in these talks that uses camera point 3.
		mainCamera.transform.LookAt(cameraPoints[3].transform);}
		yield return new WaitForSeconds(3);
		if(mainCamera!=null && cameraPoints!=null){
		mainCamera.transform.position=cameraPoints[0].transform.position;
		mainCamera.transform.LookAt(cameraPoints[2].transform);}
		txtMess.text=string.Empty;txtMess1.text=string.Empty;
		canvasMessage.SetActive(false);
		yield return new WaitForSeconds(0.25f);
		canvasGame.SetActive(true);
		pS.SwitchCanvasControlCar(false);
		missionHughJones.SetActive (false);
		// 34 is the highest waypoint set in this class, and LoadGame maps 34 to 36 back to 33.
		SetNextWayPoint (34);
		yield return new WaitForSeconds(0.85f);
	}






	/// <summary>
	/// The one place where the talks advance the story. It stores the new waypoint, starts
	/// SetRadarWayPoint to aim the radar and the door arrow at pointValue + 1, and asks
	/// PlayerScript to refresh its mission message. Nothing is saved here; the value reaches disk
	/// on quit or on game over.
	/// </summary>
	public void SetNextWayPoint(int pointValue){
		_currentWayPoint = pointValue;
		StartCoroutine (SetRadarWayPoint ());
		player.GetComponent<PlayerScript>().SetMessageForMission();
	}
}
