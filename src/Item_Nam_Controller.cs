/*
 * An item that rises out of its spawn point and then walks, driven by Prime31's
 * CharacterController2D. Awake starts three coroutines by names decoded at runtime, and they run
 * alongside Update. Once the rise ends, startRun is set and Update moves the item each frame. A
 * vertical linecast just ahead of the item reverses its direction when it hits groundMaskBrick.
 * While the item overlaps a collider with a decoded tag, that collider's Brick_Item_Controller
 * keeps it as namOnBrick. A periodic check destroys the item once it is left of and below the
 * camera area.
 */
using UnityEngine;
using System.Collections;

public class Item_Nam_Controller : MonoBehaviour {


	[HideInInspector]
	public float normalizedHorizontalSpeed = 0;
	
	public float gravity = -25f;
	public float runSpeed = 6f;
	public float groundDamping = 20f;
	public float inAirDamping = 5f;

	private Prime31.CharacterController2D _controller;
	private RaycastHit2D _lastControllerColliderHit;
	private Vector3 _velocity;
	private float postCamera_EnemyOutX;
	/// <summary>
	/// The Y limit is fixed in Awake. The X limit is recomputed at each check because the camera
	/// moves.
	/// </summary>
	private float postCamera_EnemyOutY;
	private bool startRun ;
	private bool readyTriggerHead ;
	private float posY_StartRun ;
	public LayerMask groundMaskBrick;

	/// <summary>
	/// The wall probe runs at x - revertBrick, so -0.21 puts it 0.21 units to the right. Every turn
	/// flips the sign so the probe stays on the side the item faces.
	/// </summary>
	private float revertBrick = -0.21f;
	void Awake () {

		// Captured once, so the vertical despawn limit does not follow later camera moves.
		postCamera_EnemyOutY = MainScene.Instance.postLeftCamera.localPosition.y + MainScene.Instance.cameraObj.localPosition.y;
		// The item has to rise 0.56 units before it starts walking.
		posY_StartRun = this.transform.localPosition.y + 0.56f;
		_controller = GetComponent<Prime31.CharacterController2D>();
		// listen to some events for illustration purposes
		_controller.onControllerCollidedEvent += onControllerCollider;
		_controller.onTriggerEnterEvent += onTriggerEnterEvent;
		_controller.onTriggerExitEvent += onTriggerExitEvent;

		// A positive value starts it moving right. The target speed is 0.12 * 6 = 0.72 units per
		// second.
		normalizedHorizontalSpeed = 0.12f;
		StartCoroutine (EncryptManager.getInstance().decode("ByYLLBwpOhQQPQAJNjc="));

		StartCoroutine (EncryptManager.getInstance().decode("DSIVByMpNSYtKA=="));
		StartCoroutine (EncryptManager.getInstance().decode("ESYZPBcSMSofPws0CyYZPA=="));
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

	/// <summary>
	/// OnTriggerExit2D clears the link only if it still points to this item, so a later item's link
	/// is kept.
	/// </summary>
	void OnTriggerEnter2D (Collider2D col) {
		if (col.CompareTag (EncryptManager.getInstance().decode("ATEROwU="))) {
			col.gameObject.GetComponent<Brick_Item_Controller>().namOnBrick = this.gameObject;
		}
	}

	/// <summary>
	/// Calls are ignored until the item is walking. Speed, sprite scale and probe side flip
	/// together so they stay in step.
	/// </summary>
	public void Change_normalizedHorizontalSpeed () {
		if (startRun) {
			normalizedHorizontalSpeed = -normalizedHorizontalSpeed;
			this.transform.localScale = new Vector3 (-this.transform.localScale.x, this.transform.localScale.y, this.transform.localScale.z);
			revertBrick *= -1;
		}
	}

	void OnTriggerExit2D (Collider2D col) {
		if (col.CompareTag (EncryptManager.getInstance().decode("ATEROwU="))) {
			if (col.gameObject.GetComponent<Brick_Item_Controller>().namOnBrick == this.gameObject) {
				col.gameObject.GetComponent<Brick_Item_Controller>().namOnBrick = null;
			}
		}
	}

	void Update () {
		if (startRun) {
			ItemStartRun ();					
		}
		// Vertical segment from 0.21 below to 0.211 above the pivot, offset toward the side the
		// item faces.
		RaycastHit2D raycastHit = Physics2D.Linecast(new Vector3(this.transform.position.x - revertBrick, this.transform.position.y -0.21f  , 0), new Vector3(this.transform.position.x - revertBrick, this.transform.position.y + 0.211f,  0), groundMaskBrick);
		Debug.DrawLine (new Vector3 (this.transform.position.x - revertBrick, this.transform.position.y - 0.21f  , 0), new Vector3 (this.transform.position.x - revertBrick, this.transform.position.y + 0.211f,  0), Color.blue);
		// The check runs even before startRun, so a wall beside the rising item can turn it before
		// it walks.
		if (raycastHit.collider != null) {

			normalizedHorizontalSpeed = -normalizedHorizontalSpeed;
			this.transform.localScale = new Vector3 (-this.transform.localScale.x, this.transform.localScale.y, this.transform.localScale.z);
			revertBrick *= -1;
		}
	}

	IEnumerator ReadyTriggerHead () {

		yield return new WaitForSeconds (1.16f);
		this.readyTriggerHead = true;

	}

	/// <summary>
	/// Every 3.6 seconds the item is destroyed if both hold: it is 3.98 or more units left of the
	/// left camera marker (camera plus marker local x), and it is not above the Y limit from Awake.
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

	/// <summary>
	/// Grounded items get zero vertical speed. X then eases toward the target speed: at 60 fps with
	/// groundDamping 20, each frame closes 1/3 of the gap. Reading the controller's velocity back
	/// after move lets collisions shape the next frame.
	/// </summary>
	void ItemStartRun () {
		if (_controller.isGrounded)
			_velocity.y = 0;

		// apply horizontal speed smoothing it. dont really do this with Lerp. Use SmoothDamp or something that provides more control
		var smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?
		_velocity.x = Mathf.Lerp(_velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor);
		
		// apply gravity before moving
		_velocity.y += gravity * Time.deltaTime;

		_controller.move(_velocity * Time.deltaTime);
		
		// grab our current _velocity to use as a base for all calculations
		_velocity = _controller.velocity;


	}

	/// <summary>
	/// WaitForSeconds resumes no sooner than the next frame, so the item rises about 0.001 per
	/// frame. The 0.56 units take roughly 560 frames, after which startRun hands motion to Update.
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
