using UnityEngine;

/// <summary>
/// Popup shown on losing; it holds no behaviour of its own.
/// </summary>
public class PopupLose : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
