// The start: builds the game's scene and reads one command a line from standard input until it ends.
// The saved preferences are kept in the file given as the first argument, or in the user's data folder.
using System;
using System.IO;
using UnityEngine;

string prefs = args.Length > 0 ? args[0]
    : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FootballGame", "PlayerPrefs.json");
PlayerPrefs.Load(prefs);
Host.Start();
Console.WriteLine("Ready. Commands: tap <Type>.<Method> [numbers], wait <seconds>, drag <screen x>, pass, hit <tag>, look");
string line;
while ((line = Console.ReadLine()) != null)
{
    try
    {
        Host.Run(line);
    }
    catch (Exception e)
    {
        Console.WriteLine("Error: " + e.GetType().Name + ": " + e.Message);
    }
}
