using AppodealAds.Unity.Api;
using UnityEngine;
using Xunit;

/// <summary>Hospital, pizza, gas station and ads, in the example's city scene.</summary>
public class StopsAndAdsTests
{
	static GameControllerScript gc;
	static PlayerScript ps;
	static GameObject player;

	/// <summary>Loads the city with a fresh save folder, presses Play and sets the language.</summary>
	static void Play(int lang, float playedBefore = 0)
	{
		NewRun.Reset();
		PlayerScript.additionalTime = playedBefore;
		NewRun.Load(Scenes.City);
		gc = NewRun.gc; ps = NewRun.ps; player = gc.player;
		gc.SwitchToGameMain();
		gc.SetCurrentLang(lang);
		Host.Step();
		Appodeal.shownTypes.Clear();
	}

	/// <summary>Moves t toward target a little each frame, stopping early when the game moves it elsewhere.</summary>
	static void Go(Transform t, Vector3 target, float speed = 6)
	{
		for (int i = 0; i < 2000 && t.gameObject.activeInHierarchy; i++)
		{
			Vector3 to = target - t.position;
			if (to.magnitude < 0.01f) break;
			Vector3 next = t.position + to.normalized * System.Math.Min(speed * 0.02f, to.magnitude);
			t.position = next;
			t.rotation = Quaternion.LookRotation(new Vector3(to.x, 0, to.z));
			Host.Step();
			if (Vector3.Distance(t.position, next) > 0.5f) break;
		}
		Host.Step();
	}

	/// <summary>Steps in front of the traffic car, waits until it stops for the player and presses the car button.</summary>
	static CarPlayerScript TakeCar()
	{
		CarScript taxi = GameObject.Find("CarNavTaxi").GetComponent<CarScript>();
		player.transform.position = taxi.transform.position - taxi.transform.right * 1.2f;
		for (int i = 0; i < 200 && !taxi._IsReadyForGanged; i++) Host.Step();
		ps.SitInCar();
		for (int i = 0; i < 1000 && !PlayerScript._IsCarControll; i++) Host.Step();
		Assert.True(PlayerScript._IsCarControll);
		return ps._CarGangedForDrive.GetComponent<CarPlayerScript>();
	}

	/// <summary>Where an object stands on the ground.</summary>
	static Vector3 Pos(string name) { Vector3 p = GameObject.Find(name).transform.position; return new Vector3(p.x, 0, p.z); }

	[Fact]
	public void HospitalAsksInTheLanguageMovesThePlayerOutAndYesHealsWithTheFallbackAd()
	{
		Play(2);
		PlayerScript.currentHealth = 40;
		Vector3 outPoint = Pos("HospitalOut");
		Go(player.transform, Pos("Hospital"));

		Assert.True(gc.canvasHospitalYesNo.activeSelf);
		Assert.False(gc.canvasGame.activeSelf);
		Assert.Equal("Vamos a curar, si usted mira el vídeo", gc.canvasHospitalYesNo.GetComponent<LangHospitalYesNoScript>().mainTitle.text);
		Assert.Equal(outPoint, player.transform.position);

		gc.SendYesNoAnswerForHospital(0);
		Assert.True(gc.canvasGame.activeSelf && player.activeSelf);
		Assert.False(gc.canvasHospitalYesNo.activeSelf);
		Assert.Equal(40, PlayerScript.currentHealth);
		Assert.Empty(Appodeal.shownTypes);

		Go(player.transform, Pos("Hospital"));
		Assert.True(gc.canvasHospitalYesNo.activeSelf);
		gc.SendYesNoAnswerForHospital(1);
		Host.Step();
		Assert.True(gc.canvasGame.activeSelf);
		Assert.Equal(100, PlayerScript.currentHealth);
		Assert.Equal(1f, ps.healthSlider.value);
		// No ad is ever loaded, so the rewarded video is passed over for an interstitial.
		Assert.Equal(new[] { Appodeal.INTERSTITIAL }, Appodeal.shownTypes);
	}

	[Fact]
	public void HospitalDoesNotOpenForTheStrikeSphereOrForThePlayerInACar()
	{
		Play(0);
		Vector3 door = Pos("Hospital");
		// Standing just outside, a jab puts only the strike sphere (a trigger on the player) in the hospital.
		player.transform.position = door + new Vector3(0, 0, -2.5f);
		player.transform.rotation = Quaternion.identity;
		Host.Step();
		ps.StartJabAnimation();
		Host.Run(1.2f);
		Assert.False(gc.canvasHospitalYesNo.activeSelf);

		CarPlayerScript car = TakeCar();
		Go(car.transform, new Vector3(door.x - 15, 0, door.z), 10);
		Go(car.transform, new Vector3(door.x, 0, door.z), 10);
		Assert.True(car.GetComponent<BoxCollider>().bounds.Intersects(GameObject.Find("Hospital").GetComponent<BoxCollider>().bounds));
		Assert.False(gc.canvasHospitalYesNo.activeSelf);
		Assert.True(gc.canvasGame.activeSelf);
	}

	[Fact]
	public void PizzaYesAddsTenOnlyBelowAHundred()
	{
		Play(1);
		PlayerScript.currentHealth = 50;
		Vector3 outPoint = Pos("PizzaOut");
		Go(player.transform, Pos("Pizza"));
		Assert.True(gc.canvasPizzaYesNo.activeSelf);
		Assert.Equal("Можете съесть пиццу, если посмотрите видео", gc.canvasPizzaYesNo.GetComponent<LangPizzaYesNoScript>().mainTitle.text);
		Assert.Equal(outPoint, player.transform.position);
		gc.SendYesNoAnswerForPizza(1);
		Assert.Equal(60, PlayerScript.currentHealth);
		Assert.Equal(0.6f, ps.healthSlider.value, 3);

		PlayerScript.currentHealth = 100;
		Go(player.transform, Pos("Pizza"));
		gc.SendYesNoAnswerForPizza(1);
		Assert.Equal(100, PlayerScript.currentHealth);
		Assert.Equal(new[] { Appodeal.INTERSTITIAL, Appodeal.INTERSTITIAL }, Appodeal.shownTypes);
	}

	[Fact]
	public void GasStationOpensForTheDrivenCarAndYesFillsItsFuel()
	{
		Play(0);
		CarPlayerScript car = TakeCar();
		car._fuelQuantity = 0.3f;
		Vector3 outPoint = Pos("GasStationOut");
		// The cool-down also runs from the start of play: no visit in the first 15 s.
		Host.Run(15.5f - Time.time, 0.1f);
		Go(car.transform, Pos("GasStation"), 10);

		Assert.True(gc.canvasGasStationYesNo.activeSelf);
		Assert.Equal("We fill the car, if you watch the video", gc.canvasGasStationYesNo.GetComponent<LangGasStationYesNoScript>().mainTitle.text);
		Assert.Equal(outPoint, car.transform.position);
		gc.SendYesNoAnswerForGasStation(1);
		Host.Step();
		Assert.True(gc.canvasGame.activeSelf && car.gameObject.activeInHierarchy);
		Assert.Equal(1f, car._fuelQuantity, 2);
		Assert.Equal(new[] { Appodeal.INTERSTITIAL }, Appodeal.shownTypes);
	}

	[Fact]
	public void GasStationCoolDownIsFifteenSecondsFromAnExitOrThirtyFromAVisitAndNeverOnFoot()
	{
		Play(0);
		Vector3 station = Pos("GasStation"), before = station + new Vector3(0, 0, -10);
		Host.Run(15.5f, 0.1f);
		Go(player.transform, station);
		Assert.False(gc.canvasGasStationYesNo.activeSelf);

		CarPlayerScript car = TakeCar();
		Go(car.transform, before, 10);
		Go(car.transform, station, 10);
		Assert.True(gc.canvasGasStationYesNo.activeSelf);
		float visit = Time.time;
		gc.SendYesNoAnswerForGasStation(0);

		// The menu moves the car out without an exit, so only 30 s from the visit count: refused at 25 s.
		Host.Run(visit + 25 - Time.time, 0.1f);
		Go(car.transform, station, 10);
		Assert.False(gc.canvasGasStationYesNo.activeSelf);
		// Driving back out is an exit: refused 10 s after it, open 15 s after it.
		Go(car.transform, before, 10);
		float exit = Time.time;
		Host.Run(exit + 10 - Time.time, 0.1f);
		Go(car.transform, station, 10);
		Assert.False(gc.canvasGasStationYesNo.activeSelf);
		Go(car.transform, before, 10);
		Host.Run(exit + 15.5f - Time.time, 0.1f);
		Go(car.transform, station, 10);
		Assert.True(gc.canvasGasStationYesNo.activeSelf);

		// And with no exit, open again 30 s after that visit.
		visit = Time.time;
		gc.SendYesNoAnswerForGasStation(0);
		Host.Run(visit + 30.5f - Time.time, 0.1f);
		Go(car.transform, station, 10);
		Assert.True(gc.canvasGasStationYesNo.activeSelf);
	}

	[Fact]
	public void StartInitialisesAdsAndPlayOnFootAsksForOneAdEachTwoHundredSeconds()
	{
		Play(0, 195);
		Assert.Equal(Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO, Appodeal.initializedTypes);
		Host.Run(4.5f);
		Assert.Empty(Appodeal.shownTypes);
		Host.Run(1.5f);
		Assert.Equal(new[] { Appodeal.INTERSTITIAL }, Appodeal.shownTypes);

		// Not while driving: the 400 s tick passes in the car (play time carried as if from before).
		TakeCar();
		Appodeal.shownTypes.Clear();
		PlayerScript.additionalTime = 395 - Time.time;
		Host.Run(6);
		Assert.Empty(Appodeal.shownTypes);
		Assert.StartsWith("06:4", ps.currentTimeText.text);
	}
}
