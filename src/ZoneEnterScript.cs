/*
 * A trigger that, when the player's box collider enters, switches on a list of GameObjects and
 * their direct children. It stamps this zone number on every CarScript and WalkinPersonScript
 * beneath them and gives each person escape points, then switches the list off on exit. Objects
 * tagged PoliceCarZone instead follow PlayerScript._CurrentStar and are active only at three stars
 * or more.
 */
using UnityEngine;

public class ZoneEnterScript : MonoBehaviour {

	public GameObject[] _list;

	bool isInside;

	public int _zoneNumber;

	public GameObject EscapePoints;

	public static int _ZonePlayerCurrentNumber=0;

	public bool _isForEnterSwitchOn=true;

	void SwitchOn(Collider other)
	{

		if(!isInside)
		{

			for(int index=0;index<_list.GetLength(0);index++)
			{

				if(_list[index].tag=="PoliceCarZone")
				{
					// On entry, police zones are only ever turned on; below three stars they are
					// left as they were.
					if(PlayerScript._CurrentStar>=3)
					{
						_list[index].SetActive(true);
					}
				}
				else
				{
					_list[index].SetActive(true);

					for(int childIndex=0;childIndex<_list[index].transform.childCount;childIndex++)
					{
						_list[index].transform.GetChild(childIndex).gameObject.SetActive(true);
					}

					CarScript[] cars=_list[index].GetComponentsInChildren<CarScript>();
					if(cars!=null)
					{
						foreach(CarScript car in cars)
						{
							car._ZoneNumber=_zoneNumber;
						}
					}

					WalkinPersonScript[] persons=_list[index].GetComponentsInChildren<WalkinPersonScript>();
					if(persons!=null)
					{
						foreach(WalkinPersonScript person in persons)
						{
							person._ZoneNumber=_zoneNumber;

							if(EscapePoints!=null)
							{
								// Each person receives the escape root's own transform together
								// with all of its descendants.
								person.pointsForEscape=EscapePoints.GetComponentsInChildren<Transform>();
							}
						}
					}
				}
			}

			isInside=true;
			// A static record of the player's latest zone; exit does not reset it.
			_ZonePlayerCurrentNumber=_zoneNumber;
		}


	}



	void SwitchOff(Collider other)
	{

		for(int index=0;index<_list.GetLength(0);index++)
		{
			if(_list[index].tag=="PoliceCarZone")
			{
				if(PlayerScript._CurrentStar>=3)
				{
					_list[index].SetActive(true);
				}
				else
				{
					_list[index].SetActive(false);
				}
			}
			else
			{
				_list[index].SetActive(false);

				for(int childIndex=0;childIndex<_list[index].transform.childCount;childIndex++)
				{
					_list[index].transform.GetChild(childIndex).gameObject.SetActive(false);
				}
			}
		}

		
		// Needs an object named MainPlayer with a PlayerScript; its audio is stopped on every
		// exit.
		GameObject.Find("MainPlayer").GetComponent<PlayerScript>().StopAllAudio();

		
	}

	void OnTriggerEnter(Collider other)
	{

		if(other.gameObject.tag!="Player"
		   || !other.ToString().Contains("Box"))
			return;

		// SwitchOn also sets isInside, and this guard stops repeated enter events from activating
		// the list again.
		if(!isInside )
		{
			SwitchOn(other);
			isInside=true;
		}

	}


	void OnTriggerExit(Collider other)
	{

		if(other.gameObject.tag!="Player"
		   || !other.ToString().Contains("Box"))
			return;

		if(isInside)
		{
			isInside=false;
			
			SwitchOff(other);
		}
		
		
	}
}
