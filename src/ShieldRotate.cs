using UnityEngine;

public class ShieldRotate : MonoBehaviour {
    public TypeRotate typeRotate;
    private Transform trans_Cache;
    private int speed;
	// Use this for initialization
	void Start () {
        trans_Cache = this.transform;
        // Clock spins at -86 and any other type at 8686. Both are degrees per second about z.
        if(typeRotate == TypeRotate.Clock)
        {
            speed = -86;
        }
        else
        {
            speed = 8686;
        }
	}
	
	// Update is called once per frame
	void Update () {
        // Multiplying by deltaTime keeps the spin rate the same at any frame rate.
        trans_Cache.Rotate(0, 0, speed * Time.deltaTime);
	}
}
