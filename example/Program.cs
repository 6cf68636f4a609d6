// The start: plays the game from the player's input lines on standard input, from scene 0.
using System;
using UnityEngine;

Host.Boot();
Engine.Frame();
for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
{
    try
    {
        Host.Do(line);
    }
    catch (Exception e)
    {
        Console.WriteLine("error: " + (e.InnerException ?? e).Message);
    }
}
