/*
 * Start raises the item 0.35 units above its spawn height, 0.01 per step every 0.005 seconds, and
 * then stops. The motion runs in a coroutine started by a name decoded at runtime.
 */
using UnityEngine;
using System.Collections;

public class Item_Hoa_Controller : MonoBehaviour {

	private float posY_Idle;

	void Awake () {
	
	}

	// Use this for initialization
	void Start () {

		posY_Idle = this.transform.localPosition.y + 0.35f;
		StartCoroutine (EncryptManager.getInstance().decode("DSIVByMpNSYtKA=="));
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator Nam_MoveUp () {
		
		float posAdd = 0.01f;
		while (true) {
			yield return new WaitForSeconds (0.005f);
			this.transform.localPosition = new Vector3 (this.transform.localPosition.x, this.transform.localPosition.y + posAdd, 0);
			// The last step can overshoot posY_Idle by less than 0.01 before the loop ends.
			if (this.transform.localPosition.y >= posY_Idle) {
				break;
			}
		}
	}
}
