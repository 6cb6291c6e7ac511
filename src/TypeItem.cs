/// <summary>
/// Item kinds; the coin-add text prefab is set to text.
/// </summary>
public enum TypeItem {
	Coin,
	text
}
