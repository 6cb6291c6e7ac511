/// <summary>
/// Four enemy kinds, from Enemy1 to Enemy4.
/// </summary>
public enum TypeEnemy {
	Enemy1,
	Enemy2,
	Enemy3,
	Enemy4
}
