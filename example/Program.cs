// The start: plays Unity's part, since no engine is here. It builds the game's scenes, loads the
// splash screen, and runs simulated frames between the lines a player types.
using System;
using UnityEngine;

SampleScenes.Boot();
Engine.Run(Host.SecondsPerLine);
Console.Write(Host.Screen());
string line;
while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
{
	Console.WriteLine("> " + line);
	Host.Do(line);
	Console.Write(Host.Screen());
}
