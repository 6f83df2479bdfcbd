/*
 * Runs the main menu. Update picks one panel each frame from the isExit, isOption and
 * isInstructions flags that the button handlers set, with the exit panel taking priority over
 * options and options over instructions. Play shows the loading screen and starts a one-second
 * countdown in Update that then loads the "LevelSelection" scene. The sound handlers store the
 * "Sound" preference and swap the two toggle buttons.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public class MainMenuScript : MonoBehaviour
{
	public GameObject MainPanel;
	public GameObject ExitPanel;
	public GameObject optionPanel;
	public GameObject instructionPanel;
	public GameObject soundOffButton;
	public GameObject soundOnButton;

	public bool isExit;
	public bool isOption;
	public bool isInstructions;

	public GameObject loadingScreen;

	public bool isWaitStart;
	public float totalTime;
	public int totalTimeInt;


	private void Start()
	{	
		// Time.deltaTime scales with timeScale, so the Play countdown would never run down if this
		// stayed at 0 from an earlier scene.
		Time.timeScale = 1;
		isWaitStart = false;
		totalTime =1;
		totalTimeInt = 1;
		isExit = false;
		isOption = false;
		isInstructions = false;

		// A missing "Sound" key reads as 0, which shows the sound-off button; SoundOff writes 1
		// and SoundOn writes 0 to match this mapping.
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			soundOffButton.SetActive (false);
			soundOnButton.SetActive (true);
		} else {
			soundOffButton.SetActive (true);
			soundOnButton.SetActive (false);
		}

	}	

	//various screens 
	private void Update()
	{
		if (isWaitStart) {
			totalTime -= Time.deltaTime;
			// totalTimeInt moves from 1 to 2 on the first load, so later frames cannot call
			// LoadLevel again. At 60 frames per second, about 60 frames of 0.0167 seconds pass
			// before totalTime drops below 0.
			if (totalTime < 0 && totalTimeInt == 1) {
				totalTimeInt = 2;
				Application.LoadLevel ("LevelSelection");
				totalTime = 1;
				isWaitStart = false;
			}
		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			isExit = true;
		}
		if(isExit)
		{
			MainPanel.SetActive(false);
			optionPanel.SetActive(false);
			instructionPanel.SetActive(false);
			ExitPanel.SetActive(true);
		}
		else if(isOption)
		{
			MainPanel.SetActive(false);
			instructionPanel.SetActive(false);
			ExitPanel.SetActive(false);
			optionPanel.SetActive(true);
		}
		else if(isInstructions)
		{
			MainPanel.SetActive(false);
			ExitPanel.SetActive(false);
			optionPanel.SetActive(false);
			instructionPanel.SetActive(true);
		}
		else if(!isExit && !isOption && !isInstructions)
		{
			optionPanel.SetActive(false);
			ExitPanel.SetActive(false);
			instructionPanel.SetActive(false);
			MainPanel.SetActive(true);
		}
	}

	public void Play()
	{

	loadingScreen.SetActive(true);
	isWaitStart = true;
	}

	public void moreGames()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
	}

	public void Rate()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.examplestudio.city.defence.shooter.hero");
	}

	public void ExitButton()
	{
		isExit = true;
	}

	public void SoundOff()
	{
		PlayerPrefs.SetInt ("Sound",1);
		soundOffButton.SetActive (false);
		soundOnButton.SetActive (true);
	}
	public void SoundOn()
	{
		PlayerPrefs.SetInt ("Sound",0);
		soundOffButton.SetActive (true);
		soundOnButton.SetActive (false);
	}

	//CLOSE THE APP
	public void ExitYes()
	{
		Application.Quit();
	}
	//if user press No then the app will not close and he will stay on the current page by setting the bool 'isExit' to false
	public void ExitNo()
	{
		isExit = false;
	}
	public void OptionButton()
	{
		isOption = true;
	}

	public void OptionCross()
	{
		isOption = false;
	}

	public void InstructionButton()
	{
		isInstructions = true;
	}

	public void BackButtonInstructionPanel()
	{
		isInstructions = false;
	}
}
