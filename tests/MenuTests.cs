/*
 * Tests for Menu: page switching, level select gated by stored progress under "level", new game
 * and scene loads, and volume under key "1". They also cover pausing with Escape, colour-blind
 * mode under "colorblind", and the speedrun page. Menu() builds the pages with main, colour-blind
 * and tutorial shown and the rest hidden, plus the slider, speedrun text and two level images.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class MenuTests : SceneTest
{
	static GameObject Page(string name, bool active)
	{
		var g = new GameObject(name);
		g.SetActive(active);
		return g;
	}

	static T UI<T>(string name) where T : Component, new() { return new GameObject(name).AddComponent<T>(); }

	static Menu Menu()
	{
		Menu m = new GameObject("Menu").AddComponent<Menu>();
		(m.main, m.coloblind, m.tut) = (Page("main", true), Page("colourblind", true), Page("tutorial", true));
		(m.levels, m.levels2, m.levels3, m.levels_run, m.settings) = (Page("levels", false), Page("levels2", false), Page("levels3", false), Page("run", false), Page("settings", false));
		(m.slider, m.speedrun_text_obj, m.green) = (UI<Slider>("slider").gameObject, UI<Text>("text").gameObject, new Color(0, 1, 0, 1));
		m.imgs = new[] { UI<Image>("1").gameObject, UI<Image>("2").gameObject };
		return m;
	}

	[Fact]
	public void LevelSelectTurnsPagesAndLoadsOnlyUnlockedLevels()
	{
		Menu m = Menu();
		Frames();
		// After the first frame stored progress reads 1, so only the first level image is green.
		Assert.Equal(1, PlayerPrefs.GetInt("level"));
		Assert.Equal((m.green, default(Color)), (m.imgs[0].GetComponent<Image>().color, m.imgs[1].GetComponent<Image>().color));
		m.Play();
		Assert.Equal((false, true), (m.main.active, m.levels.active));
		m.Next();
		Assert.Equal((false, true), (m.levels.active, m.levels2.active));
		m.Previous();
		Assert.Equal((true, false), (m.levels.active, m.levels2.active));
		m.Close();
		Assert.Equal((true, false), (m.main.active, m.levels.active));
		m.OnClicked(UI<Button>("2"));
		Frames();
		// Button "2" loads nothing while progress is 1.
		Assert.Equal(0, Application.loadedLevel);
		PlayerPrefs.SetInt("level", 3);
		m.OnClicked(UI<Button>("2"));
		Frames();
		// With progress 3 the same button loads level 2.
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void NewGameEditorAndMainMenuLoadTheirLevels()
	{
		Menu m = Menu();
		Frames();
		PlayerPrefs.SetInt("level", 7);
		m.NewGame();
		Frames();
		// NewGame resets progress from 7 to 1 and loads level 1.
		Assert.Equal((1, 1), (Application.loadedLevel, PlayerPrefs.GetInt("level")));
		m.LevelEditor();
		Frames();
		Assert.Equal(11, Application.loadedLevel);
		m.ToMainMenu();
		Frames();
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void SettingsShowTheSavedVolumeStopTimeAndSaveTheNewOne()
	{
		PlayerPrefs.SetFloat("1", 0.6f);
		Menu m = Menu();
		Frames();
		Assert.Equal(0.6f, AudioListener.volume);
		m.Settings();
		Frames();
		// The saved volume is applied at start; Settings shows it on the slider and stops time.
		Assert.Equal((true, false, 0.6f, 0f), (m.settings.active, m.main.active, m.slider.GetComponent<Slider>().value, Time.timeScale));
		m.AudioChange(0.3f);
		Frames();
		Assert.Equal(0.3f, AudioListener.volume);
		m.SaveSettings();
		Frames();
		// SaveSettings stores the new volume, returns to main and restores time.
		Assert.Equal((0.3f, false, true, 1f), (PlayerPrefs.GetFloat("1"), m.settings.active, m.main.active, Time.timeScale));
	}

	[Fact]
	public void EscapeTogglesThePauseInALevelAndHTheHints()
	{
		Application.loadedLevel = 6;
		Menu m = Menu();
		(m.cam, m.player, m.cursor, m.can) = (new GameObject("cam"), Player(), new GameObject("cursor"), true);
		Blur blur = m.cam.AddComponent<Blur>();
		MouseLock mouseLock = m.cam.AddComponent<MouseLock>();
		FirstPersonController controller = m.player.AddComponent<FirstPersonController>();
		Levels zone = Finish("red");
		(zone.wall01, blur.enabled) = (Part("wall01"), false);
		Sphere ball = Ball("red");
		Frames();
		Send(zone, "OnTriggerEnter", ball);
		m.AudioChange(0.4f);
		Input.Press(KeyCode.Escape);
		Frames();
		// At level 6 Escape opens the pause: blur on, controls off, cursor object hidden and
		// settings shown.
		Assert.Equal((true, false, false, false, true), (blur.enabled, mouseLock.enabled, controller.enabled, m.cursor.active, m.settings.active));
		// Pausing also saves the volume, frees the cursor and sets timeScale 0.
		Assert.Equal((0.4f, true, 0f, CursorLockMode.None), (PlayerPrefs.GetFloat("1"), Cursor.visible, Time.timeScale, Cursor.lockState));
		float x = zone.wall01.transform.position.x;
		Frames(10);
		// While paused the zone's wall does not move.
		Assert.Equal(x, zone.wall01.transform.position.x);
		Input.Press(KeyCode.Escape);
		Frames(2);
		Assert.Equal((false, true, true, true, false, 1f), (blur.enabled, mouseLock.enabled, controller.enabled, m.cursor.active, m.settings.active, Time.timeScale));
		// A second Escape resumes, and the wall moves on.
		Assert.True(zone.wall01.transform.position.x > x);
		Input.Press(KeyCode.Escape);
		Frames();
		m.SaveSettings();
		Assert.Equal((false, true, true, true, false), (blur.enabled, mouseLock.enabled, controller.enabled, m.cursor.active, m.settings.active));
		Input.Press(KeyCode.H);
		Frames();
		// H hides the tutorial page.
		Assert.False(m.tut.active);
	}

	[Fact]
	public void ColourBlindModeIsStoredAppliedAndRestored()
	{
		Menu m = Menu();
		Frames();
		(m.settings.active, m.main.active) = (true, false);
		m.ChangeMod(UI<Button>("Deuteranopia"));
		// The button's name picks the mode, is stored and returns to main.
		Assert.Equal((SimulateColorBlindness.ColorBlindnessType.Deuteranopia, "Deuteranopia", false, true), (SimulateColorBlindness.type, PlayerPrefs.GetString("colorblind"), m.settings.active, m.main.active));
		m.ChangeMod(UI<Button>("Sepia"));
		// Sepia leaves the type unchanged.
		Assert.Equal(SimulateColorBlindness.ColorBlindnessType.Deuteranopia, SimulateColorBlindness.type);
		PlayerPrefs.SetString("colorblind", "Tritanomaly");
		Menu();
		Frames();
		// A new Menu applies the stored mode at start.
		Assert.Equal(SimulateColorBlindness.ColorBlindnessType.Tritanomaly, SimulateColorBlindness.type);
		m.ColorblindSettings();
		// ColorblindSettings toggles the colour-blind page.
		Assert.False(m.coloblind.active);
		m.ColorblindSettings();
		Assert.True(m.coloblind.active);
	}

	[Fact]
	public void SpeedrunOpensOnlyAfterTheLastLevelAndStoreAndQuitAreAsked()
	{
		Menu m = Menu();
		Frames();
		Text text = m.speedrun_text_obj.GetComponent<Text>();
		m.Speedrun();
		// With progress under 16 the page stays shut and the text flashes at (5,5,5,1).
		Assert.Equal((false, new Color(5, 5, 5, 1)), (m.levels_run.active, text.color));
		Frames();
		// One frame later its alpha has fallen to 0.995.
		Assert.Equal(0.995f, text.color.a, 4);
		PlayerPrefs.SetInt("level", 16);
		m.Speedrun();
		Assert.True(m.levels_run.active);
		m.Steam();
		m.Quit();
		// The store method opens a store page URL, and Quit asks the application to quit.
		Assert.StartsWith("http://store.", Application.openedURL);
		Assert.True(Application.quitRequested);
	}
}
