/*
 * On Start, sets isNgang or isDoc from typeMatCong. While a collider with a decoded tag overlaps
 * this trigger, its PlayerController holds this object as matCongTrigger and the down button is
 * shown.
 */
using UnityEngine;

public class MatCongController : MonoBehaviour {


	public TypeMatCong typeMatCong;

	public int numLevelNext;
	
	public bool isNgang;
	public bool isDoc;

	// Use this for initialization
	void Start () {
		

		if (typeMatCong == TypeMatCong.Ngang) {
			isNgang = true;
		} else if (typeMatCong == TypeMatCong.Doc) {
			isDoc = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D (Collider2D col) {
		if (col.CompareTag (EncryptManager.getInstance().decode("Ey8ZIQs0"))) {
			col.GetComponent<PlayerController>().matCongTrigger = this.gameObject;
			MainScene.Instance.btn_PlayerDown.gameObject.SetActive(true);
		}
	}

	void OnTriggerExit2D (Collider2D col) {
		if (col.CompareTag (EncryptManager.getInstance().decode("Ey8ZIQs0"))) {
			// On exit the link is cleared and the button hidden, without checking which trigger
			// set them.
			col.GetComponent<PlayerController>().matCongTrigger = null;
			MainScene.Instance.btn_PlayerDown.gameObject.SetActive(false);
			
		}
	}
}
