// The start: loads the splash scene, then plays the game on commands read one a line from standard input,
// printing after each the log lines since the last and the screen of the last frame.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

Scenes.Start();
int shown = 0;
Print();
for (string line; !Engine.Quit && (line = Console.ReadLine()) != null;)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    try
    {
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words.FirstOrDefault())
        {
            case "tap": Engine.Tap(Number(1), Number(2)); break;
            case "key" when words.ElementAtOrDefault(1) == "escape": Engine.Press(KeyCode.Escape); break;
            case "wait": Engine.Wait(Number(1)); break;
            case "turn": Scenes.Turn(Number(1)); break;
            default: throw new FormatException();
        }
        Print();
    }
    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
    {
        Console.WriteLine("commands: tap X Y, key escape, wait S, turn D");
    }
}

void Print()
{
    foreach (var entry in Engine.Log.Skip(shown))
        Console.WriteLine(entry);
    shown = Engine.Log.Count;
    foreach (var line in Scenes.Screen())
        Console.WriteLine("  " + line);
}
