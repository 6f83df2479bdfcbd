/*
 * Runs the in-level UI. Each frame it copies the time, points, enemy counts and health width from
 * GameMaster into the HUD. It then shows one panel in priority order: playing, game over, level
 * complete, paused. Time.timeScale goes to 0 for all but the playing state. Button handlers
 * resume, reload scenes, toggle instructions or save the Sound preference, which Start applies to
 * the AudioListener. Escape only sets the pause flag.
 */
using UnityEngine;

public class FunctionScript : MonoBehaviour {

	public bool isPause;
	public GameObject gamePanel;
	public GameObject pausePanel;
	public GameObject completePanel;
	public GameObject failPanel;
	public GameObject InstructionPanel;
	public GameObject soundOffButton;
	public GameObject soundOnButton;



	public bool isGameOver;
	public bool isLevelCompleted;
	public int totalTime;

	public int healthPower;

	public GameObject healthBar;

	public GameObject next;

	public int abAds;
	public int abAds1;

	void Start () 
	{
		// Sound key 1 mutes: SoundOff stores 1 and SoundOn stores 0, and a missing key reads as 0,
		// the sound-on state.
		if(PlayerPrefs.GetInt("Sound") == 1)
		{
			// Sound key 1 means muted here, matching what SoundOff stores.
			AudioListener.volume = 0;
		}
		else
		{
			AudioListener.volume = 1;
		}
		// timeScale persists across scene loads, so a 0 left by a pause or end panel is cleared
		// here.
		Time.timeScale = 1;
		abAds1 = 1;
		abAds = 1;
	
		isPause = false;
	}
	public GameMaster gameMaster;

	public GameObject pointsLabel;
	public GameObject enemiesLabel;
	public GameObject timeLAbel;
	// Update is called once per frame
	void Update () 
	{
		// The time is cast to int, which truncates: 12.9 shows as 12.
		timeLAbel.GetComponent<UILabel>().text =""+(int)gameMaster.totalTimeOfGame;
		pointsLabel.GetComponent<UILabel>().text = ""+gameMaster.PointsToShow;
		enemiesLabel.GetComponent<UILabel>().text = ""+gameMaster.EnemiesToShow+" / "+gameMaster.tempEnemies;
		// The health length is read from GameMaster each frame and applied as the bar sprite's
		// width, so the bar shrinks as the value drops.
		healthPower = gameMaster.GetComponent<GameMaster>().totalHealthBarLength;
		healthBar.GetComponent<UISprite>().width = healthPower;
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			isPause = true;
		}

		// The branch order sets the priority: game over beats level complete, which beats pause.
		// Pressing Escape on the fail panel therefore changes nothing that is shown.
		if(isPause == false && isGameOver == false && isLevelCompleted == false)
		{
			if(abAds1 == 1)
			{
				abAds1 = 2;
			}
			pausePanel.SetActive(false);
			gamePanel.SetActive(true);


		}
		else if(isGameOver == true)
		{
			// At zero timeScale Time.deltaTime is 0, so the deltaTime-driven movement and fire
			// timers in the enemy scripts stand still.
			Time.timeScale = 0;
			gamePanel.SetActive(false);
			failPanel.SetActive(true);
			if(abAds == 1)
			{
				abAds = 2;
			}
		}
		else if(isLevelCompleted == true)
		{
			Time.timeScale = 0;
			// Stores a completion flag keyed by build index, rewritten every frame while the panel
			// is up; indices above 6 store nothing.
			if(Application.loadedLevel == 1)
			{
				PlayerPrefs.SetInt("L1",1);
			}
			else if(Application.loadedLevel == 2)
			{	
				PlayerPrefs.SetInt("L2",1);
			}
			else if(Application.loadedLevel == 3)
			{	
				PlayerPrefs.SetInt("L3",1);
			}
			else if(Application.loadedLevel == 4)
			{	
				PlayerPrefs.SetInt("L4",1);
			}
			else if(Application.loadedLevel == 5)
			{	
				PlayerPrefs.SetInt("L5",1);
			}
			else if(Application.loadedLevel == 6)
			{	
				PlayerPrefs.SetInt("L6",1);
			}
			gamePanel.SetActive(false);
			completePanel.SetActive(true);
			if(abAds == 1)
			{
				abAds = 2;
			}
		}
		else if(isPause == true)
		{
			Time.timeScale = 0;
			pausePanel.SetActive(true);
			gamePanel.SetActive(false);

		}
		// The next button shows only for build indices 1 to 4, on whichever panel is active.
		if(Application.loadedLevel == 1 || Application.loadedLevel == 2 || Application.loadedLevel == 3 || Application.loadedLevel == 4)
		{
			next.SetActive(true);
		}
		else
		{
			next.SetActive(false);
		}

	}
	public void Pause()
	{
		isPause = true;
		// Shows the button for the opposite state: when muted (1), the sound-on button is shown so
		// the player can unmute.
		if(PlayerPrefs.GetInt("Sound") == 1)
		{
			soundOffButton.SetActive(false);
			soundOnButton.SetActive(true);
		}
		else
		{
			soundOffButton.SetActive(true);
			soundOnButton.SetActive(false);
		}

	}
	public void Resume()
	{
		// The playing branch in Update never sets timeScale back to 1, so leaving the pause
		// depends on this line.
		Time.timeScale = 1;
		isPause = false;
	}
	public void Restart()
	{
		Time.timeScale = 1;
		// Reloads the current scene by build index; timeScale is reset first because it is global.
		Application.LoadLevel(Application.loadedLevel);
	}
	public void Menu()
	{
		Time.timeScale = 1;
		Application.LoadLevel("MainMenu");
	}

	public void Next()
	{
		Time.timeScale = 1;
		Application.LoadLevel("LevelSelection");
		
	}
	public void Yes()
	{
		Application.Quit();
	}
	public void No()
	{

	}
	public void InsttructionsButton()
	{
		InstructionPanel.SetActive(true);
	}
	public void BackButtonInsttructions()
	{
		InstructionPanel.SetActive(false);

	}
	public void SoundOff()
	{
		// Only saved here; the volume changes when Start runs again on the next scene load.
		PlayerPrefs.SetInt("Sound", 1);
			soundOffButton.SetActive(false);
			soundOnButton.SetActive(true);
	}
	public void SoundOn()
	{
		PlayerPrefs.SetInt("Sound", 0);
			soundOffButton.SetActive(true);
			soundOnButton.SetActive(false);
	}
}
