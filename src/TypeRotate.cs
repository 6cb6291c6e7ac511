/// <summary>
/// Two turning directions, clockwise and anticlockwise.
/// </summary>
public enum TypeRotate {
	Clock,
	AntiClock
}
