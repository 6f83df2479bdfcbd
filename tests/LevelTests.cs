/*
 * Builds a level by hand, GameMaster first and pointing at FunctionScript and back, with every
 * panel FunctionScript may show hidden and the game panel shown. Frames are then run and labels,
 * panels, Time.timeScale, PlayerPrefs and the loaded scene are read. PlayerPrefs and
 * AudioListener.volume survive LoadLevel, so a setting made under one Level call reaches the next.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
	FunctionScript level;
	GameMaster master;
	EnemyScriptGeneric[] enemies;

	void Level(int scene, int enemyCount = 2)
	{
		// LoadLevel empties the scene and sets Application.loadedLevel, so Level can be called
		// again in one test.
		Application.LoadLevel(scene);
		master = new GameObject("GameMaster").AddComponent<GameMaster>();
		master.totalHealthBarLength = 200;
		level = new GameObject("Level").AddComponent<FunctionScript>();
		level.gameMaster = master;
		master.functionScript = level;
		level.gamePanel = new GameObject("GamePanel");
		level.pausePanel = Hidden("PausePanel");
		level.completePanel = Hidden("CompletePanel");
		level.failPanel = Hidden("FailPanel");
		level.InstructionPanel = Hidden("InstructionPanel");
		level.soundOffButton = new GameObject("SoundOff");
		level.soundOnButton = new GameObject("SoundOn");
		level.next = new GameObject("Next");
		level.timeLAbel = Label("Time");
		level.pointsLabel = Label("Points");
		level.enemiesLabel = Label("Enemies");
		level.healthBar = new GameObject("HealthBar");
		level.healthBar.AddComponent<UISprite>();
		// GameMaster counts enemies in its Start, so they must exist before the first frame.
		enemies = Enumerable.Range(0, enemyCount).Select(i => Enemy<EnemyScriptGeneric>(i, 50)).ToArray();
	}

	static GameObject Hidden(string name)
	{
		GameObject o = new GameObject(name);
		o.SetActive(false);
		return o;
	}

	static GameObject Label(string name)
	{
		GameObject o = new GameObject(name);
		o.AddComponent<UILabel>();
		return o;
	}

	static string Text(GameObject label)
	{
		return label.GetComponent<UILabel>().text;
	}

	[Fact]
	public void HudShowsTimePointsKillsAndHealth()
	{
		Level(1);
		Host.Frame(12.9f);
		Host.Frame(0f);
		// 12.9 s shows as 12: the label drops the fraction.
		Assert.Equal("12", Text(level.timeLAbel));
		Assert.Equal("0", Text(level.pointsLabel));
		Assert.Equal("0 / 2", Text(level.enemiesLabel));
		Assert.Equal(200, level.healthBar.GetComponent<UISprite>().width);
		// One kill of two gives 10 points and 1 / 2, the bar width follows totalHealthBarLength,
		// and the level stays open.
		enemies[0].isDead = true;
		master.totalHealthBarLength = 150;
		Run(0.1f);
		Assert.Equal("10", Text(level.pointsLabel));
		Assert.Equal("1 / 2", Text(level.enemiesLabel));
		Assert.Equal(150, level.healthBar.GetComponent<UISprite>().width);
		Assert.False(level.completePanel.activeSelf);
	}

	[Fact]
	public void AKilledEnemyCountsOnceAndIsRemovedAfterItsDeathClip()
	{
		Level(1);
		Host.Frame(0.05f);
		enemies[0].isDead = true;
		Run(1.1f);
		Assert.Equal(1, master.EnemiesToShow);
		Assert.Equal(10, master.PointsToShow);
		Assert.True(enemies[0].GetComponent<Animation>().IsPlaying("@-death_01"));
		Assert.Equal(2, Count("Enemy"));
		Run(0.2f);
		Assert.Equal(1, Count("Enemy"));
	}

	[Fact]
	public void PauseStopsTimeAndResumeBringsItBack()
	{
		Level(1);
		Host.Frame(1f);
		Host.Press(KeyCode.Escape);
		// Host.Frame fixes deltaTime before any Update, so the frame that pauses still adds 1 s:
		// time reads 1, 2, stays 2 while paused, then 3 after Resume.
		Host.Frame(1f);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(level.pausePanel.activeSelf);
		Assert.False(level.gamePanel.activeSelf);
		Host.Frame(1f);
		Assert.Equal(2f, master.totalTimeOfGame);
		level.Resume();
		Host.Frame(1f);
		Assert.Equal(3f, master.totalTimeOfGame);
		Assert.False(level.pausePanel.activeSelf);
		Assert.True(level.gamePanel.activeSelf);
		PlayerPrefs.SetInt("Sound", 1);
		level.Pause();
		Host.Frame(1f);
		Assert.True(level.pausePanel.activeSelf);
		Assert.True(level.soundOnButton.activeSelf);
		Assert.False(level.soundOffButton.activeSelf);
	}

	[Fact]
	public void TheLastEnemyDownCompletesTheLevel()
	{
		Level(3);
		Host.Frame(0.05f);
		// The first of two kills must not complete; the second shows the complete panel, stops
		// time and stores L3 = 1.
		enemies[0].isDead = true;
		Run(0.1f);
		Assert.False(level.completePanel.activeSelf);
		enemies[1].isDead = true;
		Run(0.1f);
		Assert.True(level.completePanel.activeSelf);
		Assert.False(level.gamePanel.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("L3"));
	}

	[Fact]
	public void GameOverOutranksCompleteAndPause()
	{
		Level(2, 1);
		Host.Frame(0.05f);
		// Health 0, the last kill and Escape in the same frames: only the fail panel shows and L2
		// stays unset, read as 0.
		master.totalHealthBarLength = 0;
		enemies[0].isDead = true;
		Host.Press(KeyCode.Escape);
		Run(0.1f);
		Assert.True(level.failPanel.activeSelf);
		Assert.False(level.completePanel.activeSelf);
		Assert.False(level.pausePanel.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0, PlayerPrefs.GetInt("L2"));
	}

	[Fact]
	public void NextShowsInScenesOneToFourAndButtonsLoadWithTimeRunning()
	{
		Level(4);
		Host.Frame(0.05f);
		Assert.True(level.next.activeSelf);
		// Each button is called with time stopped and must restore timeScale 1 before loading.
		Time.timeScale = 0;
		level.Restart();
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal(1f, Time.timeScale);
		Level(5);
		Host.Frame(0.05f);
		Assert.False(level.next.activeSelf);
		Time.timeScale = 0;
		level.Menu();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Time.timeScale = 0;
		level.Next();
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("Application.Quit", Printed(level.Yes));
	}

	[Fact]
	public void SoundOffMutesTheNextLevelAndSoundOnPlaysIt()
	{
		Level(1);
		Host.Frame(0.05f);
		Assert.Equal(1f, AudioListener.volume);
		// SoundOff stores 1, so the next level starts muted; SoundOn's 0 makes the following level
		// set volume 1 again.
		level.SoundOff();
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Assert.False(level.soundOffButton.activeSelf);
		Assert.True(level.soundOnButton.activeSelf);
		Level(1);
		Host.Frame(0.05f);
		Assert.Equal(0f, AudioListener.volume);
		level.SoundOn();
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.True(level.soundOffButton.activeSelf);
		Assert.False(level.soundOnButton.activeSelf);
		Level(1);
		Host.Frame(0.05f);
		Assert.Equal(1f, AudioListener.volume);
	}

	[Fact]
	public void InstructionsOpenAndClose()
	{
		Level(1);
		level.InsttructionsButton();
		Assert.True(level.InstructionPanel.activeSelf);
		level.BackButtonInsttructions();
		Assert.False(level.InstructionPanel.activeSelf);
	}
}
