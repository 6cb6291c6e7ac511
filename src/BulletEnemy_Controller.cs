/*
 * Moves an enemy projectile left at 1.56 units per second along its own axes and destroys it once
 * a 0.056-unit vertical line through its centre touches anything on the scene's default-map mask.
 */
using UnityEngine;
using System.Collections;

public class BulletEnemy_Controller : MonoBehaviour {
	
	private Transform tranform_Cache;
	private float pos_BulletEnemyOutX;

	// Use this for initialization
	void Awake () {
		tranform_Cache = this.gameObject.transform;
	}

	void Start () {
		// Starts, by method name, the coroutine named by the decoded string.
		StartCoroutine(EncryptManager.getInstance().decode("ByYLLBwpOhQQPQAJNjc="));
	}
	
	// Update is called once per frame
	void Update () {
		tranform_Cache.Translate (Vector3.left * 1.56f * Time.deltaTime);
		RaycastHit2D hit = Physics2D.Linecast(new Vector2(this.transform.position.x, this.transform.position.y + 0.028f), new Vector2(this.transform.position.x, this.transform.position.y - 0.028f),MainScene.Instance.mask_DefaultMap);
		if(hit && hit.collider != null){
			Destroy(this.gameObject);
		}
		Debug.DrawLine (new Vector2(this.transform.position.x , this.transform.position.y + 0.028f), new Vector2(this.transform.position.x , this.transform.position.y - 0.028f), Color.green);
	}

	IEnumerator DestroyWhenOut(){
		while(true){
			yield return new WaitForSeconds (3.6f);
			// Checked every 3.6 s. With the left edge at 1.2 and the camera at 5 the limit is
			// 1.82, and any x at or below it destroys the bullet.
			pos_BulletEnemyOutX = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x - 4.38f;
			if(pos_BulletEnemyOutX >= transform.localPosition.x){
				Destroy(this.gameObject);
				break;
			}
		}
	}
	
}
