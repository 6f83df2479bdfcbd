/*
 * Runs the level-select screen. Each frame, the saved flags "L1" to "L6" hide or show the overlays
 * on levels 2 to 7. Each LevelN handler stores its number and opens that level's description, and
 * PlayLevel loads the scene at that build index. BackFromDescription hides the description chosen
 * by the same levelNo.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour
{

	public GameObject LevelScreen;
	public GameObject level2Upper ;
	public GameObject level3Upper;
	public GameObject level4Upper;
	public GameObject level5Upper;
	public GameObject level6Upper;
	public GameObject level7Upper;

	/// <summary>
	/// Used both as the descriptions index and as the build index passed to Application.LoadLevel,
	/// so level n's scene must sit at build index n.
	/// </summary>
	public int levelNo;

	public GameObject DescriptionScreen;
	/// <summary>
	/// Indexed by level number, so it needs at least eight entries for Level7, and entry 0 is never
	/// read here.
	/// </summary>
	public GameObject[] descriptions;

	public GameObject loadingScreen;

	private void Start()
	{
		levelNo = 1;
	}

	private void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("MainMenu");
		}

		// A missing key reads as 0, so on a fresh save all the overlays for levels 2 to 7 show.
		// "L1" set to 1 hides level 2's overlay, and so on through "L6" for level 7.
		if (PlayerPrefs.GetInt ("L1") == 1) {
			level2Upper.SetActive (false);
		} else {
			level2Upper.SetActive (true);
		}

		if (PlayerPrefs.GetInt ("L2") == 1) {
			level3Upper.SetActive (false);
		} else {
			level3Upper.SetActive (true);
		}

		if (PlayerPrefs.GetInt ("L3") == 1) {
			level4Upper.SetActive (false);
		} else {
			level4Upper.SetActive (true);
		}

		if (PlayerPrefs.GetInt ("L4") == 1) {
			level5Upper.SetActive (false);
		} else {
			level5Upper.SetActive (true);
		}

		if (PlayerPrefs.GetInt ("L5") == 1) {
			level6Upper.SetActive (false);
		} else {
			level6Upper.SetActive (true);
		}

		if (PlayerPrefs.GetInt ("L6") == 1) {
			level7Upper.SetActive (false);
		} else {
			level7Upper.SetActive (true);
		}
	}

	public void Level1()
	{
		levelNo = 1;
		LevelScreen.SetActive(false);
		DescriptionScreen.SetActive(true);
		descriptions[levelNo].SetActive(true);
	}
	public void Level2()
	{
		levelNo = 2;
		LevelScreen.SetActive(false);
		DescriptionScreen.SetActive(true);
		descriptions[levelNo].SetActive(true);
	}
	public void Level3()
	{
		levelNo = 3;
		LevelScreen.SetActive(false);
		DescriptionScreen.SetActive(true);
		descriptions[levelNo].SetActive(true);
	}
	public void Level4()
	{
		levelNo = 4;
		LevelScreen.SetActive(false);
		DescriptionScreen.SetActive(true);
		descriptions[levelNo].SetActive(true);
	}
	public void Level5()
	{
		levelNo = 5;
		LevelScreen.SetActive(false);
		DescriptionScreen.SetActive(true);
		descriptions[levelNo].SetActive(true);
	}
	public void Level6()
	{
		levelNo = 6;
		LevelScreen.SetActive(false);
		DescriptionScreen.SetActive(true);
		descriptions[levelNo].SetActive(true);
	}
	public void Level7()
	{
		levelNo = 7;
		LevelScreen.SetActive(false);
		DescriptionScreen.SetActive(true);
		descriptions[levelNo].SetActive(true);
	}
	public void Back()
	{
		Application.LoadLevel ("MainMenu");
	}
	public void BackFromDescription()
	{
		LevelScreen.SetActive(true);
		DescriptionScreen.SetActive(false);
		descriptions[levelNo].SetActive(false);
	}
	public void PlayLevel()
	{

		loadingScreen.SetActive(true);
		Application.LoadLevel (levelNo);

	}
}
