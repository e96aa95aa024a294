using System;
using System.Globalization;
using System.Linq;

// The start: builds the arena, then reads lines of "KEYS... SECONDS", holds those keys for that many
// seconds of frames, and prints the state of the game after each line. The end of input ends the game.
Arena.build();
Console.WriteLine("Give the keys to hold among W S A D Fire Boost and the seconds to play, such as: W Fire 2");
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0 || !float.TryParse(words[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)
        || seconds < 0 || !words[..^1].All(Arena.keys.Contains))
    {
        Console.WriteLine("Cannot read \"" + line + "\": give keys among W S A D Fire Boost, then the seconds.");
        continue;
    }
    Arena.press(words[..^1]);
    Arena.run(seconds);
    Console.WriteLine(Arena.status());
}
