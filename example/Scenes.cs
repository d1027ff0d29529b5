using UnityEngine;

// The game's scenes, built in code as the Unity editor would hold them.
public static class Scenes {

	public static void Register () {
		Engine.scenes["main_menu"] = MainMenu;
	}

	static GameObject Make (string name, GameObject parent = null, string tag = "Untagged") {
		GameObject o = new GameObject(name);
		o.tag = tag;
		if(parent != null){
			o.transform.SetParent(parent.transform);
		}
		return o;
	}

	static AudioClip Clip (string name) {
		return new AudioClip { name = name };
	}

	static Texture Tex (string name) {
		return new Texture { name = name };
	}

	static void MainMenu () {
		GameObject gc = Make("GameController", null, "GameController");
		MainMenuCamSwitch camSwitch = gc.AddComponent<MainMenuCamSwitch>();
		camSwitch.cams = new GameObject[14];
		for(int i = 1; i <= 14; i++){
			camSwitch.cams[i - 1] = Make("cam " + i);
			camSwitch.cams[i - 1].AddComponent<Camera>();
			camSwitch.cams[i - 1].SetActive(i == 1);
		}
		GUITexture fade = Make("Fade").AddComponent<GUITexture>();

		GameObject mainMenu = Make("Main Menu");
		GameObject start = Make("Start", mainMenu);
		GameObject options = Make("Options", mainMenu);
		GameObject quit = Make("Quit", mainMenu);
		foreach(GameObject button in new[] { start, options, quit }){
			button.AddComponent<OnMouse>().enterMouseSound = Clip("button hover");
		}
		OnMouseDownLoadLevel load = start.AddComponent<OnMouseDownLoadLevel>();
		load.levelToLoad = "level";
		load.texture = fade;
		load.isStartButton = true;
		load = quit.AddComponent<OnMouseDownLoadLevel>();
		load.texture = fade;
		load.isQuitButton = true;

		GameObject optionsMenu = Make("Options Menu");
		OnMouseDownChangeMenu change = options.AddComponent<OnMouseDownChangeMenu>();
		change.menu1 = mainMenu;
		change.menu2 = optionsMenu;
		AATrigger aa = Make("AA", optionsMenu).AddComponent<AATrigger>();
		aa.gameObject.AddComponent<GUITexture>();
		aa.on = Tex("aa on");
		aa.off = Tex("aa off");
		VsyncTrigger vsync = Make("VSync", optionsMenu).AddComponent<VsyncTrigger>();
		vsync.gameObject.AddComponent<GUITexture>();
		vsync.on = Tex("vsync on");
		vsync.off = Tex("vsync off");
		ReflectionsTrigger reflections = Make("Reflections", optionsMenu).AddComponent<ReflectionsTrigger>();
		reflections.gameObject.AddComponent<GUITexture>();
		reflections.on = Tex("reflections on");
		reflections.off = Tex("reflections off");
		VolumeSlider volume = Make("Volume", optionsMenu).AddComponent<VolumeSlider>();
		volume.xPos = 2;
		volume.yPos = 2;
		MouseSensetivitySlider mouse = Make("Mouse Sensitivity", optionsMenu).AddComponent<MouseSensetivitySlider>();
		mouse.xPos = 2;
		mouse.yPos = 1.5f;
		change = Make("Back", optionsMenu).AddComponent<OnMouseDownChangeMenu>();
		change.menu1 = optionsMenu;
		change.menu2 = mainMenu;
		optionsMenu.SetActive(false);
	}
}
