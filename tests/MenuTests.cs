/*
 * Builds the main menu and level selection screens in freshly loaded scenes and drives them by
 * direct button calls, Escape presses and PlayerPrefs set before a frame. Panel checks run one
 * frame and then require exactly one of the four main panels to be active; scene changes are read
 * from Application.loadedLevelName or loadedLevel.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests : SceneTest
{
	MainMenuScript menu;

	public MainMenuTests()
	{
		// LoadLevel empties the scene first and sets loadedLevelName to MainMenu, which the Play
		// test expects unchanged until the delay ends.
		Application.LoadLevel("MainMenu");
		menu = Menu();
	}

	static MainMenuScript Menu()
	{
		MainMenuScript menu = new GameObject("MainMenu").AddComponent<MainMenuScript>();
		menu.MainPanel = new GameObject("MainPanel");
		menu.ExitPanel = new GameObject("ExitPanel");
		menu.optionPanel = new GameObject("OptionPanel");
		menu.instructionPanel = new GameObject("InstructionPanel");
		menu.soundOffButton = new GameObject("SoundOff");
		menu.soundOnButton = new GameObject("SoundOn");
		menu.loadingScreen = new GameObject("Loading");
		menu.loadingScreen.SetActive(false);
		return menu;
	}

	void Shown(GameObject panel)
	{
		// The frame lets Start and Update run before the panels are read.
		Host.Frame(0.05f);
		foreach (GameObject p in new[] { menu.MainPanel, menu.ExitPanel, menu.optionPanel, menu.instructionPanel })
		{
			Assert.Equal(p == panel, p.activeSelf);
		}
	}

	[Fact]
	public void PanelsOpenAndCloseAndExitShowsOverThem()
	{
		Shown(menu.MainPanel);
		menu.OptionButton();
		Shown(menu.optionPanel);
		menu.OptionCross();
		Shown(menu.MainPanel);
		menu.InstructionButton();
		Shown(menu.instructionPanel);
		// Escape opens the exit panel over the instructions, and ExitNo returns to the
		// instructions, not the main panel.
		Host.Press(KeyCode.Escape);
		Shown(menu.ExitPanel);
		menu.ExitNo();
		Shown(menu.instructionPanel);
		menu.BackButtonInstructionPanel();
		Shown(menu.MainPanel);
		menu.ExitButton();
		Shown(menu.ExitPanel);
		Assert.Contains("Application.Quit", Printed(menu.ExitYes));
	}

	[Fact]
	public void SoundButtonsStoreTheChoiceAndStartShowsIt()
	{
		Host.Frame(0.05f);
		// With no Sound key, read as 0, the sound-off button shows.
		Assert.True(menu.soundOffButton.activeSelf);
		Assert.False(menu.soundOnButton.activeSelf);
		menu.SoundOff();
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Assert.True(menu.soundOnButton.activeSelf);
		Application.LoadLevel("MainMenu");
		// Rebuilt in a reloaded scene so its Start sees the stored 1.
		menu = Menu();
		Host.Frame(0.05f);
		Assert.False(menu.soundOffButton.activeSelf);
		Assert.True(menu.soundOnButton.activeSelf);
		menu.SoundOn();
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.True(menu.soundOffButton.activeSelf);
		Assert.False(menu.soundOnButton.activeSelf);
	}

	[Fact]
	public void PlayShowsLoadingThenLoadsLevelSelectionAfterASecond()
	{
		Host.Frame(0.05f);
		menu.Play();
		Assert.True(menu.loadingScreen.activeSelf);
		// The scene changes between 0.9 and 1.1 s after Play.
		Run(0.9f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Run(0.2f);
		Assert.Equal("LevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void MoreGamesAndRateOpenTheStore()
	{
		Assert.Contains("Application.OpenURL https://play.google.com/store/apps/developer?id=", Printed(menu.moreGames));
		Assert.Contains("Application.OpenURL https://play.google.com/store/apps/details?id=", Printed(menu.Rate));
	}
}

public class LevelSelectionTests : SceneTest
{
	static LevelSelection Selection()
	{
		// Loading empties the scene; the eight descriptions are indexed by level number and the
		// covers for levels 2 to 7 start shown.
		Application.LoadLevel("LevelSelection");
		LevelSelection selection = new GameObject("LevelSelection").AddComponent<LevelSelection>();
		selection.LevelScreen = new GameObject("LevelScreen");
		selection.DescriptionScreen = new GameObject("DescriptionScreen");
		selection.DescriptionScreen.SetActive(false);
		selection.loadingScreen = new GameObject("Loading");
		selection.loadingScreen.SetActive(false);
		selection.descriptions = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			selection.descriptions[i] = new GameObject("Description" + i);
			selection.descriptions[i].SetActive(false);
		}
		selection.level2Upper = new GameObject("Level2Upper");
		selection.level3Upper = new GameObject("Level3Upper");
		selection.level4Upper = new GameObject("Level4Upper");
		selection.level5Upper = new GameObject("Level5Upper");
		selection.level6Upper = new GameObject("Level6Upper");
		selection.level7Upper = new GameObject("Level7Upper");
		return selection;
	}

	[Fact]
	public void ACoverHidesWhileThePreviousLevelIsDone()
	{
		LevelSelection selection = Selection();
		// A finished level hides the next level's cover: L1 hides level 2's, L3 level 4's, L6
		// level 7's. Clearing L1 brings level 2's cover back a frame later, after Start has run,
		// so Update redoes the check.
		PlayerPrefs.SetInt("L1", 1);
		PlayerPrefs.SetInt("L3", 1);
		PlayerPrefs.SetInt("L6", 1);
		Host.Frame(0.05f);
		Assert.False(selection.level2Upper.activeSelf);
		Assert.True(selection.level3Upper.activeSelf);
		Assert.False(selection.level4Upper.activeSelf);
		Assert.True(selection.level5Upper.activeSelf);
		Assert.True(selection.level6Upper.activeSelf);
		Assert.False(selection.level7Upper.activeSelf);
		PlayerPrefs.SetInt("L1", 0);
		Host.Frame(0.05f);
		Assert.True(selection.level2Upper.activeSelf);
	}

	[Fact]
	public void ALevelShowsItsDescriptionAndPlayLoadsIt()
	{
		LevelSelection selection = Selection();
		selection.Level3();
		Assert.False(selection.LevelScreen.activeSelf);
		Assert.True(selection.DescriptionScreen.activeSelf);
		Assert.True(selection.descriptions[3].activeSelf);
		selection.BackFromDescription();
		Assert.True(selection.LevelScreen.activeSelf);
		Assert.False(selection.DescriptionScreen.activeSelf);
		Assert.False(selection.descriptions[3].activeSelf);
		selection.Level7();
		Assert.True(selection.descriptions[7].activeSelf);
		// PlayLevel loads the level last chosen, here index 7.
		selection.PlayLevel();
		Assert.True(selection.loadingScreen.activeSelf);
		Assert.Equal(7, Application.loadedLevel);
		selection.Back();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// Back loaded MainMenu and emptied the scene, so the screen is rebuilt for Escape to load
		// MainMenu again.
		Selection();
		Host.Press(KeyCode.Escape);
		Host.Frame(0.05f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
}
