using UnityEngine;

/// <summary>
/// A brick; here only the enemy and the walking item that stand on it, which they set and clear.
/// </summary>
public class Brick_Item_Controller : MonoBehaviour {

	public GameObject enemyOnBrick;
	public GameObject namOnBrick;
}
