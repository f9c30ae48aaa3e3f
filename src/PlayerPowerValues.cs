using UnityEngine;

public class PlayerPowerValues : MonoBehaviour
{

//	stores the different attack poeer values for the player
	public static int PUNCH_VALUE=5;
	public static int KICK_VALUE=5;
	public static int BACK_KICK_VALUE=4;
	public static int SWORD_HIT_VALUE=9;
	public static int BAT_HIT_VALUE=7;
	public static int LOG_HIT_VALUE=8;

}
