/*
 * Static state shared by every scene for the whole run: score, coins, lives, current and next
 * level, and power-up flags.
 */
using UnityEngine;

public class GameContex {

	public static int numScore;
	public static int numCoin;
	public static int numLifes = 6;
	public static int curLevel = 1 , nextLevel = 2;

	public static bool isSupperMario;
	public static bool isShooting;
	public static bool isShield;	

	public static bool admobShowReadyScene = true;

}
