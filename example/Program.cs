// The start: runs the game with the engine stand-in. It loads the menu, then reads one command a
// line from standard input until its end or until QuitGame, and prints the screen after each.
using System;
using UnityEngine;

Session.Launch();
Console.WriteLine(Session.Screen());
for (string line; !Host.QuitRequested && (line = Console.ReadLine()) != null;)
{
    Console.WriteLine("> " + line);
    Session.Run(line);
    Console.WriteLine(Session.Screen());
}
// Closing the app keeps the progress, as Unity saves PlayerPrefs when it quits.
if (!Host.QuitRequested)
{
    Application.Quit();
}
