/*
 * Drives the player car's gameplay side. It starts missions 8 and 18 when enabled, applies
 * speed-tiered damage on hitting buildings, trees, pedestrians or zombies, and updates the
 * speedometer and fuel every 0.25 s. It shares state through the static MissionCarHealth and
 * CarController._CanDriveFuel. Start fills carControl, which the collision and update code depend
 * on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityStandardAssets.Vehicles.Car;

public class CarPlayerScript : MonoBehaviour
{
    /// <summary>
    /// Set to 100 when mission 8 or 18 is taken, then reduced by building and tree hits while this
    /// car carries one of those missions.
    /// </summary>
    public static int MissionCarHealth = 0;

    [HideInInspector]
    public Slider _CarFuelSlider;
    /// <summary>
    /// Fuel in slider units; FuelIndicator drains it and clamps it at 0.
    /// </summary>
    public float _fuelQuantity = 0.8f;
    public float multyCoefSpendFuel = 0.5f;

    public CarScript carNavScript;
	private float timeCollision;
	
	private AudioSource carStrike;
	public GameObject door;
    public Text carSppedText;
	
	private CarController carControl;

    public int MissionNumber = 0;

    public Transform speedoMeterNeedle_texture; 
	
	private GameObject player;
	
	/// <summary>
	/// Stops the mission from being started again each time the object is re-enabled.
	/// </summary>
	private bool isTakenMission = false;
	
	float time;
    private float lastTimeShowMessage;

    void Start ()
    {
		carStrike=GetComponent<AudioSource>();
		carControl=gameObject.GetComponent<CarController>();
		player = GameObject.Find ("MainPlayer");
    }

    void OnEnable()
    {
        // Only mission numbers 8 and 18 act here; other positive numbers pass this check but
        // change nothing.
        if (carNavScript._IsReadyForGanged && MissionNumber > 0 && isTakenMission == false)
        {
            if (MissionNumber == 8)
            {
                GameControllerScript mainGameScr = GameObject.Find("GameController").GetComponent<GameControllerScript>();
                mainGameScr.SetNextWayPoint(10);
                isTakenMission = true;
                MissionCarHealth = 100;
            }
            if (MissionNumber == 18)
            {
                GameControllerScript mainGameScr = GameObject.Find("GameController").GetComponent<GameControllerScript>();
                mainGameScr.SetNextWayPoint(26);
                isTakenMission = true;
                MissionCarHealth = 100;
            }
        }
    }

	void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.layer==LayerMask.NameToLayer("Building") || other.gameObject.layer == LayerMask.NameToLayer("Tree"))
        {
			// The 0.4 s cooldown is shared by all three collision branches, so a single contact
			// cannot deal damage every physics step.
			if(timeCollision+0.4f<Time.time)
            {
				int hpDamage=10;
				// CurrentSpeed*1.5 is the displayed speed; for example, CurrentSpeed 50 gives 75,
				// which is over 70, so the damage is 20.
				if(carControl.CurrentSpeed*3f/2f>70)
                {
					hpDamage=20;
				}
				else if(carControl.CurrentSpeed*3f/2f>50){
					hpDamage=10;
				}
				else if(carControl.CurrentSpeed*3f/2f>35){
					hpDamage=5;
				}	
				StartCoroutine(carNavScript.SetDamageByOtherCar(other,hpDamage,false,false )); 
				timeCollision=Time.time;
				carStrike.Play();

                // Only missions 8 and 18 take the damage off the shared mission-car health.
                if (MissionNumber == 8)
                {
                    MissionCarHealth -= hpDamage;
                }
                else if (MissionNumber == 18)
                {
                    MissionCarHealth -= hpDamage;
                }
            }
		}
		else if(other.gameObject.layer==LayerMask.NameToLayer("PeopleWalking"))
        {
			if(timeCollision+0.4f<Time.time)
            {
                timeCollision = Time.time;
                int hpDamage = 10;
				float dist=100f;
				// For example, CurrentSpeed 40 gives a displayed 60, so the pedestrian takes 70
				// damage and a 200 impulse along the car's forward.
				if(carControl.CurrentSpeed*3f/2f>70)
                {
					hpDamage=100;
					dist=300f;
				}
				else if(carControl.CurrentSpeed*3f/2f>50)
                {
					hpDamage=70;
					dist=200f;
				}
				else if(carControl.CurrentSpeed*3f/2f>30)
                {
					hpDamage=35;
					dist=100f;
				}
				else 
                {
					hpDamage=15;
					dist=50f;
				}
				other.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward*dist,ForceMode.Impulse);
				other.gameObject.GetComponent<WalkinPersonScript>().AccidentByCar(hpDamage);
			}
		}
		else if(other.gameObject.layer==LayerMask.NameToLayer("Zombie"))
        {
			if(timeCollision+0.4f<Time.time)
            {
				timeCollision=Time.time;
				int hpDamage=10;
				float dist=100f;
				if(carControl.CurrentSpeed*3f/2f>70){
					hpDamage=100;
					dist=300f;
				}
				else if(carControl.CurrentSpeed*3f/2f>50){
					hpDamage=70;
					dist=200f;
				}
				else if(carControl.CurrentSpeed*3f/2f>30){
					hpDamage=35;
					dist=100f;
				}
				else if(carControl.CurrentSpeed*3f/2f>10){
					hpDamage=15;
					dist=50f;
				}
				else {
					hpDamage=0;
					dist=0f;
				}
				if(hpDamage>0){
					other.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward*dist,ForceMode.Impulse);
					other.gameObject.GetComponent<ZombieScript>().AccidentByCar(hpDamage);
				}
			}
		}
	}

	void Update ()
    {
		// Throttles HUD and fuel work to every 0.25 s, so fuel drains per tick, not per frame.
		if(time+0.25f<Time.time){
            if(_CarFuelSlider != null)
            {
                FuelIndicator();
            }
			time=Time.time;
			if(speedoMeterNeedle_texture != null){
				// The cast applies before the multiply and the division is integer: CurrentSpeed
				// 33.9 gives 33*3/2 = 49, so the needle sits at -83.3. Lerp clamps its input, so
				// speeds above 100 hold the needle at -170.
				float needleAngle = - Mathf.Lerp(0,170,((int)carControl.CurrentSpeed*3/2)/ 100f);
				Quaternion carNeedleAngle = Quaternion.Euler (0, 0, needleAngle);
				speedoMeterNeedle_texture.GetComponent<Image>().rectTransform.rotation = carNeedleAngle;
			    carSppedText.text = ((int)carControl.CurrentSpeed*3/2).ToString();
			}
			else {
				// Without a needle, the unit is appended to the speed text.
				carSppedText.text = ((int)carControl.CurrentSpeed*3/2).ToString() + " km/h";
			}
	
		}
	}

    public void FuelIndicator()
    {
        // The slider shows the value from before this tick's drain.
        if (_fuelQuantity != _CarFuelSlider.value)
        {
            _CarFuelSlider.value = _fuelQuantity;
        }

        // For example, CurrentSpeed 20 with a coefficient of 0.5 drains 0.0005 + 0.003 = 0.0035
        // per tick.
        _fuelQuantity -= 0.0005f + 0.0003f * carControl.CurrentSpeed * multyCoefSpendFuel;

        if (_fuelQuantity <= 0)
        {
            _fuelQuantity = 0;
            CarController._CanDriveFuel = false;
        }
        else
        {
            // Driving is allowed again as soon as the fuel is above 0.
            CarController._CanDriveFuel = true;
            // The low-fuel help appears at most once every 20 s while fuel is at or below 0.25;
            // the player is looked up again if the lookup in Start failed.
            if(_fuelQuantity <= 0.25f && lastTimeShowMessage + 20f < Time.time)
            {
                if(player == null)
                {
                    player = GameObject.Find("MainPlayer");
                }
                if(player != null)
                {
                    PlayerScript mainPlayer = player.GetComponent<PlayerScript>();
                    if(mainPlayer != null)
                    {
                        StartCoroutine(mainPlayer.ShowTextImageMessageHelp(TalkigsScript.GasLowMessage[GameControllerScript._currentLang]));
                        lastTimeShowMessage = Time.time;
                    }
                }
            }
        }
    }
}
