/*
 * Drives the level through Host commands and Engine ticks and checks the scene, drawn text, played
 * sounds and PlayerPrefs. Start registers the scenes, stores the difficulty, loads the level and
 * runs one tick so Awake and Start have run. It then clears sounds and keeps the controller and
 * player scripts. Engine and PlayerPrefs are static, so their values carry over between tests, and
 * every test begins with Start.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class LevelTests {

	GameControllerScript gc;
	PlayerMainScipt pm;

	void Start (int difficulty) {
		Scenes.Register();
		// Set before Load so the level built next reads it.
		PlayerPrefs.SetInt("LevelDifficulty", difficulty);
		Engine.Load("level");
		Host.Run(0.02f);
		// Drops sounds from that first tick so each test's played list starts empty.
		Engine.played.Clear();
		gc = GameObject.Find("GameController").GetComponent<GameControllerScript>();
		pm = GameObject.Find("Player").GetComponent<PlayerMainScipt>();
	}

	static DamagedSystem[] Damaged () {
		// Reads Engine.objects directly, so systems on inactive objects count too.
		return Engine.objects.Select(o => o.GetComponent<DamagedSystem>()).Where(s => s != null && s.damaged).ToArray();
	}

	static void RepairAll () {
		foreach(DamagedSystem s in Damaged()){
			// Clears the flags directly, skipping the hold-E repair, so the drain stops.
			s.damaged = false;
		}
	}

	static bool Shown (string name) {
		// Find skips inactive objects, so this means active in the hierarchy, not merely present.
		return GameObject.Find(name) != null;
	}

	float Recharge (float seconds) {
		float before = gc.powerLevel;
		Host.Run(seconds);
		return gc.powerLevel - before;
	}

	[Fact]
	public void LevelStartsWithOneDamagedSystemAndTheTutorial () {
		Start(0);
		Assert.Equal("LEVEL 1", GameObject.Find("Level Text").GetComponent<GUIText>().text);
		Assert.Equal(30, gc.powerLevel, 0);
		DamagedSystem system = Assert.Single(Damaged());
		Assert.Equal(new[] { system.gameObject.name + " icon" }, Engine.objects.Where(o => o.activeInHierarchy && o.name.EndsWith(" icon")).Select(o => o.name));
		Assert.Equal(1, GameObject.Find("Fade").GetComponent<GUITexture>().color.a);
		Assert.Contains("Press TAB to access secutiy cameras\n- View Enemy Positions", Engine.drawn);
		Host.Run(3.1f);
		Assert.False(Shown("Fade"));
	}

	[Theory]
	[InlineData(0, 1, true)]
	[InlineData(2, 2, false)]
	[InlineData(4, 3, false)]
	public void EnemiesAndTutorialByDifficulty (int difficulty, int enemies, bool tutorial) {
		Start(difficulty);
		Assert.Equal(enemies, Engine.objects.Count(o => o.activeInHierarchy && o.CompareTag("Enemy")));
		Assert.Equal(tutorial, Shown("Tutorial"));
	}

	[Fact]
	public void DamagedSystemDrainsPowerThenFullPowerAsksForSecurity () {
		Start(1);
		// At 0.04 drain against 0.02 recharge per tick, 50 ticks give 50 × (0.02 − 0.04) = −1.
		Assert.True(Recharge(1) < -0.9f);
		Assert.StartsWith("Draining", Engine.drawn.Single(t => t.StartsWith("Draining") || t.StartsWith("Recharging")));
		Assert.Contains("RESTORE SHIP POWER", Engine.drawn);
		RepairAll();
		// Once repaired, 50 ticks × 0.02 give +1.
		Assert.Equal(1, Recharge(1), 1);
		Assert.Contains(Engine.drawn, t => t.StartsWith("Recharging +"));
		Assert.False(Shown("Lights"));
		Assert.False(Shown("Power Bar 4"));

		gc.powerLevel = 99.9f;
		// From 99.9 at 0.02 per tick, power reaches 100 in about five ticks, leaving most of 2.1 s
		// for the full-power state.
		Host.Run(2.1f);
		Assert.True(Shown("Lights"));
		Assert.True(Shown("Power Bar 4"));
		Assert.Contains("ACTIVATE SECURITY SYSTEMS", Engine.drawn);
		Assert.Contains("Full Power", Engine.drawn);
		Assert.Equal(2, Engine.objects.Count(o => o.name == "Find Helper(Clone)"));
	}

	// Below difficulty 6 the shown change is rounded up to tenths; from 6 it is shown as it is.
	[Theory]
	[InlineData(5, 0.02f, 8.1f)]
	[InlineData(6, 0.01f, 4.0f)]
	public void RechargeAndItsMessageByDifficulty (int difficulty, float perStep, float shown) {
		Start(difficulty);
		RepairAll();
		Assert.Equal(50 * perStep, Recharge(1), 3);
		string message = Engine.drawn.Single(t => t.StartsWith("Recharging +"));
		// "Recharging +" is 12 characters, so the number after the plus is parsed.
		Assert.Equal(shown, float.Parse(message.Substring(12)), 3);
	}

	[Fact]
	public void FullPowerFaltersTo90AfterHundredByLevelSeconds () {
		Start(3);
		RepairAll();
		gc.powerLevel = 100;
		// At 32.9 s power is still full and silent, and by 33.2 s it has dropped, so the threshold
		// fits 100 / 3 ≈ 33.3 s at difficulty 3.
		Host.Run(32.9f);
		Assert.Equal(100, gc.powerLevel);
		Assert.Empty(Engine.played);
		Host.Run(0.3f);
		Assert.InRange(gc.powerLevel, 90, 91);
		Assert.Equal(new[] { "power fail" }, Engine.played);
	}

	[Fact]
	public void HoldingEFourSecondsRepairsTheSystem () {
		Start(1);
		GameObject system = Assert.Single(Damaged()).gameObject;
		// go puts the player one unit before the system facing it, so the view ray meets its
		// collider.
		Host.Do("go " + system.name);
		Assert.Contains("DAMAGED(E)", Engine.drawn);
		// Looking away at open space stops the repair: no sound, bar or prompt, and it starts over.
		Host.Do("hold E 1");
		// The player now stands at (0, 0, -1) looking along +z, where no collider lies on x = 0.
		Host.Do("go Minimap");
		Assert.True(GameObject.Find("Main Camera").GetComponent<AudioSource>().mute);
		Assert.False(Shown("Repair Background"));
		Assert.DoesNotContain("DAMAGED(E)", Engine.drawn);
		Host.Do("go " + system.name);
		// 3.9 s is not enough and 0.2 s more is, so the repair completes between 3.9 and 4.1 s of
		// holding.
		Host.Do("hold E 3.9");
		Assert.True(Shown("Repair Background"));
		Assert.Single(Damaged());
		Host.Do("hold E 0.2");
		Assert.Empty(Damaged());
		Assert.Contains("FIXED", Engine.drawn);
		Assert.False(Shown(system.name + " icon"));
		Assert.False(Shown("Repair Background"));
		Assert.Equal(new[] { "repair complete" }, Engine.played);
	}

	[Fact]
	public void SecurityWinsOnlyAtFullPowerAndLoadsTheNextLevel () {
		Start(1);
		RepairAll();
		Host.Do("go Security");
		// Below full power E only plays the power fail sound and the difficulty stays 1.
		Host.Do("press E");
		Assert.Equal(new[] { "power fail" }, Engine.played);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelDifficulty"));

		gc.powerLevel = 100;
		Host.Do("press E");
		Assert.Equal(new[] { "power fail", "security activated" }, Engine.played);
		Assert.True(Shown("Level Complete Fader(Clone)"));
		Assert.Equal(2, PlayerPrefs.GetInt("LevelDifficulty"));
		Assert.Equal(0, Engine.objects.Count(o => o.activeInHierarchy && o.CompareTag("Enemy")));
		// Difficulty rises at once but the level reloads about ten seconds later: same controller
		// at 9.9 s, a new one by 10.1 s.
		Host.Run(9.9f);
		Assert.Same(gc, GameObject.Find("GameController").GetComponent<GameControllerScript>());
		Host.Run(0.2f);
		Assert.NotSame(gc, GameObject.Find("GameController").GetComponent<GameControllerScript>());
		Assert.Equal("LEVEL 2", GameObject.Find("Level Text").GetComponent<GUIText>().text);
	}

	[Fact]
	public void LogsShowAndCloseWithEOrEscape () {
		Start(1);
		// Half a second first, since the logs ignore E for 0.5 s.
		Host.Run(0.5f);
		Host.Do("go Log 1");
		Assert.Contains("READ(E)", Engine.drawn);
		Host.Do("press E");
		Assert.Equal("captains log", GameObject.Find("Log UI").GetComponent<GUITexture>().texture.name);
		Host.Run(0.5f);
		Host.Do("press E");
		Assert.False(Shown("Log UI"));

		Host.Run(0.5f);
		Host.Do("go Log 2");
		Host.Do("press E");
		Assert.Equal("security officers log", GameObject.Find("Log UI").GetComponent<GUITexture>().texture.name);
		Host.Run(0.5f);
		Assert.True(Shown("Blinker"));
		Host.Do("press Escape");
		Assert.False(Shown("Log UI"));
		Assert.False(Shown("Blinker"));
		Assert.Same(gc, GameObject.Find("GameController").GetComponent<GameControllerScript>());
	}

	[Fact]
	public void LogsWaitHalfASecondBeforeClosingOrOpening () {
		Start(1);
		Host.Run(0.5f);
		Host.Do("go Log 1");
		Host.Do("press E");
		// A press takes two ticks, so this second E comes well within 0.5 s and the log stays
		// open.
		Host.Do("press E");
		Assert.True(Shown("Log UI"));
		Host.Run(0.5f);
		Host.Do("press E");
		Assert.False(Shown("Log UI"));
		Host.Do("press E");
		Assert.False(Shown("Log UI"));
		Host.Run(0.5f);
		Host.Do("press E");
		Assert.True(Shown("Log UI"));
	}

	[Fact]
	public void TabSwitchesToTheSecurityCamerasAndBack () {
		Start(1);
		Host.Do("press Tab");
		Assert.Equal((false, true, true, false, true), (Shown("Main Camera"), Shown("Security Cams"), Shown("Security Cam UI"), Shown("Flashlight"), Shown("Player Mesh")));
		Assert.False(GameObject.Find("Player").GetComponent<FirstPersonController>().enabled);
		Host.Do("press Tab");
		Assert.Equal((true, false, false, true, false), (Shown("Main Camera"), Shown("Security Cams"), Shown("Security Cam UI"), Shown("Flashlight"), Shown("Player Mesh")));
	}

	[Fact]
	public void LockerHidesThePlayerUnlessSeen () {
		Start(1);
		FirstPersonController fpc = GameObject.Find("Player").GetComponent<FirstPersonController>();
		pm.health = 50;
		fpc.stamina = 50;
		Host.Do("go Locker");
		Assert.Contains("HIDE(E)", Engine.drawn);
		Host.Do("press E");
		Assert.Equal((false, true), (Shown("Player"), Shown("Locker Cam")));
		Host.Run(1);
		// 50 hidden ticks raise health by 0.5 to 0.6 and stamina by 5 to 6, about 0.01 and 0.1 per
		// tick.
		Assert.InRange(pm.health, 50.5f, 50.6f);
		Assert.InRange(fpc.stamina, 55, 56);
		Host.Do("press E");
		Assert.Equal((true, false), (Shown("Player"), Shown("Locker Cam")));

		// Standing before enemy 1 gets the player seen, so the locker shows In Ememy Sight and E
		// no longer hides.
		Host.Do("go enemy 1");
		Host.Do("go Locker");
		Assert.Contains("In Ememy Sight", Engine.drawn);
		Host.Do("press E");
		Assert.True(Shown("Player"));
	}

	[Fact]
	public void EnemyInViewIsSightedOncePerTenSeconds () {
		Start(1);
		Host.Do("go enemy 1");
		Assert.Equal(new[] { "enemy sighted" }, Engine.played);
		Assert.True(pm.seenByEnemy);
		Host.Run(9.5f);
		Assert.Single(Engine.played);
		Host.Do("go Locker");
		// Ten seconds after the sighting and out of view, seenByEnemy has cleared with still only
		// one sound.
		Host.Run(0.5f);
		Assert.False(pm.seenByEnemy);
		Assert.Single(Engine.played);
	}

	[Fact]
	public void HealthShowsOnScreenAndGameOverBelowOne () {
		Start(1);
		pm.health = 40;
		Host.Run(0.04f);
		// 120 = 40 × 3 and 300 = 100 × 3, stamina's starting value, so both bars are 3 px per
		// point.
		Assert.Equal(120, GameObject.Find("Health Bar").GetComponent<GUITexture>().pixelInset.width, 0);
		Assert.Equal(300, GameObject.Find("Stamina Bar").GetComponent<GUITexture>().pixelInset.width, 0);
		Assert.Equal(0.4f, GameObject.Find("Damage Indicator").GetComponent<GUITexture>().color.a, 2);
		Host.Run(2);
		// Two seconds, 100 ticks, add 2 to 2.2 health, about 0.02 per tick.
		Assert.InRange(pm.health, 42, 42.2f);
		Assert.NotEqual(0, GameObject.Find("Main Camera").GetComponent<UnityStandardAssets.ImageEffects.Vortex>().angle);

		pm.health = 0.5f;
		Host.Run(0.02f);
		Assert.Equal("black", gc.GetComponent<GUITexture>().texture.name);
		Assert.Contains("game over", Engine.played);
		// game_over has no builder registered, so Engine.Load makes it an empty scene; the test
		// checks only its name.
		Host.Run(3);
		Assert.Equal("game_over", Engine.scene);
	}

	[Fact]
	public void LeftMouseSwitchesTheFlashlightThatFollowsTheCamera () {
		Start(1);
		GameObject light = GameObject.Find("Flashlight").GetComponent<FlashlightScript>().flashlight;
		Host.Do("press Mouse0");
		Assert.False(light.activeSelf);
		Assert.Equal(new[] { "flashlight switch" }, Engine.played);
		Host.Do("press Mouse0");
		Assert.True(light.activeSelf);

		Transform cam = GameObject.Find("Main Camera").transform;
		// About 45° around x (sin 22.5° ≈ 0.3827, cos 22.5° ≈ 0.9239), to see the flashlight turn
		// with the camera.
		cam.localRotation = new Quaternion(0.3827f, 0, 0, 0.9239f);
		Host.Run(1);
		Assert.Equal(cam.rotation.x, light.transform.rotation.x, 2);
	}

	[Fact]
	public void LightFlickersAndTheMinimapIconFollowsThePlayer () {
		Start(1);
		GameObject bulb = GameObject.Find("Flickering Light").GetComponent<FlickeringScript>()._object;
		bool on = false, off = false;
		// 500 ticks, 10 s, must show the bulb both on and off at least once.
		for(int i = 0; i < 500; i++){
			Host.Run(0.02f);
			on |= bulb.activeSelf;
			off |= !bulb.activeSelf;
		}
		Assert.True(on && off);

		Transform player = GameObject.Find("Player").transform, icon = GameObject.Find("Player Icon").transform;
		player.position = new Vector3(14.8f, 0, 14.59f);
		Host.Run(0.02f);
		Assert.Equal((0.34f, 0.34f, 5f), (icon.localPosition.x, icon.localPosition.y, icon.localPosition.z));
		// 52.6578 world units in x and 36.82164 in z move the icon by 1 in x and y, the map's
		// scale on each axis.
		player.position = new Vector3(14.8f + 52.6578f, 0, 14.59f + 36.82164f);
		Host.Run(0.02f);
		Assert.Equal(1.34f, icon.localPosition.x, 3);
		Assert.Equal(1.34f, icon.localPosition.y, 3);
	}

	[Fact]
	public void EscapeLeavesForTheMenuButNotFromTheCameras () {
		Start(1);
		Host.Do("press Tab");
		// From the cameras Escape keeps the level; after Tab back it loads main_menu.
		Host.Do("press Escape");
		Assert.Equal("level", Engine.scene);
		Host.Do("press Tab");
		Host.Do("press Escape");
		Assert.Equal("main_menu", Engine.scene);
	}
}
