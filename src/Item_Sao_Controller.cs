/*
 * An item that rises slightly out of its spawn point and then moves along in hops, driven by
 * Prime31's CharacterController2D. Awake starts two coroutines by names decoded at runtime. When
 * the rise ends it sets startRun, and from then on Update moves the item each frame. Each ground
 * contact relaunches it upward. A vertical linecast ahead of the item reverses its direction when
 * it hits groundMaskBrick. A check every 3.6 seconds destroys the item once it is left of and
 * below the camera area.
 */
using UnityEngine;
using System.Collections;

public class Item_Sao_Controller : MonoBehaviour {

	
	
	[HideInInspector]
	private float normalizedHorizontalSpeed = 0;
	
	public float gravity = -36f;
	public float runSpeed = 8.8f;
	public float groundDamping = 20f;
	public float inAirDamping = 5f;

	private Prime31.CharacterController2D _controller;
	private RaycastHit2D _lastControllerColliderHit;
	private Vector3 _velocity;
	private float postCamera_EnemyOutX;
	private float postCamera_EnemyOutY;
	private bool startRun ;
	private float posY_StartRun ;
	public LayerMask groundMaskBrick;
	/// <summary>
	/// The probe sits at x - revertBrick: 0.21 units to the right at first, then switched to the
	/// other side on each turn.
	/// </summary>
	private float revertBrick = -0.21f;
	void Awake () {
		
		// Captured once, so the vertical despawn limit ignores later camera moves.
		postCamera_EnemyOutY = MainScene.Instance.postLeftCamera.localPosition.y + MainScene.Instance.cameraObj.localPosition.y;
		// A rise of 0.2 units, at about 0.001 per frame, takes roughly 200 frames.
		posY_StartRun = this.transform.localPosition.y + 0.2f;
		_controller = GetComponent<Prime31.CharacterController2D>();
		// listen to some events for illustration purposes
		_controller.onControllerCollidedEvent += onControllerCollider;
		_controller.onTriggerEnterEvent += onTriggerEnterEvent;
		_controller.onTriggerExitEvent += onTriggerExitEvent;
		
		// The target speed is 0.22 * 8.8 = 1.936 units per second, to the right.
		normalizedHorizontalSpeed = 0.22f;
		StartCoroutine (EncryptManager.getInstance().decode("ByYLLBwpOhQQPQAJNjc="));
		
		StartCoroutine (EncryptManager.getInstance().decode("DSIVByMpNSYtKA=="));
	}
	
	void start () {

	}
	
	void onControllerCollider( RaycastHit2D hit ) {
		// bail out on plain old ground hits cause they arent very interesting
		if( hit.normal.y == 1f )
			return;
	}
	void onTriggerEnterEvent(Collider2D col) {

	}
	void onTriggerExitEvent(Collider2D col) {
	}

	void OnTriggerEnter2D (Collider2D col) {
	}
	
	void Update () {
		if (startRun) {
			ItemStartRun ();
		}
		// Vertical segment from 0.21 below to 0.211 above the pivot. A hit on groundMaskBrick
		// turns the item, and the check runs even before it starts moving.
		RaycastHit2D raycastHit = Physics2D.Linecast(new Vector3(this.transform.position.x - revertBrick, this.transform.position.y - 0.21f , 0), new Vector3(this.transform.position.x - revertBrick, this.transform.position.y + 0.211f ,  0), groundMaskBrick);
		Debug.DrawLine (new Vector3 (this.transform.position.x - revertBrick, this.transform.position.y - 0.21f  , 0), new Vector3 (this.transform.position.x - revertBrick, this.transform.position.y + 0.211f,  0), Color.blue);
		if (raycastHit.collider != null) {

			normalizedHorizontalSpeed = -normalizedHorizontalSpeed;
			this.transform.localScale = new Vector3 (-this.transform.localScale.x, this.transform.localScale.y, this.transform.localScale.z);
			revertBrick *= -1;

		}
	}
	
	
	
	/// <summary>
	/// Despawn needs both: x at least 3.98 left of the camera marker sum, and y not above the limit
	/// set in Awake.
	/// </summary>
	IEnumerator DestroyWhenOut () {
		
		while (true) {
			yield return new WaitForSeconds (3.6f);
			postCamera_EnemyOutX = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x - 3.98f;
			if (postCamera_EnemyOutX >= this.transform.localPosition.x) {
				if (postCamera_EnemyOutY >= this.transform.localPosition.y) {
					Destroy (this.gameObject);
					break;
				}
			}
		}
	}
	
	void ItemStartRun () {

		if (_controller.isGrounded) {
			// Each landing relaunches it at sqrt(1.2 * 36) ≈ 6.57. Gravity of -36 stops that after
			// 43.2 / 72 = 0.6 units, so each hop is 0.6 high.
			_velocity.y = Mathf.Sqrt(1.2f * -gravity);
		}


		// apply horizontal speed smoothing it. dont really do this with Lerp. Use SmoothDamp or something that provides more control
		var smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?
		// With inAirDamping 5 at 60 fps, x closes about 1/12 of the gap per frame in the air, and
		// 1/3 on the ground.
		_velocity.x = Mathf.Lerp(_velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor);
		
		// apply gravity before moving
		_velocity.y += gravity * Time.deltaTime;
		
		// Gravity is already in _velocity when move runs; the controller's result is then read
		// back as the next base.
		_controller.move(_velocity * Time.deltaTime); 
		
		// grab our current _velocity to use as a base for all calculations
		_velocity = _controller.velocity;
	}
	
	/// <summary>
	/// The item rises about 0.001 per frame until posY_StartRun, then startRun hands motion to
	/// Update.
	/// </summary>
	IEnumerator Nam_MoveUp () {
		
		float posAdd = 0.001f;
		while (true) {
			yield return new WaitForSeconds (0.005f);
			this.transform.localPosition = new Vector3 (this.transform.localPosition.x, this.transform.localPosition.y + posAdd, 0);
			if (this.transform.localPosition.y >= posY_StartRun) {
				startRun = true;
				break;
			}
		}
	}
}
