/*
 * Turns text commands into Engine input and frames, and prints what the last frame drew and
 * played. Do sets keys, mouse or messages and ticks Engine. Print reads Engine.drawn and
 * Engine.played as the last tick left them, so it is meant to follow Do.
 */
using System;
using System.Linq;
using UnityEngine;

// The host's part of Unity: runs the frames, feeds the player's keys and mouse, and prints the
// screen as text.
public static class Host {

	/// <summary>
	/// The object last sent OnMouseEnter; the next hover sends it OnMouseExit first.
	/// </summary>
	static GameObject hovered;
	static string shownScene;

	// Runs one command line; false where it is not known.
	public static bool Do (string line) {
		string[] words = line.Trim().Split(' ');
		// Everything after the verb, so names with spaces such as Log 1 stay whole.
		string arg = line.Trim().Substring(words[0].Length).Trim();
		switch(words[0]){
		case "wait":
			Run(float.Parse(words[1]));
			break;
		case "press":
			KeyCode key = Enum.Parse<KeyCode>(words[1]);
			Engine.keys.Add(key);
			Engine.keysDown.Add(key);
			// Tick clears keysDown at its end, so only this tick sees the press and the next one
			// sees the key up.
			Engine.Tick();
			Engine.keys.Remove(key);
			Engine.Tick();
			break;
		case "hold":
			key = Enum.Parse<KeyCode>(words[1]);
			Engine.keys.Add(key);
			Engine.keysDown.Add(key);
			// Only the first of these ticks sees GetKeyDown; e.g. hold E 1 gives 50 ticks of
			// GetKey.
			Run(float.Parse(words[2]));
			Engine.keys.Remove(key);
			break;
		case "go":
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			GameObject target = GameObject.Find(arg);
			if(player == null || target == null){
				return false;
			}
			// 1 unit before it, facing it
			player.transform.position = target.transform.position - Vector3.forward;
			player.transform.rotation = Quaternion.identity;
			Engine.Tick();
			break;
		case "click":
			target = GameObject.Find(arg);
			if(target == null){
				return false;
			}
			// Nothing checks a ray or the player's position: every script on the named object gets
			// the message.
			Engine.Send(target, "OnMouseDown");
			Engine.Tick();
			break;
		case "hover":
			if(hovered != null){
				Engine.Send(hovered, "OnMouseExit");
			}
			hovered = GameObject.Find(arg);
			if(hovered == null){
				return false;
			}
			Engine.Send(hovered, "OnMouseEnter");
			Engine.Tick();
			break;
		case "drag":
			Engine.mouse = new Vector3(float.Parse(words[1]), float.Parse(words[2]));
			Engine.mouseDown = true;
			Engine.Tick();
			Engine.mouseDown = false;
			break;
		default:
			return false;
		}
		return true;
	}

	// Whole ticks of 0.02 s, until the game quits.
	public static void Run (float seconds) {
		// Round(seconds / 0.02) ticks, e.g. 3.1 s gives 155, ending early once Application.Quit
		// sets Engine.quit.
		for(int i = 0; i < Math.Round(seconds / Time.deltaTime) && !Engine.quit; i++){
			Engine.Tick();
		}
	}

	public static void Print () {
		if(Engine.scene != shownScene){
			shownScene = Engine.scene;
			Console.WriteLine("scene: " + shownScene);
		}
		GameObject cam = Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.GetComponent<Camera>() != null);
		Console.WriteLine("camera: " + (cam == null ? "none" : cam.name));
		foreach(string text in Engine.drawn.Where(t => t != null)){
			Console.WriteLine("  " + text.Replace("\n", " / "));
		}
		foreach(GameObject o in Engine.objects.Where(o => o.activeInHierarchy)){
			GUIText text = o.GetComponent<GUIText>();
			if(text != null && text.enabled){
				Console.WriteLine("  " + text.text);
			}
			GUITexture tex = o.GetComponent<GUITexture>();
			// Alpha 0 counts as hidden; e.g. an object named Fade with texture black at alpha 0.5
			// would print [Fade: black alpha 0.50].
			if(tex != null && tex.enabled && tex.color.a > 0){
				Console.WriteLine("  [" + o.name + (tex.texture == null ? "" : ": " + tex.texture.name)
					+ (tex.pixelInset.width == 0 ? "" : " " + tex.pixelInset.width + "px")
					+ (tex.color.a < 1 ? " alpha " + tex.color.a.ToString("0.00") : "") + "]");
			}
		}
		if(Engine.played.Count > 0){
			Console.WriteLine("sounds: " + string.Join(", ", Engine.played));
			Engine.played.Clear();
		}
	}
}
