using UnityEngine;

public static class UIUtils {

	/// <summary>
	/// Loads the prefab by name through Resources, instantiates it and hands back its T, in
	/// instance and as the result.
	/// </summary>
	public static T LoadPrefab<T> (ref T instance, string prefabName, bool dontDestroyOnLoad, bool active) where T : Component {
		GameObject obj = (GameObject) Object.Instantiate (Resources.Load (prefabName), Vector3.zero, Quaternion.identity);
		if (dontDestroyOnLoad) {
			Object.DontDestroyOnLoad (obj);
		}
		obj.SetActive (active);
		instance = obj.GetComponent<T> ();
		return instance;
	}
}
