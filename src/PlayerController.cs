using UnityEngine;

/// <summary>
/// The player; here only the pipe that the player stands in, which MatCongController sets and clears.
/// </summary>
public class PlayerController : MonoBehaviour {

	public GameObject matCongTrigger;
}
