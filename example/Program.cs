using System;
using UnityEngine;

// Starts the game at the main menu and reads the player's commands, one a line.
Scenes.Register();
Engine.Load("main_menu");
Engine.Tick();
Host.Print();
string line;
while(!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit"){
	if(line.Trim() == ""){
		continue;
	}
	if(!Host.Do(line)){
		Console.WriteLine("? " + line.Trim() + " (wait S, press KEY, hold KEY S, go NAME, click NAME, hover NAME, drag X Y, quit)");
		continue;
	}
	Host.Print();
}
