/*
 * Runs one enemy of several kinds, chosen by typeEnemy. The enemy waits until the right camera
 * edge comes within 1.88 units, then walks through the Prime31 CharacterController2D and turns at
 * ledges or bricks found by probes, while Enemy4 moves and shoots from coroutines instead. The
 * death methods add score, play animations and start coroutines by decoded name. enemyDie is the
 * shared flag that halts Update's movement, and Enemy2 toggles it to switch between a stopped
 * state and a fast-running one.
 */
using UnityEngine;
using System.Collections;
using Prime31;
using System.Collections.Generic;
using PriraDor;

public class EnemyController : MonoBehaviour {
	public TypeEnemy typeEnemy; 
	/// <summary>
	/// When set, Update also turns the enemy at ledges, using a downward probe ahead of it.
	/// </summary>
	public bool enemyCanDoiHuong;
	public float gravity = -25f;
	public float runSpeed = 6.8f;
	public float groundDamping = 20f; 
	public float inAirDamping = 5f;
	/// <summary>
	/// A debounce for Enemy2Die: cleared on each accepted hit and set back to true by EnemyRuaReady
	/// after 0.18 s.
	/// </summary>
	public bool enemyRuaReady = true;
	[HideInInspector]
	public float normalizedHorizontalSpeed = 0;
	
	
	private CharacterController2D _controller;
	private tk2dSpriteAnimator _animator;
	private RaycastHit2D _lastControllerColliderHit;
	private Vector3 _velocity;

	private float postCamera_StartRun;
	private float postCamera_EnemyOutX;
	private float postCamera_EnemyOutY;
	private bool startRun = false;
	/// <summary>
	/// Halts all movement in Update while true. It does not by itself remove the object.
	/// </summary>
	public bool enemyDie;
	public float numScoreEnemyDie;
	/// <summary>
	/// True while an Enemy2 is in its fast-running state, which is the only time touching another
	/// enemy kills that enemy.
	/// </summary>
	private bool enemyRuaRunning = false;
	private bool enemyRuaIsVer2 = false;

	/// <summary>
	/// The exclusive upper bound for Enemy3's random jump factor.
	/// </summary>
	public int posEnemy3FlyMax = 0;
	public float posEnemy4Max = 0;
	public float posEnemy4Min = 0;

	private bool enemy4Up = true;

	public float posEnemyShootMin = 0;
	public float posEnemyShootMax = 0;

	public  LayerMask groundMask;
	private BoxCollider2D box2d;
	/// <summary>
	/// Probe offsets as fractions of the box width. A positive value puts the probe on the left,
	/// and every turn negates both so the probes stay on the side the enemy faces.
	/// </summary>
	private float revert = 0.38f;
	private float revertBrick = 0.56f;
	public LayerMask groundMaskBrick;


	void Awake () {
		box2d = GetComponent<BoxCollider2D> ();
		postCamera_StartRun = MainScene.Instance.postRightCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x + 0.58f;
		_animator = GetComponent<tk2dSpriteAnimator>();
		_controller = GetComponent<CharacterController2D>();
		
		_controller.onControllerCollidedEvent += onControllerCollider;
		_controller.onTriggerEnterEvent += onTriggerEnterEvent;
		_controller.onTriggerExitEvent += onTriggerExitEvent;
		
		// -0.12 × 6.8 gives a target of about -0.82 units/s, so enemies first head left.
		normalizedHorizontalSpeed = -0.12f;
		StartCoroutine (EncryptManager.getInstance ().decode ("ByYLLBwpOhQQPQAJNjc="));
		// Enemy4 also gets two coroutines started by decoded name. EnemyStartRun never moves this
		// type.
		if (typeEnemy == TypeEnemy.Enemy4)
		{
			StartCoroutine (EncryptManager.getInstance ().decode ("Bi0dNRdyHA4XLgsTMw=="));
			StartCoroutine (EncryptManager.getInstance ().decode ("Bi0dNRdyHBAMORwyECsXNxo="));
		}
	}

	void start(){
	}
	
	
	#region Event Listeners
	
	void onControllerCollider( RaycastHit2D hit )
	{
		if( hit.normal.y == 1f ){
			return;
		}
	}
	
	void onTriggerEnterEvent( Collider2D col )
	{
	}
	
	
	void onTriggerExitEvent( Collider2D col )
	{
	}
	
	#endregion

	void OnTriggerEnter2D(Collider2D col) {
		if(col.CompareTag(EncryptManager.getInstance().decode("ATEROwU="))){
			// Records this enemy on the brick it touches. OnTriggerExit2D clears it again.
			col.gameObject.GetComponent<Brick_Item_Controller>().enemyOnBrick = this.gameObject;
		} else if(col.CompareTag(EncryptManager.getInstance().decode("Bi0dNRc=")) || col.CompareTag(EncryptManager.getInstance().decode("Bi0dNRd0"))){
			if(typeEnemy == TypeEnemy.Enemy2 && enemyRuaRunning){
				SoundManager.EnemyDie();
				col.GetComponent<EnemyController>().EnemyDie_TriggerHead();
			}
		}
	}

	void OnTriggerExit2D(Collider2D col) {
		if(col.CompareTag(EncryptManager.getInstance().decode("ATEROwU="))){
			// Clears the reference only if the brick still points here, so leaving does not erase
			// a later enemy that entered the brick.
			if(col.gameObject.GetComponent<Brick_Item_Controller>().enemyOnBrick == this.gameObject){
				col.gameObject.GetComponent<Brick_Item_Controller>().enemyOnBrick = null;
			}
		}
	}

	void Update () {
		if (!enemyDie) {
			if (!startRun) {
								postCamera_StartRun = MainScene.Instance.postRightCamera.localPosition.x
										+ MainScene.Instance.cameraObj.localPosition.x + 1.88f;
								// With the right edge at 2 and the camera at 10, an enemy at x
								// 13.5 starts once 13.88 ≥ 13.5. From then on it runs every frame.
								if (postCamera_StartRun >= transform.localPosition.x) {
					
					
										EnemyStartRun ();
										startRun = true;
								}
			} else {
								EnemyStartRun ();
								if(enemyCanDoiHuong){
								// Ledge probe: a 0.28-unit downward line placed box width × revert
								// ahead. With a width of 0.5 it sits 0.19 to the left, and finding
								// no ground turns the enemy.
								RaycastHit2D hit = Physics2D.Linecast (new Vector3 (transform.position.x - box2d.size.x * revert, transform.position.y), new Vector3 (transform.position.x - box2d.size.x * revert, transform.position.y - 0.28f), groundMask);
								if(hit.collider == null){
										normalizedHorizontalSpeed = -normalizedHorizontalSpeed;
										transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y,transform.localScale.z);
										revertBrick *= -1;
										revert *= -1;
									}
										
								}
								// Brick probe: a vertical line from 0.28 below to 0.1 above,
								// placed box width × revertBrick ahead. Any groundMaskBrick hit
								// turns the enemy, and if the ledge probe already turned it this
								// frame the two turns cancel.
								RaycastHit2D hitBrick = Physics2D.Linecast (new Vector3 (transform.position.x - box2d.size.x * revertBrick, transform.position.y - 0.28f), new Vector3 (transform.position.x - box2d.size.x * revertBrick, transform.position.y + 0.1f), groundMaskBrick);
								if (hitBrick.collider != null) {
										normalizedHorizontalSpeed = -normalizedHorizontalSpeed;
										transform.localScale = new Vector3 (-transform.localScale.x, transform.localScale.y, transform.localScale.z);
										revertBrick *= -1;
										revert *= -1;
								}
						}
				}
	

	}
	
	IEnumerator DestroyWhenOut(){
		while(true){
			yield return new WaitForSeconds (3.6f);
			// Either condition suffices here: 4.38 behind the left edge, or at or below the
			// camera's y. It only sets enemyDie, which stops movement but leaves the object in the
			// scene.
			postCamera_EnemyOutX = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x - 4.38f;
			postCamera_EnemyOutY = MainScene.Instance.postLeftCamera.localPosition.y + MainScene.Instance.cameraObj.localPosition.y;
			if(postCamera_EnemyOutX >= transform.localPosition.x || postCamera_EnemyOutY >= transform.localPosition.y){
				enemyDie = true;
				break;
			}
		}
	}

	void EnemyStartRun(){
		if (typeEnemy == TypeEnemy.Enemy3) {
			if (_controller.isGrounded) {
				// Int Range excludes its max. With posEnemy3FlyMax 5 the factor is 2, 3 or 4,
				// giving jump speeds from sqrt(50) ≈ 7.07 to sqrt(100) = 10.
				int posEnemy3 = UnityEngine.Random.Range(2,posEnemy3FlyMax);
				_velocity.y = Mathf.Sqrt( posEnemy3 * 1 * -gravity );
			}
		} else if (typeEnemy == TypeEnemy.Enemy1 || typeEnemy == TypeEnemy.Enemy2) {
			if (_controller.isGrounded) {
				// Walkers get no vertical speed on the ground, so they never hop.
				_velocity.y = 0;
			}
		} else {
			// Any other type, including Enemy4, skips controller movement.
			return;
		}

		var smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?
		// Eases toward normalizedHorizontalSpeed × runSpeed, faster when grounded (20) than when
		// airborne (5).
		_velocity.x = Mathf.Lerp(_velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor );

		// apply gravity
		_velocity.y += gravity * Time.deltaTime;

		// just move it ;-)
		_controller.move(_velocity * Time.deltaTime);
		// grab our current _velocity to use as a base for all calculations
		_velocity = _controller.velocity;

	}


	IEnumerator EnemyStartDestroy(){
		yield return new WaitForSeconds(1.1f);
		Destroy(this.gameObject);
	}
	IEnumerator ChangeBoxCollider(){
		yield return new WaitForSeconds (0.31f);
		// Shrinks the first child's collider to a 0.4 × 0.1 strip, 0.128 above its centre.
		transform.GetChild(0).GetComponent<BoxCollider2D>().offset = new Vector2(0,0.128f);
		transform.GetChild(0).GetComponent<BoxCollider2D>().size = new Vector2(0.4f,0.1f);
	}

	/// <summary>
	/// Called from BulletPlayer_Controller's downward probe and by a running Enemy2 on contact.
	/// </summary>
	public void EnemyDie_TriggerHead(){
		enemyDie = true;
		SoundManager.EnemyFly_Die ();
		// Scores 100, 200 or 300 by type, and 300 for Enemy4. Enemy4 also stops its coroutines by
		// name, which reaches only coroutines started with a string.
		if (typeEnemy == TypeEnemy.Enemy1) {
			MainScene.Instance.InstanceTextScore(100,transform.position);
		} else if (typeEnemy == TypeEnemy.Enemy2) {
			MainScene.Instance.InstanceTextScore(200,transform.position);
		} else if (typeEnemy == TypeEnemy.Enemy3) {
			MainScene.Instance.InstanceTextScore( 300,transform.position);
			_animator.Play (EncryptManager.getInstance ().decode ("Bi0dNRd1HAcRPQ=="));
		} else if (typeEnemy == TypeEnemy.Enemy4) {
			MainScene.Instance.InstanceTextScore( 300,transform.position);
			_animator.Play (EncryptManager.getInstance ().decode ("Bi0dNRdyHAcRPQ=="));
			StopCoroutine (EncryptManager.getInstance ().decode ("Bi0dNRdyHA4XLgsTMw=="));
			StopCoroutine (EncryptManager.getInstance ().decode ("Bi0dNRdyHA4XLgsCLDQW"));
		}
		// int.MinValue leaves only layer 31 in the mask, set just before the controller is
		// destroyed.
		_controller.platformMask = int.MinValue;
		transform.GetChild(0).transform.gameObject.SetActive(false);
		GetComponent<BoxCollider2D> ().enabled = false;
		GetComponent<tk2dSprite> ().SortingOrder = 5;
		Destroy (_controller);
		// Hands the body to 2D physics: dynamic with gravity, an upward-right push, an upward
		// velocity of 1 and a clockwise spin, so it tumbles.
		GetComponent<Rigidbody2D> ().isKinematic = false;
		GetComponent<Rigidbody2D> ().gravityScale = 1;
		GetComponent<Rigidbody2D> ().AddForce (new Vector2 (15, 26));
		GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, 1);
		GetComponent<Rigidbody2D> ().AddTorque (-126);
		StartCoroutine (EncryptManager.getInstance ().decode ("Bi0dNRcVNyIKLCojMDcKNxc="));
	}

	public void EnemyDie(bool enemy2Left){
		// Dispatches by type. Only Enemy2 uses the side flag, and a type outside these four is
		// left untouched.
		if (typeEnemy == TypeEnemy.Enemy1) {
			Enemy1Die();
		} else if (typeEnemy == TypeEnemy.Enemy2) {
			Enemy2Die(enemy2Left);
		} else if (typeEnemy == TypeEnemy.Enemy3) {
			Enemy3Die();
		}else if (typeEnemy == TypeEnemy.Enemy4) {
			Enemy4Die();
		}
	}

	public void Enemy1Die(){
		SoundManager.EnemyDie ();
		GetComponent<BoxCollider2D> ().enabled = false;
		transform.GetChild(0).transform.gameObject.SetActive(false);
		enemyDie = true;
		MainScene.Instance.InstanceTextScore(100,transform.position);
		_animator.Play (EncryptManager.getInstance ().decode ("Ji0dNRd3HC4ZKF8ZJyod"));
		StartCoroutine (EncryptManager.getInstance ().decode ("Bi0dNRcVNyIKLCojMDcKNxc="));
	}

	public void Enemy3Die(){
		SoundManager.EnemyFly_Die ();
		GetComponent<BoxCollider2D> ().enabled = false;
		transform.GetChild(0).transform.gameObject.SetActive(false);
		enemyDie = true;
		MainScene.Instance.InstanceTextScore(300,transform.position);
		_animator.Play (EncryptManager.getInstance ().decode ("Bi0dNRd1HAcRPQ=="));
		StartCoroutine (EncryptManager.getInstance ().decode ("Bi0dNRcVNyIKLCojMDcKNxc="));
	}
	
	/// <summary>
	/// Each accepted hit toggles Enemy2. A moving one stops, with a larger child collider and
	/// enemyDie set so Update halts. A stopped one runs at runSpeed 32 toward the side given by
	/// enemy2Left. Hits are ignored while enemyRuaReady is false.
	/// </summary>
	public void Enemy2Die(bool enemy2Left){
		SoundManager.EnemyDie ();
		_animator.Play (EncryptManager.getInstance().decode("Ji0dNRd0HC4ZKF8ZJyod"));
		if (enemyRuaReady) {
			enemyRuaReady = false;
			if (!enemyDie) {
				// Widens the first child's collider to 0.51 × 0.48, 0.1 below its centre, for the
				// stopped state.
				transform.GetChild(0).GetComponent<BoxCollider2D>().offset = new Vector2(0,-0.1f);
				transform.GetChild(0).GetComponent<BoxCollider2D>().size = new Vector2(0.51f,0.48f);
				enemyDie = true;
				enemyRuaRunning = false;
				enemyRuaIsVer2 = true;
			} else if(enemyDie) {
				StartCoroutine (EncryptManager.getInstance ().decode ("ACsZNgkjASwAGwEqLyocPRw="));
				enemyDie = false;
				enemyRuaRunning = true;
				// 32 × 0.12 gives a target of 3.84 units/s, against about 0.82 while walking.
				runSpeed = 32;
				// true forces a leftward (negative) speed and false a rightward one. The sprite
				// and probes flip only when the direction actually changes.
				if(enemy2Left){
					if(normalizedHorizontalSpeed > 0){
						normalizedHorizontalSpeed = -normalizedHorizontalSpeed;
						transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y,transform.localScale.z);
						revertBrick *= -1;
						revert *= -1;
					}
				} else {
					if(normalizedHorizontalSpeed < 0){
						normalizedHorizontalSpeed = -normalizedHorizontalSpeed;
						transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y,transform.localScale.z);
						revertBrick *= -1;
						revert *= -1;
					}
				}
			}
			StartCoroutine (EncryptManager.getInstance ().decode ("Bi0dNRcUNiIqPQ8iOg=="));
		}
	}

	System.Collections.IEnumerator EnemyRuaReady(){
		yield return new WaitForSeconds (0.18f);
		enemyRuaReady = true;
	}

	IEnumerator Enemy4_MoveUp(){
		float posAdd = 0.012f;
		// Records the phase that Enemy4_Shoot checks.
		enemy4Up = true;
		while(true){
			yield return new WaitForSeconds (0.008f);
			// Rises 0.012 per resume until reaching posEnemy4Max, then starts the coroutine named
			// by the decoded string and ends.
			transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y+posAdd, 0);
			if(transform.localPosition.y >= posEnemy4Max){
				StartCoroutine (EncryptManager.getInstance ().decode ("Bi0dNRdyHA4XLgsCLDQW"));
				break;
			}
		}
	}
	
	IEnumerator Enemy4_MoveDown(){
		enemy4Up = false;
		float posAdd = 0.012f;
		while(true){
			yield return new WaitForSeconds (0.008f);
			// Falls in the same steps until posEnemy4Min, then hands over by decoded name.
			transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y-posAdd, 0);
			if(transform.localPosition.y <= posEnemy4Min){
				StartCoroutine (EncryptManager.getInstance ().decode ("Bi0dNRdyHA4XLgsTMw=="));
				break;
			}
		}
	}

	public void Enemy4Die(){
		// Unlike EnemyDie_TriggerHead, the body is not thrown and keeps its controller. It stays
		// in place with its colliders off.
		GetComponent<BoxCollider2D> ().enabled = false;
		StopCoroutine (EncryptManager.getInstance ().decode ("Bi0dNRdyHA4XLgsTMw=="));
		StopCoroutine (EncryptManager.getInstance ().decode ("Bi0dNRdyHA4XLgsCLDQW"));
		transform.GetChild(0).transform.gameObject.SetActive(false);
		enemyDie = true;
		SoundManager.EnemyFly_Die ();
		MainScene.Instance.InstanceTextScore(300,transform.position);
		_animator.Play (EncryptManager.getInstance ().decode ("Bi0dNRdyHAcRPQ=="));
		StartCoroutine (EncryptManager.getInstance ().decode ("Bi0dNRcVNyIKLCojMDcKNxc="));
	}

	IEnumerator Enemy4_StartShoot(){
		while(true){
			yield return new WaitForSeconds (2.2f);
			// The enemy fires only while its height is within [posEnemyShootMin, posEnemyShootMax],
			// after it has started running and while it lives, checked every 2.2 seconds.
			if(transform.localPosition.y >= posEnemyShootMin){
			if(transform.localPosition.y <= posEnemyShootMax){
			if(startRun && !enemyDie){
				// One decoded string serves both as a coroutine name and as an animation clip
				// name.
				StartCoroutine (EncryptManager.getInstance ().decode ("Bi0dNRdyHBAQNwEy"));
				_animator.Play (EncryptManager.getInstance ().decode ("Bi0dNRdyHBAQNwEy"));
				StartCoroutine (EncryptManager.getInstance ().decode ("Bi0dNRdyHAIWMQMnNyoXNigqOg=="));
				}
				}
				}
		}
	}

	System.Collections.IEnumerator Enemy4_Shoot(){
		yield return new WaitForSeconds (0.26f);
		// A death during the wait cancels the shot.
		if (enemyDie) yield break;
		SoundManager.EnemyShoot ();

		GameObject bullet_ins = (GameObject)Instantiate(MainScene.Instance.bulletEnemy4, Vector3.zero, Quaternion.identity);
		Transform bullet_ins_trans = bullet_ins.transform;
		if(enemy4Up == true){
			bullet_ins_trans.localPosition = new Vector3 (this.transform.localPosition.x-0.6f,this.transform.localPosition.y-0.18f , 0);
		} else {
			bullet_ins_trans.localPosition = new Vector3 (this.transform.localPosition.x-0.6f,this.transform.localPosition.y-0.18f, 0);
		}
		// The position is set while the bullet has no parent, and assigning parent afterwards
		// keeps that world position.
		bullet_ins_trans.parent = MainScene.Instance.Ins_Obj_Parent.transform;
	}

	System.Collections.IEnumerator Enemy4_AnimationFly(){
		yield return new WaitForSeconds (0.526f);
		if (enemyDie) yield break;
		_animator.Play (EncryptManager.getInstance ().decode ("Bi0dNRdyHAUUIQ=="));
	}
}
