/*
 * Keeps static level state across scenes: a checkpoint count that decides completion, the chosen
 * vehicle index, and per-scene label and star tables. Reaching maxCheckPoints also unlocks the
 * next scene through the PlayerPrefs key "lastlevel".
 */
using UnityEngine;

[System.Serializable]
public class LevelManager : MonoBehaviour{
	public static int maxCheckPoints = 5;
	/// <summary>
	/// Static, so it survives scene loads until ResetCheckPoints zeroes it.
	/// </summary>
	private static int numCheckPoints;
	public static int selectedVehicleIndex;
	public static GameObject selectedVehicle;	
	public static string[] levelMessages = new string[50];
	public static string[] levelStars = new string[50];	

	public void Start () {
	}
	
	public static void initLevelString()
	{			
	}
	
	public void Update()
	{
	}
	
	public static void setSelectedVehicleIndex(int index)
	{
		selectedVehicleIndex = index;
		Debug.Log("selectedVehicleIndex: " + selectedVehicleIndex);
	}
	
	/// <summary>
	/// Indexed by scene index: scenes 0-3 map to empty strings and scene 4 to "Level: 1". The table
	/// is refilled on every call; indices 26-49 return null and anything above 49 throws.
	/// </summary>
	public static string getLevelString(int level)
	{
		levelMessages[0] = "";
		levelMessages[1] = "";
		levelMessages[2] = "";
		levelMessages[3] = "";		
		
		levelMessages[4] = "Level: 1";
		levelMessages[5] = "Level: 2";
		levelMessages[6] = "Level: 3";
		levelMessages[7] = "Level: 4";		
		levelMessages[8] = "Level: 5";
		levelMessages[9] = "Level: 6";
		levelMessages[10] = "Level: 7";
		levelMessages[11] = "Level: 8";
		levelMessages[12] = "Level: 9";
		levelMessages[13] = "Level: 10";
		levelMessages[14] = "Level: 11";
		levelMessages[15] = "Level: 12";
		levelMessages[16] = "Level: 13";
		levelMessages[17] = "Level: 14";
		levelMessages[18] = "Level: 15";
		
		levelMessages[19] = "Level: 16";
		levelMessages[20] = "Level: 17";
		levelMessages[21] = "Level: 18";
		levelMessages[22] = "Level: 19";
		levelMessages[23] = "Level: 20";
		levelMessages[24] = "Level: 21";
		levelMessages[25] = "Level: 22";
		
		return levelMessages[level];
	}

	/// <summary>
	/// Star strings by scene index, filled up to 21; later slots stay null.
	/// </summary>
	public static string getLevelStar(int level)
	{
		levelStars[0] = "";
		levelStars[1] = "";
		levelStars[2] = "";
		levelStars[3] = "";
				
		levelStars[4] = "*";
		levelStars[5] = "**";
		levelStars[6] = "**";
		levelStars[7] = "**";
		levelStars[8] = "***";
		levelStars[9] = "***";
		levelStars[10] = "***";
		levelStars[11] = "***";
		levelStars[12] = "***";
		levelStars[13] = "****";
		levelStars[14] = "****";
		levelStars[15] = "****";
		levelStars[16] = "****";
		levelStars[17] = "****";
		levelStars[18] = "****";
		levelStars[19] = "****";
		levelStars[20] = "****";
		levelStars[21] = "****";
		return levelStars[level];
	}
	
	public static bool isLevelCompleted()
	{
		// True once five checkpoints have been counted with the default maxCheckPoints.
		return (numCheckPoints >= maxCheckPoints);
	}
	
	public static void ResetCheckPoints()
	{
		numCheckPoints = 0;
	}
	
	/// <summary>
	/// On reaching the limit, for example the fifth checkpoint in scene 5, scene 6 is unlocked if
	/// lastlevel was lower. Further calls repeat this check.
	/// </summary>
	public static void AddOneCheckPoint()
	{
		numCheckPoints++;

		if(numCheckPoints >= maxCheckPoints){
			int nextLevel = Application.loadedLevel+1;
			int lastLevel = PlayerPrefs.GetInt("lastlevel",4);
			
			if(nextLevel > lastLevel){
				PlayerPrefs.SetInt("lastlevel", nextLevel);
				PlayerPrefs.Save();
			}
		}
	}
}
