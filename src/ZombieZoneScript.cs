/*
 * A trigger volume that, when the player's box collider enters, activates every ZombieScript under
 * its parent and records itself as the current zone through a static hash. On exit it clears that
 * hash, stops its sound and stamps the time. GetPointForLaunchZombie picks a random child
 * transform lying within the launch distance band of a given position; zombies use it for
 * respawns.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZombieZoneScript : MonoBehaviour {

	public static int HashCurrentZoneCollider;

	ZombieScript[] _zombList;

	AudioSource zombSound;

	Transform[] _pointLaunchZombieList;


	public static int _ZombieKilledInZoneCount;
	public static float _LastTimeLaunchZombieInZone;


	public static float distanceMinForLaunch=15;
	public static float distanceMaxForLaunch=40;
	
	public static float distanceMinForLaunchByZoneCollider=20;

	float lastTimeActive;
	void Start()
	{
		zombSound=GetComponent<AudioSource>();

		// The result includes this transform at index 0, which is why the point search starts at
		// 1.
		_pointLaunchZombieList=GetComponentsInChildren<Transform>();
		_zombList=transform.parent.GetComponentsInChildren<ZombieScript>();
	}


	public Transform GetPointForLaunchZombie(Vector3 playerPosition)
	{
		List<Transform> pointList=null;

		int count=_pointLaunchZombieList.GetLength(0);

		if(count>0)
		{
			for(int index=1;index<count;index++)
			{
				float distance=Vector3.Distance(_pointLaunchZombieList[index].position,playerPosition);

				// Both bounds are strict: with the defaults 15 and 40, a point exactly 15 away is
				// left out.
				if(distance>distanceMinForLaunch && distance<distanceMaxForLaunch)
				{
					if(pointList==null)
					{
						pointList=new List<Transform>();
					}

					pointList.Add(_pointLaunchZombieList[index]);
				}

			}
		}

		if(pointList!=null && pointList.Count>0)
		{
			int randPoint=Random.Range(0,pointList.Count);
			return pointList[randPoint];
		}
		return null;
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag=="Player" && 
		   (other.ToString().Contains("Box") && !PlayerScript._IsCarControll
		 || other.ToString().Contains("Box") && PlayerScript._IsCarControll))
		{
		   	HashCurrentZoneCollider=gameObject.GetHashCode();


			foreach(ZombieScript z in _zombList)
			{
				// A zombie is moved only if it has walked before, the zone was left more than 10 s
				// ago, and it is over 15 units from the player.
				if(z.isStartPositionChanged && lastTimeActive+10<Time.time && Vector3.Distance(z.transform.position,other.transform.position)>distanceMinForLaunch)
				{
					Transform point=GetPointForLaunchZombie(other.transform.position);
					if(point!=null)
						z.transform.position=point.position;
				}
			
				z.gameObject.SetActive(true);

			}

			zombSound.Play();

			// Resets the shared kill count and relaunch timer, so the first relaunch is not held
			// back.
			_ZombieKilledInZoneCount=0;
			_LastTimeLaunchZombieInZone=0;
		}
	}


	
	void OnTriggerExit(Collider other)
	{

		if(other.gameObject.tag=="Player"  && other.ToString().Contains("Box"))
		{
			HashCurrentZoneCollider=0;

			zombSound.Stop();
			lastTimeActive=Time.time;
		}
		
	}
}
