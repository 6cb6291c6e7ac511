/*
 * Drives a player projectile that hops along through the Prime31 CharacterController2D, kills the
 * enemies it comes down on, and removes itself on certain tags, on bulletDoiHuong colliders or on
 * repeated brick contact. Each Update first moves it. It then casts a short vertical line under it
 * against bulletMask and a horizontal line near its lower edge against bulletDoiHuong. Awake
 * stores the heights that DestroyWhenOut and Nam_MoveUp compare against.
 */
using UnityEngine;
using System.Collections;
using Prime31;
using System.Collections.Generic;

public class BulletPlayer_Controller : MonoBehaviour {
	public float gravity = -36f;
	public float runSpeed = 8.8f;
	public float groundDamping = 20f; 
	public float inAirDamping = 5f;
	[HideInInspector]
	public float normalizedHorizontalSpeed = 0;
	
	private CharacterController2D _controller;
	private RaycastHit2D _lastControllerColliderHit;
	private Vector3 _velocity;

	private float postCamera_EnemyOutX;
	private float postCamera_EnemyOutY;
	private float posY_StartRun;
	public LayerMask bulletMask;
	public LayerMask bulletDoiHuong;
	private int numTrigger = 0;

	private List<string> listNameBrickTrigger = new List<string>();

	void Awake () {

		// Captured once, so DestroyWhenOut compares against the camera height at spawn, not the
		// current one.
		postCamera_EnemyOutY = MainScene.Instance.postLeftCamera.localPosition.y + MainScene.Instance.cameraObj.localPosition.y;
		// Nam_MoveUp stops rising 0.2 units above the spawn height.
		posY_StartRun = transform.localPosition.y + 0.2f;

		_controller = GetComponent<CharacterController2D>();
		
		_controller.onControllerCollidedEvent += onControllerCollider;
		_controller.onTriggerEnterEvent += onTriggerEnterEvent;
		_controller.onTriggerExitEvent += onTriggerExitEvent;
		
		normalizedHorizontalSpeed = 0.45f;
		// Both calls start coroutines by method name, using the decoded strings.
		StartCoroutine (EncryptManager.getInstance().decode("ByYLLBwpOhQQPQAJNjc="));

		StartCoroutine (EncryptManager.getInstance().decode("DSIVByMpNSYtKA=="));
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
		if(col.CompareTag(EncryptManager.getInstance().decode("BywREBspLSQnEAciJhwqPQMpNSY=")) || col.CompareTag(EncryptManager.getInstance().decode("BywREBspLSQ=")) || col.CompareTag(EncryptManager.getInstance().decode("ESYVNxgjATYUNAsy"))){
			Destroy(gameObject);
		} else if(col.CompareTag(EncryptManager.getInstance().decode("ATEROwU="))){
			bool nameBrickIsTrigger = false;
			// Matching is by GameObject name, so two bricks that share a name count as one brick.
			for (int i = 0; i < listNameBrickTrigger.Count; i++) {
				if(listNameBrickTrigger[i] == col.gameObject.name){
					nameBrickIsTrigger = true;
				}
			}
			// numTrigger is shared by all recorded bricks. Entering brick A records it,
			// re-entering A makes the count 1, and any further re-entry of A or another recorded
			// brick makes 2 and destroys the bullet.
			if(nameBrickIsTrigger){
				numTrigger++;
				if(numTrigger > 1)
					Destroy(gameObject);
			} else {
				listNameBrickTrigger.Add(col.gameObject.name);
			}
		}
	}
	
	void Update () {
		ItemStartRun ();
		// The segment runs from 0.1 above to 0.18 below the centre, so it catches colliders just
		// under the bullet.
		RaycastHit2D hit = Physics2D.Linecast(new Vector2(this.transform.position.x, this.transform.position.y + 0.1f), new Vector2(this.transform.position.x, this.transform.position.y - 0.18f),bulletMask);
		if(hit && hit.collider != null){
			// Either of two enemy tags kills that enemy through its head-hit path and consumes the
			// bullet.
			if(hit.transform.gameObject.tag == EncryptManager.getInstance().decode("Bi0dNRc=") || hit.transform.gameObject.tag == EncryptManager.getInstance().decode("Bi0dNRd0")){
				hit.transform.GetComponent<EnemyController>().EnemyDie_TriggerHead();
				Destroy(gameObject);
			}
		}
		if(hit && hit.collider != null){
			if(hit.transform.gameObject.tag == EncryptManager.getInstance().decode("CywZGQASKyoM")){
				hit.transform.GetComponent<EnemyHoaController>().EnemyHoa_Die();
				Destroy(gameObject);
			}
		}
		// A horizontal segment 0.302 wide, 0.1 below the centre. Any bulletDoiHuong collider
		// crossing it on either side destroys the bullet.
		RaycastHit2D hitDoiHuong = Physics2D.Linecast(new Vector2(this.transform.position.x - 0.151f, this.transform.position.y - 0.1f), new Vector2(this.transform.position.x + 0.151f, this.transform.position.y - 0.1f),bulletDoiHuong);
		Debug.DrawLine (new Vector2(this.transform.position.x - 0.151f, this.transform.position.y - 0.1f), new Vector2(this.transform.position.x + 0.151f, this.transform.position.y - 0.1f), Color.yellow);
		if(hitDoiHuong && hitDoiHuong.collider != null){
			Destroy(gameObject);
		}
	}
	
	IEnumerator DestroyWhenOut(){
		while(true){
			yield return new WaitForSeconds (3.6f);
			// Both conditions must hold: x at least 3.98 behind the left camera edge, and y at or
			// below the height stored in Awake.
			postCamera_EnemyOutX = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x - 3.98f;
			if(postCamera_EnemyOutX >= transform.localPosition.x){
				if(postCamera_EnemyOutY >= transform.localPosition.y){
					Destroy(this.gameObject);
					break;
				}
			}
		}
	}

	void ItemStartRun(){
		// Relaunches on every grounded frame at sqrt(0.398 × 36) ≈ 3.79 units/s upward, so the
		// bullet keeps hopping.
		if( _controller.isGrounded )
			_velocity.y = Mathf.Sqrt( 0.398f * -gravity );
		
		// apply horizontal _velocity smoothing if grounded
		var smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?
		// Eases toward 0.45 × 8.8 = 3.96 units/s to the right, changing faster on the ground
		// (factor 20) than in the air (5).
		_velocity.x = Mathf.Lerp(_velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor );
		
		// apply gravity
		_velocity.y += gravity * Time.deltaTime;
		
		// just move it ;-)
		_controller.move(_velocity * Time.deltaTime);
		// grab our current _velocity to use as a base for all calculations
		_velocity = _controller.velocity;

	}

	IEnumerator Nam_MoveUp(){
		float posAdd = 0.001f;
		while(true){
			yield return new WaitForSeconds (0.005f);
			// Rises 0.001 per resume. Each wait lasts at least a frame, so the 0.2 rise takes
			// about 200 steps and its speed follows the frame rate.
			transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y+posAdd, 0);
			if(transform.localPosition.y >= posY_StartRun){
				break;
			}
		}
	}
}
