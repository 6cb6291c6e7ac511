using System.Collections;
using UnityEngine;

/// <summary>
/// A plant that rises 1.011 from its start height, waits, then sinks again, in a loop.
/// </summary>
public class EnemyHoaController : MonoBehaviour
{
    bool isRun = false;
    float posDown;
    float posUp;

	// Use this for initialization
	void Start () {
		posDown = this.transform.localPosition.y;
		posUp = posDown + 1.011f;
		// Range(1,16) gives 1 to 15, so randomNum runs from 0.1 to 1.5 and is at most 1 ten times
		// in fifteen. Only then does the plant start its loop, with a first rise after 0.1 to 3.5
		// seconds.
		float randomNum = UnityEngine.Random.Range (1, 16)/10.0f;
		float time = UnityEngine.Random.Range (1, 36)/10.0f;
		if(randomNum <= 1){
			StartCoroutine(Start_MoveUp_First(time));
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator Start_MoveUp_First(float time)
    {
        yield return new WaitForSeconds(time);
		StartCoroutine (EncryptManager.getInstance ().decode ("Bi0dNRcZDiwOPTs2"));
    }
	IEnumerator Start_MoveUp()
	{
		yield return new WaitForSeconds(2.68f);
		StartCoroutine (EncryptManager.getInstance ().decode ("Bi0dNRcZDiwOPTs2"));
	}
	IEnumerator Enemy_MoveUp(){
		
		float posAdd = 0.008f;
		while(true){
			yield return new WaitForSeconds (0.01f);
			transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y+posAdd, 0);
			// At the top it switches to the delayed-down coroutine, and at the bottom to the
			// delayed-up one, which waits 2.68 seconds. This keeps the loop going.
			if(transform.localPosition.y >= posUp){
				StartCoroutine(EncryptManager.getInstance().decode("EDcZKhoZDiwOPSopNC0="));
				break;
			}
		}
	}
	
	IEnumerator Start_MoveDown(){
		yield return new WaitForSeconds (2f);
		StartCoroutine (EncryptManager.getInstance ().decode ("Bi0dNRcZDiwOPSopNC0="));
	}
	IEnumerator Enemy_MoveDown(){
		
		float posAdd = 0.008f;
		while(true){
			yield return new WaitForSeconds (0.01f);
			transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y-posAdd, 0);
			if(transform.localPosition.y <= posDown){
				StartCoroutine(EncryptManager.getInstance().decode("EDcZKhoZDiwOPTs2"));
				break;
			}
		}
	}

	public void EnemyHoa_Die(){
		MainScene.Instance.InstanceTextScore( 300,transform.position);
		Destroy(this.gameObject);
	}
}
