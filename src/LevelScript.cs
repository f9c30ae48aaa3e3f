using UnityEngine;

public class LevelScript : MonoBehaviour
{
//stores the name of the scenes as string constants so that it is easier to recognize the scene and 
//retrieve the scenes as required


	public static string MENULEVEL="Menu";
	public static string LOADINGLEVEL="loadingScene";
	public static string OBJECTIVELEVEL = "levelObjective";
	public static string LEVEL1 = "Scene_Env_001";
	public static string LEVEL2 = "Scene_Env_002";
	public static string LEVEL3 = "Scene_Env_003";
	public static string LEVEL4 = "Scene_Env_004";
	public static string LEVEL5 = "Scene_Env_005";
	public static string GAME_OVER_SCENE="gameOver";
	public static string HELPANDABOUT="helpAndAbout";
}
