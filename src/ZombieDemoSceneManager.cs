using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

[RequireComponent(typeof(WanderingManager))]
public class ZombieDemoSceneManager : MonoBehaviour 
{
	/// <summary>
	/// Holds only zombies spawned by this manager; entries turn null once Unity destroys them.
	/// </summary>
	ArrayList Zombies = new  ArrayList();
	 
	public GameObject[] ZombiePrefabs;
	public int maxZombies = 7;
	public float spawnInterval = 5f;
	public string zombiesTag = "Zombie";
	public string playerTag = "Player";
	public GameObject parentForAllZombies;

	GameObject player;
	bool loaded;

	/// <summary>
	/// Starts negative so the first LateUpdate spawns immediately.
	/// </summary>
	float lastTime = -10f;

	WanderingManager manager;

	

	// Use this for initialization
	void Start () 
	{
		manager = GetComponent<WanderingManager> ();
		findPlayer ();
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		// This stays true for every frame once the player is gone, so a Restart coroutine is
		// started on each frame.
		if(player == null && loaded)
		{
			StartCoroutine(Restart());
		}

		// Runs at most once per spawnInterval; each tick spawns or drops at most one zombie.
		if (Time.time > lastTime) 
		{
			// Removing zombies 
			for (int i = 0; i < Zombies.Count; i++) 
			{
				// A destroyed GameObject compares equal to null, so dead zombies are removed here;
				// i-- keeps the loop from skipping the next entry.
				if ((Zombies[i] as GameObject) == null) 
				{
					Zombies.RemoveAt(i);
					i--;
				}
			}
			
			//Depending on zombies number, remove one, add one or leave it constant
			if (Zombies.Count > maxZombies) 
			{
				// Only forgets the last entry; that zombie stays in the scene but is no longer
				// counted.
				Zombies.RemoveAt(Zombies.Count - 1);
			}
			else if (Zombies.Count < maxZombies) 
			{
				// Needs at least one wandering point and one prefab; an empty array makes the
				// index throw.
				Transform TmpWanderingPoint = manager.wanderingPoints[Random.Range(0, manager.wanderingPoints.Length)];

				//Random zombie from zombie prefabs is spawning at the spawn point with random Rotation
				GameObject zombie = Instantiate (ZombiePrefabs[Random.Range(0, ZombiePrefabs.Length)], TmpWanderingPoint.position, TmpWanderingPoint.rotation * Quaternion.Euler (0, Random.Range (0f ,180f), 0));
				Zombies.Add (zombie);
				zombie.transform.parent = parentForAllZombies.transform;
			}
			
			lastTime = Time.time + spawnInterval;
		}
	}

	void findPlayer()
	{
		GameObject temp = GameObject.FindWithTag (playerTag);

		// A player whose name contains "Clone" is destroyed and the search repeats until a player
		// without it is found or none is left.
		if (temp != null && !temp.name.Contains ("Clone")) 
		{
			//find player and make restart player check boolean
			player = temp;
			loaded = true;
		}
		else if(temp != null && temp.name.Contains("Clone"))
		{
			//check if player object is a clone, if it is destroy it and search again
			// Destroy only acts at the end of the frame; switched off, the clone is not found again.
			temp.SetActive(false);
			Destroy(temp);
			retrySearch();
		}
	}

	void retrySearch()
	{
		findPlayer ();
	}

	/// <summary>
	/// Reloads the active scene 10 seconds after the player is lost.
	/// </summary>
	IEnumerator Restart()
	{
		yield return new WaitForSeconds (10);
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex);
	}
}
