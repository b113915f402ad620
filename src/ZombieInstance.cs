using UnityEngine;

[RequireComponent(typeof (CapsuleCollider))]
[RequireComponent(typeof (NavMeshAgent))]
[RequireComponent(typeof (Animator))]

public class ZombieInstance: MonoBehaviour{
	public float hp=100f;
	public float damage=20.25f;
	public float bodieRemovalTime=10.00f;
	public float moveSpeed=2.00f;//moving speed
	public float fieldOfView =45f;
	public float viewDistance=5f;
	public string playerTag="Player";
	public string bodiesTag="DeadPlayer";
	public float playerSearchInterval=1f;
	public float minChase=5f;//minimum chase interval
	public float maxChase=10f;//maximum chase interval
	public float minWander=5f;//minimum wander interval
	public float maxWander=20f;//maximum wander interval
	public bool  canRun=false; //Set to false by default
	public bool  eatBodies=false;//Will the zombies eat other zombies/or player when he dies
	public Transform zombieHead;//to emit ray from. Usually something around the eyes of the zombie
	public LayerMask checkLayers;//Layers to check.
	
	private AudioSource SNDSource;
	public AudioClip[] audioClips = new AudioClip[4];
	private float lastCheck=-10f;
	
	private bool playerChase=false;
	private float lastChaseInterval=-10f;
	private float lastWander=-10f;
	private bool wandering=false;
	private bool eatingBodie=false;
	private Vector3 lastKnownPos=Vector3.zero;
	
	private NavMeshAgent agent;
	private Animator Anim;
	private Transform player;
	private Transform wanderManager;
	
	/// <summary>
	/// Requires an AudioSource on zombieHead and an object tagged "wanderManager" in the scene, or
	/// Start throws.
	/// </summary>
	void Start () {
		agent=GetComponent<NavMeshAgent>(); 
		Anim=GetComponent<Animator>();
		SNDSource=zombieHead.GetComponent<AudioSource>();
		wanderManager=GameObject.FindWithTag("wanderManager").transform;
		agent.speed=moveSpeed;
		// High acceleration and turn rate make the agent reach moveSpeed almost at once, e.g.
		// speed 2 gives acceleration 80.
		agent.acceleration=moveSpeed*40;
		agent.angularSpeed=999f;
		// audioClips must hold at least four entries: 0 idle, 1 detect, 2 wander, 3 eating.
		resetZombie();
	}
	
	void Update () {		
		//resume any state if currently in spawn state
		if (Anim.GetCurrentAnimatorStateInfo(0).IsName("Spawn")){ return;} // resume any state if currently in spawn state.
		//Handles what will happen once enemy dies, respawns or changes state to passive.
		if(player==null){//if nothing is found, look for new target
			// A lost body target leaves the eating state set, so clear it before searching again.
			if(eatingBodie){//if was chasing body, reset
				resetZombie();
			}
			GameObject findPlayer = GameObject.FindWithTag(playerTag);
			GameObject findBodie = GameObject.FindWithTag(bodiesTag);
			// Objects whose name contains "Clone" are never taken as the player, even when tagged
			// so.
			if(findPlayer != null && !findPlayer.name.Contains("Clone")){ //get player first
				player=findPlayer.transform;
			}
			else if(eatBodies && findBodie!=null){ //No player around, look for bodies to eat
				player=findBodie.transform; //set the chasing target to dead body
				eatingBodie=true;
				followBodie();
			}
			else {//no player, no body, then stop and wander around
				doWanderFunctions();
				if(findPlayer != null && findPlayer.name.Contains("Clone")) {//in case spawn point does not get destroyed, destroy it here.
					Destroy(findPlayer);
				}
				return;
			}
		}
		
		/*OPTIONS SEARCH FOR SOMETHING NEW*/
		//Time to wait for new check if enemy is not chasing
		if(Time.time>lastCheck){
			checkView();
			lastCheck=Time.time+playerSearchInterval; 
		}
		//responsible for tracking the player once he got within enemy view
		if(!eatingBodie){//CHASING PLAYER
			if(playerChase && Anim.GetBool("isChasing")){
				// Once the chase window expires, head for the last seen position instead of the
				// live one.
				if (Time.time>lastChaseInterval){//if time for chase passed look for player
					gotoLastKnown();
				}
				else {
					chasePlayer();
				}
			}
			AnimatorStateInfo tempAnimS= Anim.GetCurrentAnimatorStateInfo(0);//see if attacking
			// Start an attack only once, on reaching the path end, and drop the chase flag so it
			// is not retriggered.
			if (!tempAnimS.IsName("Attack") && playerChase && reachedPathEnd()) { //attack only if not already attacking
				Anim.SetTrigger("doAttack");
				Anim.SetBool("isIdle",false);
				Anim.SetBool("isChasing",false);
				playerChase=false;
			}
			// Damage is applied every frame past 30% of the Attack clip, not once per swing.
			if(tempAnimS.IsName("Attack") && tempAnimS.normalizedTime>0.30f){ //do damage
				chasePlayer();//appear to face player
				Attack();//do the damage
			}
		}
		else {//if chasing dead bodies
			if(reachedPathEnd()){//if reached bodie, start eating animation
				startEating();
			}
			else {
				followBodie();
			}
		}
		//Responsble for wandering if enemy did not find player or dead body to chase, or there are no bodies, or destroied/missing player
		if(wandering){
			if(reachedPathEnd()){//if reached wander destination, reset to idle
				resetZombie();
			}
			if(Time.time>lastWander){
				// The wanderManager is expected to reply by calling setNewWanderPos through
				// SendMessage, which also pushes lastWander forward.
				wanderManager.SendMessage("getNewPos",this.gameObject);
			}
		}	
	}
	/*METHODS*/
	private void checkView(){
		RaycastHit hit;
		hit=new RaycastHit();
		Vector3 dir=player.position-zombieHead.position; //direction to player
		if(Vector3.Angle(dir,zombieHead.forward) < fieldOfView){//see if you can find it in the view first
			if(Physics.Raycast(zombieHead.position,dir,out hit,viewDistance,checkLayers)){ 
				if (hit.collider.tag==playerTag){
					chasePlayer();
					// Chase lasts a random span in [minChase, maxChase] seconds from now.
					lastChaseInterval=Time.time+Random.Range(minChase,maxChase);
				}
			}
		}
		else {//it is not in the view, but may be sorounding.
			if (meleeDistance()) {
				chasePlayer();
				lastChaseInterval=Time.time+Random.Range(minChase,maxChase);
			}
		}
	}
	private void gotoLastKnown(){
		Anim.SetBool("isChasing",true);
		if(canRun){Anim.SetBool("isRunning",true);}
		Anim.SetBool("isIdle",false);
		playerChase=true;
		agent.SetDestination(lastKnownPos);
		agent.Resume();
		// Setting wandering lets the wander code reset to idle once the last known spot is
		// reached.
		wandering=true;
		eatingBodie=false;
	}
	private void chasePlayer(){
		Anim.SetBool("isChasing",true);
		if(canRun){Anim.SetBool("isRunning",true);}
		Anim.SetBool("isIdle",false);
		playerChase=true;
		agent.SetDestination(player.position);
		lastKnownPos=player.position;
		agent.Resume();
		wandering=false;
		eatingBodie=false;
		playSound(audioClips[1]/* detect*/,false, false, true, true);
	}
	private void stopChase(){
		Anim.SetBool("isChasing",false);
		if(canRun){Anim.SetBool("isRunning",false);}
		Anim.SetBool("isIdle",true);
		playerChase=false;
		agent.Stop();
		wandering=false;
		eatingBodie=false;
	}
	private void resetZombie(){
		Anim.SetBool("isIdle",true);
		Anim.SetBool("isChasing",false);
		Anim.SetBool("isEating",false);
		if(canRun){Anim.SetBool("isRunning",false);}
		playerChase=false;
		agent.Stop();
		wandering=true;
		eatingBodie=false;
		playSound(audioClips[0]/* idle*/,false, false, true, true);
	}
	private void startEating(){
		Anim.SetBool("isChasing",false);
		if(canRun){Anim.SetBool("isRunning",false);}
		Anim.SetBool("isIdle",false);
		Anim.SetBool("isEating",true);
		playerChase=false;
		agent.SetDestination(player.position);
		// The destination is set before stopping so the agent faces and stays at the body.
		agent.Stop();
		wandering=false;
		eatingBodie=true;
		playSound(audioClips[3]/* eating*/,true, true, false, true);
	}
	private void followBodie(){
		Anim.SetBool("isChasing",true);
		if(canRun){Anim.SetBool("isRunning",true);}
		Anim.SetBool("isIdle",false);
		Anim.SetBool("isEating",false);
		playerChase=false;
		agent.SetDestination(player.position);
		agent.Resume();	
		wandering=false;
		eatingBodie=true;
		SNDSource.Stop();
	}
	private void setNewWanderPos(Vector3 targetPos){
		Anim.SetBool("isIdle",false);
		Anim.SetBool("isChasing",true);
		if(canRun){Anim.SetBool("isRunning",true);}
		playerChase=false;
		agent.SetDestination(targetPos);
		agent.Resume();
		lastWander=Time.time+Random.Range(minWander,maxWander);
		playSound(audioClips[2]/* wander*/,false, false, true, true);
	}
	
	/// <summary>
	/// Skips playback if the same clip is already playing, or, with checkSameClip, if it is loaded
	/// but stopped. This keeps one-shot clips from restarting each frame.
	/// </summary>
	private void playSound(AudioClip sound, bool loop, bool randomStart=false, bool checkSameClip=false, bool isPlayingCheck=false){
		if (checkSameClip && SNDSource.clip==sound && !SNDSource.isPlaying){
			return;
		} 
		if (isPlayingCheck && SNDSource.clip==sound && SNDSource.isPlaying){
			return;
		} 
		SNDSource.clip=sound;
		SNDSource.loop=loop;
		if (randomStart){ 
			SNDSource.time=Random.Range(0.00f,sound.length);
		}
		SNDSource.Play();
	}
	
	private void doWanderFunctions(){
		if(wandering){
			if(reachedPathEnd()){//if reached wander destination, reset to idle
				resetZombie();
			}
			if(Time.time>lastWander){
				wanderManager.SendMessage("getNewPos",this.gameObject);
			}
		}
	}
	
	private void Attack(){
		if (!meleeDistance()){return;}
		agent.updateRotation=false;
		// Auto-rotation is turned off only while the turn toward the destination is applied by
		// hand.
		transform.rotation=Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(agent.destination - transform.position, transform.up), 7 * Time.deltaTime); //face the player
		agent.updateRotation=true;
		player.SendMessage("Damage",damage);
	}
	
	/// <summary>
	/// Reached by SendMessage from bullets. Any hit makes the zombie chase its current target. At
	/// zero or below it untags itself, sends ActivateR, disables animator, agent, collider and this
	/// script, and leaves the body until bodieRemovalTime.
	/// </summary>
	private void Damage(float dmg){
		hp-=dmg;
		if(player!=null){
			chasePlayer();
		}
		if(hp<0 || hp==0){
			tag="Untagged";
			BroadcastMessage("ActivateR",SendMessageOptions.RequireReceiver);
			Anim.enabled=false;
			agent.enabled=false;
			GetComponent<Collider>().enabled=false;
			Destroy(gameObject,bodieRemovalTime); 
			enabled=false;
		}
	}
	
	/// <summary>
	/// Both inner branches return true, so this is true whenever no path is pending and the
	/// remaining distance is within stoppingDistance.
	/// </summary>
	private bool reachedPathEnd(){ //check if reached end of the path
		if(!agent.pathPending){
			if(agent.remainingDistance<=agent.stoppingDistance){//check if current path has ended
				if(!agent.hasPath || agent.velocity.sqrMagnitude==0f){
					return true;
				}
				return true;
			}
		}
		return false;
	}
	
	private bool meleeDistance () {
		if (Vector3.Distance(transform.position,player.position)<1.2f){
			return true;
		}
		return false;
	}
	
}
