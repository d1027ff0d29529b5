/*
 * Drives the main menu through a static engine host: the constructor registers scenes, loads the
 * menu, clears the sound log and steps one short frame. Each test then advances time and input
 * with Host.Run and Host.Do. It checks engine state, PlayerPrefs and QualitySettings.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests {

	public MenuTests () {
		Scenes.Register();
		Engine.Load("main_menu");
		// Cleared so the hover test's exact match on played sees only sounds made in that test.
		Engine.played.Clear();
		Host.Run(0.02f);
	}

	static GameObject[] ActiveCams () {
		return Engine.objects.Where(o => o.activeInHierarchy && o.GetComponent<Camera>() != null).ToArray();
	}

	[Fact]
	public void BackgroundSwitchesToThePickedCamEveryFiveSeconds () {
		MainMenuCamSwitch camSwitch = GameObject.Find("GameController").GetComponent<MainMenuCamSwitch>();
		// The next camera is chosen at random, so the test reads the private pick before each wait
		// and expects that camera rather than a fixed name.
		FieldInfo picked = typeof(MainMenuCamSwitch).GetField("randomCam", BindingFlags.Instance | BindingFlags.NonPublic);
		Assert.Equal(new[] { "cam 1" }, ActiveCams().Select(o => o.name));
		for(int i = 0; i < 2; i++){
			int next = (int)picked.GetValue(camSwitch);
			// Just over five seconds, so the switch due at five has happened.
			Host.Run(5.1f);
			Assert.Equal(new[] { "cam " + next }, ActiveCams().Select(o => o.name));
		}
		Assert.Contains("Hold R to Reset Levels", Engine.drawn);
	}

	[Fact]
	public void HoldingRThreeSecondsResetsTheLevels () {
		PlayerPrefs.SetInt("LevelDifficulty", 4);
		Host.Run(5.1f);
		// Holding for 2.9 seconds is under the three-second threshold, so the stored difficulty of
		// 4 must survive.
		Host.Do("hold R 2.9");
		Assert.Equal(4, PlayerPrefs.GetInt("LevelDifficulty"));
		// Another 0.2 seconds brings the hold to 3.1, past three, so difficulty is reset to 0.
		Host.Do("hold R 0.2");
		Assert.Equal(0, PlayerPrefs.GetInt("LevelDifficulty"));
		Assert.Contains("RESET COMPLETE", Engine.drawn);
	}

	[Fact]
	public void ButtonsGrowSwitchMenusStartAndQuit () {
		Host.Do("hover Options");
		Assert.Equal(new[] { "button hover" }, Engine.played);
		Host.Run(0.2f);
		Assert.True(GameObject.Find("Options").transform.localScale.x > 1.05f);
		Host.Do("click Options");
		Assert.Null(GameObject.Find("Main Menu"));
		Host.Do("click Back");
		Assert.Null(GameObject.Find("Options Menu"));

		Host.Run(5.1f);
		Host.Do("click Start");
		// At 1.4 seconds the fade is nearly opaque but the scene is unchanged; by 1.6 seconds the
		// level has loaded.
		Host.Run(1.4f);
		Assert.Equal("main_menu", Engine.scene);
		Assert.DoesNotContain("Hold R to Reset Levels", Engine.drawn);
		Assert.True(GameObject.Find("Fade").GetComponent<GUITexture>().color.a > 0.9f);
		Host.Run(0.2f);
		Assert.Equal("level", Engine.scene);

		Engine.Load("main_menu");
		Host.Do("click Quit");
		// Quit follows the same fade timing, quitting between 1.4 and 1.6 seconds.
		Host.Run(1.4f);
		Assert.False(Engine.quit);
		Host.Run(0.2f);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void OptionsApplyAndSave () {
		PlayerPrefs.SetInt("AAStatus", 0);
		PlayerPrefs.SetInt("VSyncStatus", 0);
		PlayerPrefs.SetInt("Reflections", 0);
		Host.Do("click Options");
		Assert.Equal("aa off", GameObject.Find("AA").GetComponent<GUITexture>().texture.name);
		foreach(string toggle in new[] { "AA", "VSync", "Reflections" }){
			Host.Do("click " + toggle);
		}
		// From all-zero prefs, one click each sets AA to 8, vSync to 2 and reflections to 1; a
		// second AA click returns it to 0.
		Assert.Equal((8, 2, 1), (QualitySettings.antiAliasing, QualitySettings.vSyncCount, PlayerPrefs.GetInt("Reflections")));
		Assert.Equal((8, 2), (PlayerPrefs.GetInt("AAStatus"), PlayerPrefs.GetInt("VSyncStatus")));
		Assert.Equal("reflections on", GameObject.Find("Reflections").GetComponent<GUITexture>().texture.name);
		Host.Do("click AA");
		Assert.Equal((0, 0), (QualitySettings.antiAliasing, PlayerPrefs.GetInt("AAStatus")));

		Host.Do("drag 480 330");
		Host.Do("drag 560 430");
		// The stored volume is ten times the listener volume, so 5 matches 0.5.
		Assert.Equal(5.0f, PlayerPrefs.GetFloat("VolumeState"), 1);
		Assert.Equal(0.5f, AudioListener.volume, 1);
		// Sensitivity is checked only after another frame.
		Host.Run(0.02f);
		Assert.Equal(10.0f, PlayerPrefs.GetFloat("MouseSensetivity"), 1);
	}

	[Fact]
	public void ModelPipeBuildsAColumnOfParts () {
		Engine.Load("pipe");
		new GameObject("Pipe Base");
		// Length 4 gives parts 1 to 3 at heights 1 to 3 under the renamed base, with no fourth
		// part.
		PipeCreater.lenght = 4;
		PipeCreater.ModelPipe();
		Assert.Null(GameObject.Find("Pipe Base"));
		for(int i = 1; i < 4; i++){
			Transform part = GameObject.Find("pipe_part " + i).transform;
			Assert.Equal("pipe", part.parent.gameObject.name);
			Assert.Equal(i, part.position.y, 3);
			Assert.Equal(1, part.rotation.w);
		}
		Assert.Null(GameObject.Find("pipe_part 4"));

		// A length left at 0 only renames the base.
		GameObject.Find("pipe").name = "Pipe Base";
		PipeCreater.lenght = 0;
		PipeCreater.ModelPipe();
		Assert.NotNull(GameObject.Find("pipe"));
	}
}
