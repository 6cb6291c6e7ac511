/*
 * LaCo_MoveDown starts a coroutine by decoded method name. MoveDown lowers the object 0.01 per
 * step, pins z to 0 and stops once local y is at or below -1.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using System.Collections;

public class CotCoControler : MonoBehaviour
{

    // Use this for initialization
 
    void Start ()
    {
    }
	
    // Update is called once per frame
    void Update ()
    {
        
    }

    public void LaCo_MoveDown()
    {
        StartCoroutine(EncryptManager.getInstance().decode("DiwOPSopNC0="));
    }

    IEnumerator MoveDown(){
        float posAdd = 0.01f;
        while (true)
        {
            yield return new WaitForSeconds (0.005f);
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - posAdd, 0);
            if (transform.localPosition.y <= -1f)
            {
                break;
            }
        }
    }
}
