/*
 * Builds the main menu and level scenes in code: each builder creates objects, adds components and
 * sets the fields the scripts expect, and Register files both builders in Engine.scenes by name.
 * Make, Hud, Solid, Clip and Tex are shorthands shared by both builders. Each GameObject joins
 * Engine.objects as it is constructed, so builders only wire fields; scripts on active objects
 * wake at the first Tick after Engine.Load.
 */
using UnityEngine;

// The game's scenes, built in code as the Unity editor would hold them.
public static class Scenes {

	public static void Register () {
		// Must run before Engine.Load of either name, which looks the builder up here.
		Engine.scenes["main_menu"] = MainMenu;
		Engine.scenes["level"] = Level;
	}

	static GameObject Make (string name, GameObject parent = null, string tag = "Untagged") {
		GameObject o = new GameObject(name);
		// Scripts find the controller and player by tag, and FindGameObjectWithTag takes the first
		// active match.
		o.tag = tag;
		if(parent != null){
			// SetParent keeps the new object's world origin, so under a moved parent the child
			// gets an offsetting local position, e.g. (-10, 0, -10) under system 1 at (10, 0, 10).
			o.transform.SetParent(parent.transform);
		}
		return o;
	}

	// A HUD piece: a GUI texture on screen.
	static GUITexture Hud (string name, GameObject parent = null) {
		return Make(name, parent).AddComponent<GUITexture>();
	}

	// Something the player's ray can meet, spread out from the rest.
	static GameObject Solid (string name, string tag, float x, float z, float radius = 0.5f) {
		GameObject o = Make(name, null, tag);
		o.transform.position = new Vector3(x, 0, z);
		// This sphere at (x, 0, z) is what Physics.Raycast tests a ray against.
		o.AddComponent<Collider>().radius = radius;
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
			// Only cam 1 starts active, so it is the camera Print names at first.
			camSwitch.cams[i - 1].SetActive(i == 1);
		}
		GUITexture fade = Hud("Fade");

		GameObject mainMenu = Make("Main Menu");
		GameObject start = Make("Start", mainMenu);
		GameObject options = Make("Options", mainMenu);
		GameObject quit = Make("Quit", mainMenu);
		foreach(GameObject button in new[] { start, options, quit }){
			button.AddComponent<OnMouse>().enterMouseSound = Clip("button hover");
		}
		// Start loads level behind the shared Fade texture; Quit gets the same fade but no level
		// name.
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
		AATrigger aa = Hud("AA", optionsMenu).gameObject.AddComponent<AATrigger>();
		aa.on = Tex("aa on");
		aa.off = Tex("aa off");
		VsyncTrigger vsync = Hud("VSync", optionsMenu).gameObject.AddComponent<VsyncTrigger>();
		vsync.on = Tex("vsync on");
		vsync.off = Tex("vsync off");
		ReflectionsTrigger reflections = Hud("Reflections", optionsMenu).gameObject.AddComponent<ReflectionsTrigger>();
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
		// Deactivated after its children are made, so Find, which skips inactive objects, cannot
		// reach Back or the sliders while the main menu shows.
		optionsMenu.SetActive(false);
	}

	static void Level () {
		// All controller scripts share the one object tagged GameController, which DamagedSystem
		// and the logs look up by tag.
		GameObject controller = Make("GameController", null, "GameController");
		GameControllerScript gc = controller.AddComponent<GameControllerScript>();
		PowerLevelUI power = controller.AddComponent<PowerLevelUI>();
		controller.AddComponent<InactivePlayerStatusHelper>();
		MiniMapPlayerPos minimap = controller.AddComponent<MiniMapPlayerPos>();
		gc.chasingPlayer = controller.AddComponent<AudioSource>();
		TutorialScript tutorial = Make("Tutorial").AddComponent<TutorialScript>();

		GameObject player = Make("Player", null, "Player");
		player.AddComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>();
		PlayerMainScipt pm = player.AddComponent<PlayerMainScipt>();
		player.AddComponent<MeshRenderer>();
		PlayerSight sight = player.AddComponent<PlayerSight>();
		sight.FOV = 60;
		sight.enemySighted = Clip("enemy sighted");
		// A child of Player, so it follows the player and goes inactive with it when a locker
		// hides the player.
		GameObject cam = Make("Main Camera", player, "MainCamera");
		cam.AddComponent<Camera>();
		PlayerCamScript pcs = cam.AddComponent<PlayerCamScript>();
		pcs.repairComplete = Clip("repair complete");
		pcs.enemySighted = sight.enemySighted;
		cam.AddComponent<AudioSource>();
		cam.AddComponent<UnityStandardAssets.ImageEffects.Vortex>();
		tutorial.cam = cam.transform;
		gc.playerFlashlight = Make("Flashlight", player);
		FlashlightScript flashlight = gc.playerFlashlight.AddComponent<FlashlightScript>();
		flashlight.flashlight = Make("Light", gc.playerFlashlight);
		flashlight.switchSound = Clip("flashlight switch");
		gc.playerMesh = Make("Player Mesh", player);

		pm.healthBar = Hud("Health Bar").gameObject;
		pm.staminaBar = Hud("Stamina Bar").gameObject;
		pm.damageIndicater = Hud("Damage Indicator");
		// Red at alpha 0, so Print skips it until its alpha is raised.
		pm.damageIndicater.color = new Color(1, 0, 0, 0);
		power.bar1 = Hud("Power Bar 1").gameObject;
		power.bar2 = Hud("Power Bar 2").gameObject;
		power.bar3 = Hud("Power Bar 3").gameObject;
		power.bar4 = Hud("Power Bar 4").gameObject;
		power.plus = Hud("Plus").gameObject;
		power.minus = Hud("Minus").gameObject;
		gc.logUI = Hud("Log UI").gameObject;
		gc.captainsLog = Tex("captains log");
		gc.securityOfficersLog = Tex("security officers log");
		gc.blinker = Hud("Blinker").gameObject;
		gc.securityCamUi = Hud("Security Cam UI").gameObject;
		pcs.repairProgressBackground = Hud("Repair Background").transform;
		// Parented to the background, so hiding the background hides the bar as well.
		pcs.repairProgressBar = Hud("Repair Bar", pcs.repairProgressBackground.gameObject).transform;
		GameObject levelText = Make("Level Text");
		levelText.AddComponent<GUIText>();
		levelText.AddComponent<CurrentLevelText>();
		Hud("Fade").gameObject.AddComponent<FadeAwayScript>();
		minimap.playerIcon = Hud("Player Icon", Hud("Minimap").gameObject).transform;

		for(int i = 1; i <= 13; i++){
			// Thirteen systems on the row z = 10 at x = 10, 20 … 130, far enough apart that a ray
			// meets one at a time.
			GameObject system = Solid("system " + i, "System", 10 * i, 10);
			system.AddComponent<DamagedSystem>();
			GUITexture icon = Hud("system " + i + " icon", system);
			icon.texture = Tex("damaged icon");
			// Each icon is parented to its own system and handed to that system's
			// DamageSystemNotification.
			system.AddComponent<DamageSystemNotification>().icon = icon.gameObject;
		}
		LockerScript locker = Solid("Locker", "Locker", -10, 10).AddComponent<LockerScript>();
		locker.lockerCam = Make("Locker Cam", locker.gameObject);
		locker.lockerCam.AddComponent<Camera>();
		// Starts hidden; LockerScript.HidePlayer turns it on as it hides the player.
		locker.lockerCam.SetActive(false);
		Solid("Security", "Security", -20, 10).AddComponent<SecurityScript>();
		Solid("Log 1", "Log", -30, 10).AddComponent<LogScript>().logNumber = 1;
		Solid("Log 2", "Log", -40, 10).AddComponent<LogScript>().logNumber = 2;
		// Behind the player, out of its usual view.
		gc.enemy1 = Solid("enemy 1", "Enemy", 10, -50, 1.2f);
		gc.enemy2 = Solid("enemy 2", "Enemy", 20, -50, 1.2f);
		gc.enemy3 = Solid("enemy 3", "Enemy", 30, -50, 1.2f);
		// PlayerSight gets the same three transforms as the controller's enemy fields.
		sight.enemy1 = gc.enemy1.transform;
		sight.enemy2 = gc.enemy2.transform;
		sight.enemy3 = gc.enemy3.transform;

		gc.lights = Make("Lights");
		gc.flickeringLights = Make("Flickering Light");
		// The child Light is the object the flicker script switches.
		gc.flickeringLights.AddComponent<FlickeringScript>()._object = Make("Light", gc.flickeringLights);
		gc.securityCams = Make("Security Cams");
		gc.securityCams.AddComponent<Camera>();

		// Prefabs, outside the scene.
		gc.securityFindHelper = new GameObject("Find Helper");
		gc.levelCompleteFader = new GameObject("Level Complete Fader");
		gc.blackTexture = Tex("black");
		gc.levelCompleteFader.AddComponent<GUITexture>().texture = gc.blackTexture;
		gc.levelCompleteFader.AddComponent<FadeAwayScript>();
		// new GameObject adds itself to Engine.objects, so these two are taken out to serve as
		// prefabs: Find and ticks skip them until Instantiate copies them into the scene.
		Engine.objects.Remove(gc.securityFindHelper);
		Engine.objects.Remove(gc.levelCompleteFader);

		gc.myGuiStyle = new GUIStyle();
		gc.failPowerSound = Clip("power fail");
		gc.gameOverSound = Clip("game over");
		gc.winSound = Clip("security activated");
	}
}
