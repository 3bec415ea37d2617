/*
 * Runs one racer, human or AI, on a CharacterController. While unlocked it moves forward with
 * gravity and buffered jumps, and it stays pinned to the lane axis set by the last waypoint
 * trigger through setrotationposPlayer. LooseLife deducts lives through GameManager, then either
 * ends the game or locks the runner and starts a countdown. LateUpdate ends that countdown by
 * respawning the runner at the stored waypoint pose. lockcheckpplayer gates all movement:
 * resetPlayer sets it and StartRunning clears it.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof (AudioSource))]
public class Player : MonoBehaviour {

	public Animator anim ;

	private CharacterController playercontroller;

	public AudioClip screamsound ;
	public AudioClip deathscreamsound ;
	public AudioClip runnersound ;

	private AudioSource[] audiognl;

	public GameObject dieEffect; 

	public Transform startPoint ;

	private float speed =2.0f;
	private float timesrunner = 0.5f ; 
	private float speedjump =5.0f ;
	private float gblgravity = 9.8f;

	/// <summary>
	/// Set once lives run out without revive; Update then does nothing until resetPlayer clears it.
	/// </summary>
	private bool lockdeadth =false; 

	private float timerunnerrest =0f;
	private bool enablerunner ;

	private float speedvertical =0;
	
	private bool enablejumpply=false;
	private bool enablejumpanimation=false;
	private bool effectground=false;

	/// <summary>
	/// Pose stored at the last waypoint, used both as the respawn point and as the lane centre.
	/// </summary>
	private Vector3 positionglobal;
	private Quaternion rotationglobal ;
	
	private int directionplyr =0;

	private GameManager _GameManager;

	private IaGame _IaGame;

	/// <summary>
	/// Movement gate: while true, Update only plays Idle; it starts true.
	/// </summary>
	private bool lockcheckpplayer = true;

	private int currentWayPointIndex;
	private int currentLap = 1;
	private float remainingDistance = 100000f;
	private bool isAi; // check if is an AI
	private int currentRank; // get the ranking

	private bool endedRace;

	/// <summary>
	/// At waypoint 0, lap updates wait until this timer runs out; resetPlayer restarts it, and so
	/// does a loss taken at waypoint 0.
	/// </summary>
	private float lapDetectTimerDefault = 4f;
	private float lapDetectTimer;
	private bool firstLoss = true;

	private bool isShielded;

	private bool isRotatingOnTrigger;

	public GameObject myIndicator;


	/// <summary>
	/// Stuck check: moving less than 1 unit from savedPositionStuck over one window costs a life.
	/// </summary>
	private Vector3 savedPositionStuck;
	private float stuckInPlaceTimerDefault = 5f;
	private float stuckInPlaceTime ;

	private int lostCounter ;


	// Use this for initialization
	void Start () {
		
		_GameManager = FindObjectOfType<GameManager>();
		lapDetectTimer = lapDetectTimerDefault;
		audiognl = GetComponents<AudioSource>();

					playercontroller = GetComponent<CharacterController> ();
						// _IaGame must be set before resetPlayer, which reads the global player
						// settings from it.
						_IaGame = _GameManager.GetComponent<IaGame>();
				
						resetPlayer();
		stuckInPlaceTime = stuckInPlaceTimerDefault;
						
	}

	void LateUpdate() {
		// Example: with timesrunner 0.5 the die effect shows for about half a second, then the
		// runner is placed at the last waypoint pose and moves again without StartRunning.
		if (enablerunner) {
			timerunnerrest-=Time.deltaTime;		
			dieEffect.SetActive(true);
			if(timerunnerrest< 0){
				enablerunner =false;
				transform.rotation=rotationglobal;
				transform.position=positionglobal; 
				// The stuck window after a loss measures from the respawn point.
				savedPositionStuck = positionglobal;
				lockcheckpplayer=false;
				enablejumpply =false;
				dieEffect.SetActive(false);
			}
		}
	}

	// Update is called once per frame
	void Update () {

		lapDetectTimer -= Time.deltaTime;
		if (lockdeadth) {
			if(!anim.GetCurrentAnimatorStateInfo(0).IsName("crouchaction")){
			}
			return;
		}

		if (lockcheckpplayer) {
			PlayAnimation("Idle");
			return;
		}
		
		if (effectground) {
			effectground =false;
		}

		if (!lockcheckpplayer) {
		
			MoveAndJump ();

			// Only at normal time scale, so a paused or slowed game doesn't fill the stuck window.
			if (Time.timeScale == 1)
			{
				stuckInPlaceTime -= Time.deltaTime;
				if (stuckInPlaceTime <= 0f)
				{
					// Example: with the 5 s default, a runner pinned in place for 5 s gets
					// LooseLife with no deduction and no revive offer.
					if (Vector3.Distance(savedPositionStuck, transform.position) < 1f)
					{
						LooseLife(false, 0);
					}
					stuckInPlaceTime = stuckInPlaceTimerDefault;
					savedPositionStuck = transform.position;
				}
			}
			
		}
		
	}


	public void SetStuckInPlaceTimer(float newStuckTimer)
	{
		stuckInPlaceTimerDefault = newStuckTimer;

	}

	void MoveAndJump(){
		
	

		Vector3 velocity = transform.forward * speed;
		
		if (playercontroller.isGrounded) {
			if(anim.GetCurrentAnimatorStateInfo(0).IsName("JumpLoop")) {
				PlayAnimation("JumpEnd");
			} else if(anim.GetCurrentAnimatorStateInfo(0).IsName("Idle")) {
				PlayAnimation("Run");
			}
			
			if(!audiognl[0].isPlaying && runnersound!=null && GameData.sharedInstance.GetSoundONOFF()) {
				audiognl[0].clip = runnersound;
				audiognl[0].Play();
			}

			// Vertical speed resets on ground, then a pending jump replaces it with speedjump;
			// clearing the flag makes one request give one jump.
			speedvertical =0;
			enablejumpanimation =false;


			if(enablejumpply){
				speedvertical =speedjump;
				enablejumpanimation =true;

				if(!anim.GetCurrentAnimatorStateInfo(0).IsName("jumpaction")){
					PlayAnimation("Jump");
				}

			
			
				enablejumpply=false;
			}		
		}
		
		// Gravity also applies on ground, so grounded frames still push slightly down. Example:
		// with speedjump 5 and gravity 9.8, the runner rises for about 0.51 s.
		speedvertical -= gblgravity* Time.deltaTime;
		velocity.y= speedvertical;
		
		playercontroller.Move(velocity*Time.deltaTime);

		// Skipped while the lane lerp runs, or it would snap the runner onto the lane at once.
		if(!isRotatingOnTrigger)
		{
			CenterPositionPlatform();
		}
		
	}

	private void CenterPositionPlatform()
	{
		Vector3 newpos =Vector3.zero;
		
		switch(directionplyr){
		case 0:
			
			newpos = new Vector3(positionglobal.x, transform.position.y, transform.position.z);
			transform.position = newpos;
			break;
		case 1:
			
			newpos = new Vector3(transform.position.x, transform.position.y, positionglobal.z);
			transform.position = newpos;
			break;
		case 2:
			
			newpos = new Vector3(positionglobal.x, transform.position.y, transform.position.z);
			transform.position = newpos;
			break;
		case 3:
			
			newpos = new Vector3(transform.position.x, transform.position.y, positionglobal.z);
			transform.position = newpos;
			break;
		default:break;
		}
	}

	void PlayAnimation(string animationName) {
		switch(animationName) {
		case "Idle":
			anim.SetBool("Run", false);
			anim.Play("Idle");
			break;
		case "Run":
			anim.SetBool("Run", true);
			break;
		case "Jump":
			anim.SetTrigger("Jump");
			break;
		case "JumpEnd":
			anim.SetTrigger("JumpEnd");
			break;
		}
	}


	public void enableRunnerplayer(bool bvalue){
		timerunnerrest=timesrunner;
		if(bvalue){
			enablerunner=true;
		}else{
			enablerunner=false;
		}
		
	}

	public int GetLostCounter()
	{
		return lostCounter;
	}

	public void LooseLife(bool isShowRevive = true, int lifeToDetuctCount = 1)
	{
		stuckInPlaceTime = stuckInPlaceTimerDefault;
		savedPositionStuck = Vector3.zero;

		if (firstLoss)
		{
			if (currentWayPointIndex == 0)
			{
				firstLoss = false;
				_GameManager.FirstIndexManualReset(this);
			}
		}

		speedvertical = 0f;
		if (currentWayPointIndex == 0)
		{
			lapDetectTimer = lapDetectTimerDefault;
		}
		// An already locked runner, for example one mid-respawn, stops here, so a second countdown
		// can't start.
		if (lockcheckpplayer)
			return;
		if (screamsound != null && GameData.sharedInstance.GetSoundONOFF())
		{
			audiognl[1].clip = screamsound;
			audiognl[1].Play();
		}
		enablejumpply = false;
		enablejumpanimation = false;
		if (gameObject.layer != LayerMask.NameToLayer("AI"))
		{
			lostCounter++;

			_GameManager.ModifeLife(-lifeToDetuctCount);		
			if (_GameManager.GetCurrentLifeCounter() <= 0) {
				// With revive, one life is given back and game over runs with revive; without, one
				// more is taken and the runner is locked as dead.
				if (isShowRevive)
				{
					_GameManager.ModifeLife(1);
					_GameManager.GameOver(true);
				} else
				{
					_GameManager.ModifeLife(-1);
					lockdeadth = true;
					stopWalksound();
				}
			}
		}

		// Dead runners end the game with no respawn; every other runner is locked and gets the
		// timed respawn.
		if (lockdeadth)
		{
			if (deathscreamsound != null && GameData.sharedInstance.GetSoundONOFF())
			{
				audiognl[1].clip = deathscreamsound;
				audiognl[1].Play();
			}

			_GameManager.GameOver(isShowRevive);
		
			return;
		

		} else
		{
			lockcheckpplayer = true;
			enableRunnerplayer(true);
		}
	}	

	public void ReviveMe()
	{
		// Runs the respawn path with no deduction and no revive offer, then shields the runner
		// from obstacle hits for 2 seconds.
		LooseLife(false, 0);
		isShielded = true;
		Invoke("RemoveShield", 2f);
	}

	void RemoveShield()
	{
		isShielded = false;
	}

	public bool GetIsShielded()
	{
		return isShielded;
	}
	
	public void resetPlayer(){
		lapDetectTimer = lapDetectTimerDefault;

		PlayAnimation("Idle");
		
		Global.stglobalplayer globalply=  _IaGame.getglobalPlayer ();
		speed=globalply.speedrunner;
		speedjump =globalply.speedjump;
		rotationglobal= globalply.rotationply;
		positionglobal = startPoint.position;
		transform.rotation=rotationglobal;
		transform.position = startPoint.position;
		timesrunner =globalply.timesrunner;
		
		
		directionplyr=0;
		
		enablejumpply=false;
		// Keeps the runner locked at the start until StartRunning, and cancels any pending
		// respawn.
		lockcheckpplayer=true;
		lockdeadth=false;
		
		enabled = true;
		
		speedvertical = 0;
		
		enableRunnerplayer(false);	
	}

	public void StartRunning()
	{
		savedPositionStuck = transform.position;
		PlayAnimation("Run");
		lockcheckpplayer = false;
	}

	public void FinishedRace() {
		// The race counts as ended at once, but the runner keeps moving for 0.7 s before it locks
		// in Idle.
		Invoke("LockPlayerDelayedFinish", 0.7f);
		endedRace = true;
	}

	private void LockPlayerDelayedFinish(){
		PlayAnimation("Idle");
		lockcheckpplayer =true;
	}
	
	public void stopWalksound(){


		if(runnersound!=null && audiognl[0].isPlaying){
			audiognl[0].Stop();
		}

		
	}
	
	public void setrotationposPlayer(Quaternion rotationply,Vector3 positionply,int idirection, int wayPointIndex){
		transform.rotation = rotationply;
		// Cancels any earlier lane lerp so two never pull on one axis; the rotation is instant and
		// the position eases in.
		StopAllCoroutines();
		StartCoroutine(LerpRotationOnTrigger(positionply, idirection));
		rotationglobal= rotationply;
		positionglobal = positionply;
		directionplyr = idirection;
		SetCurrentWayPointIndex(wayPointIndex);
	}

	IEnumerator LerpRotationOnTrigger(Vector3 destination, int direction)
	{
		isRotatingOnTrigger = true;
		float lerpingSpeed;
		if (isAi)
		{
			lerpingSpeed = 5f;
		} else
		{
			lerpingSpeed = 5f;
		}

		// Each frame closes deltaTime times 5 of the remaining lane gap. Example: at 60 fps a 0.5
		// gap becomes about 0.46 after one frame, and the loop stops once the gap is under 0.01.
		if (direction == 0 || direction == 2)
		{
			while (Mathf.Abs(transform.position.x - destination.x) >= 0.01)
			{
				Vector3 newPosition = transform.position;

				newPosition.x = Mathf.Lerp(transform.position.x, destination.x, Time.deltaTime * lerpingSpeed);

				transform.position = newPosition;
				
				yield return null;
			}

		} else if (direction == 1 || direction == 3)
		{
			while (Mathf.Abs(transform.position.z - destination.z) >= 0.01)
			{
				Vector3 newPosition = transform.position;
				newPosition.z = Mathf.Lerp (transform.position.z, destination.z, Time.deltaTime * lerpingSpeed);
				transform.position = newPosition;
				yield return null;
			}
		}
			isRotatingOnTrigger = false;

		yield return null;
	}

	public void InitFirstWayPoint(Quaternion rotationply, Vector3 positionply)
	{
		setrotationposPlayer(rotationply, positionply, 0, 0);
	}
	
	public void Jump() {
		// Accepted only when not rising and unlocked; while falling, the request waits for the
		// next grounded frame unless a respawn clears it.
		if (speedvertical <= 0.0f && !lockcheckpplayer)
		{
			enablejumpply = true;
		}
	}

	public void HitCoin()
	{
		_GameManager.CollectedCoin();
		
	}

	public void HitLife()
	{
		_GameManager.ModifeLife(1);
	}

	public bool GetCanUpdateLap()
	{
		// Example: right after a reset at waypoint 0 this is false for the 4 s default; at any
		// other waypoint it is true.
		if (lapDetectTimer <= 0 || currentWayPointIndex != 0)
		{
			return true;
		}
		return false;
	}
	public void SetCurrentLap(int newLap)
	{
		currentLap = newLap;
	}
	public int GetCurrentLap()
	{
		return currentLap;
	}

	public void SetRemainingDistance(float newDistance)
	{
		remainingDistance = newDistance;
	}
	public float GetRemainingDistance()
	{
		return remainingDistance;
	}
	public void SetCurrentWayPointIndex(int newIndex)
	{
		currentWayPointIndex = newIndex;
	}
	public int GetCurrentWayPointIndex()
	{
		return currentWayPointIndex;
	}
	public void SetIsAI(bool newIsAI)
	{
		isAi = newIsAI;
	}
	public bool GetIsAI()
	{
		return isAi;
	}
	public void SetCurrentRank(int newRank)
	{
		currentRank = newRank;
	}
	public int GetCurrentRank()
	{
		return currentRank;
	}
	public bool GetIsFinishedRace()
	{
		return endedRace;
	}

	public void ShowHint(string hintName)
	{
		_GameManager.ShowHint(hintName);
	}

	public void ShowHideIndicator(bool isShow)
	{
		myIndicator.SetActive(isShow);
	}
}
