/*
 * Animates a popped item, either a coin or a floating score text. Start records two peak heights
 * above the spawn position. It then starts a coroutine, chosen by typeItem and named by a string
 * decoded at runtime. Each move loop steps local y every 0.01 seconds and switches to a slower
 * fall once the peak is reached. When the item drops a set distance below the peak, the loop
 * destroys it.
 */
using UnityEngine;
using System.Collections;

public class Item_Coin_Controller : MonoBehaviour {


	public TypeItem typeItem;

	private float posY_CoinMax;
	private float posY_ScoreTextMax;

	private Transform gameObj_trans;
	// Use this for initialization
	void Start () {
		gameObj_trans = this.gameObject.transform;
		// Peaks sit 1.6 units above the spawn point for coins and 1.2 units for text.
		posY_CoinMax = gameObj_trans.localPosition.y + 1.6f;
		posY_ScoreTextMax = gameObj_trans.localPosition.y + 1.2f;
		if (typeItem == TypeItem.Coin) {
			StartCoroutine (EncryptManager.getInstance().decode("ACwRNicoMA4XLgs="));
		} else if (typeItem == TypeItem.text) {
			StartCoroutine (EncryptManager.getInstance().decode("FyYALD0lLDEdEQA1DiwOPQ=="));

		}
	}

	IEnumerator TextScoreInsMove () {

		float posAdd = 0.038f;
		StartCoroutine (EncryptManager.getInstance().decode("ACsZNgkjDDEcPRwKIjodKg=="));
		while (true) {
			
			yield return new WaitForSeconds (0.01f);
			gameObj_trans.localPosition = new Vector3 (gameObj_trans.localPosition.x, gameObj_trans.localPosition.y + posAdd, 0);
			if (gameObj_trans.localPosition.y >= posY_ScoreTextMax) {
				posAdd = -0.01f;
			}
			
			// Text example: spawn at 0 and peak at 1.2, rising 0.038 per step. After reaching 1.2
			// it falls 0.01 per step and is destroyed at or below 1.144. The posAdd < 0 test keeps
			// the rising phase from matching.
			if (gameObj_trans.localPosition.y <= posY_ScoreTextMax - 0.056f && posAdd < 0) {
				Destroy (this.gameObject);
				break;
			}
		}
	}

	IEnumerator CoinInsMove () {
		
		float posAdd = 0.08f;
		StartCoroutine (EncryptManager.getInstance().decode("ACsZNgkjDDEcPRwKIjodKg=="));
		while (true) {

			yield return new WaitForSeconds (0.01f);
			gameObj_trans.localPosition = new Vector3 (gameObj_trans.localPosition.x, gameObj_trans.localPosition.y + posAdd, 0);
			if (gameObj_trans.localPosition.y >= posY_CoinMax) {
				posAdd = -0.068f;
			}
			
			// The coin falls 0.068 per step and is destroyed once at or below 0.66 under its peak.
			if (gameObj_trans.localPosition.y <= posY_CoinMax - 0.66f && posAdd < 0) {
				Destroy (this.gameObject);
				break;
			}
		}
	}

	/// <summary>
	/// After 0.06 seconds the sorting order is raised to 5, so the item draws over sprites with
	/// lower order.
	/// </summary>
	IEnumerator ChangeOrderLayer () {
		
		yield return new WaitForSeconds (0.06f);
		if (typeItem == TypeItem.Coin) {

			this.gameObject.GetComponent<tk2dSprite>().SortingOrder = 5;
		}
		else if	(typeItem == TypeItem.text) {

			this.gameObject.GetComponent<tk2dTextMesh>().SortingOrder = 5;
		}
	}

}
