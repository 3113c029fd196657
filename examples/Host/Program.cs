// Does Unity's part for the game: loads its scene, runs its frames, and takes typed commands.
// wait SECONDS | look | HandlerName [number] ; --seed N makes a run repeatable.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        // Reseeding happens before the scene is built, so "--seed N" makes the same commands give
        // the same deals; without it Random keeps its unseeded generator.
        int seedIndex = Array.IndexOf(args, "--seed");
        if (seedIndex >= 0)
        {
            UnityEngine.Random.InitState(int.Parse(args[seedIndex + 1]));
        }
        bool quit = false;
        // Application.Quit only raises this event and the process keeps running, so this flag is
        // what ends the loop once the current command is done.
        Application.quitting += () => quit = true;
        Scene.Load();

        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            // Only "wait" with exactly one number is a wait, parsed with the invariant culture so
            // "wait 0.5" reads the same in any locale; a bare "wait" falls through to the handler
            // branch as a press of "wait".
            if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                Engine.Run(seconds);
            }
            else if (words[0] == "look")
            {
                Console.Write(Scene.Look());
            }
            else if (!words.Skip(1).All(word => int.TryParse(word, out _)))
            {
                Console.WriteLine("not a number: " + line);
            }
            else
            {
                string said = Scene.Press(words[0], words.Skip(1).Select(int.Parse).ToArray());
                // Press gives "" when the handler said nothing, which is skipped so no blank line
                // is printed.
                if (said != "")
                {
                    Console.WriteLine(said);
                }
            }
        }
    }
}
