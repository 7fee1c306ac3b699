using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: builds the scene, lets the engine start it, and plays it by commands read one a
/// line from standard input: wait S, tap NAME, drag NAME TARGET [S], show NAME, quit.
/// </summary>
public static class Program
{
    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Load(Scene.Build);
        Engine.Frame();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            try
            {
                switch (w[0])
                {
                    case "wait": Engine.Run(float.Parse(w[1])); break;
                    case "tap": Commands.Tap(w[1]); break;
                    case "drag": Commands.Drag(w[1], w[2], w.Length > 3 ? float.Parse(w[3]) : 0); break;
                    case "show": Console.Write(Commands.Show(w[1])); break;
                    case "quit": return;
                    default: Console.WriteLine("commands: wait S, tap NAME, drag NAME TARGET [S], show NAME, quit"); break;
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
            {
                Console.WriteLine(e.Message);
            }
        }
    }
}
