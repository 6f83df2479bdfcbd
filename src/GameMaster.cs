using UnityEngine;

/// <summary>
/// Keeps the level's time, score, kills and player health, and ends the level when every enemy is
/// down or the health bar is empty.
/// </summary>
public class GameMaster : MonoBehaviour {

	public float totalTimeOfGame;
	public int PointsToShow;
	public int EnemiesToShow;
	public int tempEnemies;
	public int totalHealthBarLength;
	public FunctionScript functionScript;

	void Start () 
	{
		// Only EnemyScriptGeneric reports its death, so only those enemies are counted.
		tempEnemies = FindObjectsOfType<EnemyScriptGeneric>().Length;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Scaled time, so the clock stands still while the game is paused.
		totalTimeOfGame = totalTimeOfGame + Time.deltaTime;
		if(tempEnemies > 0 && EnemiesToShow >= tempEnemies)
		{
			functionScript.isLevelCompleted = true;
		}
		if(totalHealthBarLength <= 0)
		{
			functionScript.isGameOver = true;
		}
	}
}
