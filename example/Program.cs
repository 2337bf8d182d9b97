// Starts the game at scene 0 and reads commands until quit or the end of the input.
using System;
using UnityEngine;

Host.Load(0);
string line;
while (!Engine.quitting && (line = Console.ReadLine()) != null)
    if (line.Trim().Length > 0)
        Host.Do(line);
