/*
 * Plays the whole recorded game script through the host's Main, with the script as console input
 * and console output captured, then checks the transcript and the final scene.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class HostTests
{
    [Fact]
    public void TheGameFilePlaysEveryStageAndComesBackToTheMenu()
    {
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "host/play/game.txt"))) dir = Path.GetDirectoryName(dir);
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetIn(new StringReader(File.ReadAllText(Path.Combine(dir, "host/play/game.txt"))));
        Console.SetOut(output);
        // Sends engine lines to the captured console, since Play.Launch silences them.
        Engine.output = Console.WriteLine;
        try { Program.Main(); }
        finally { Console.SetOut(console); }
        string text = output.ToString();
        Assert.DoesNotContain("Exception", text);
        Assert.Equal(4, text.Split('\n').Count(l => l.StartsWith("YSupport: interstitial ad shown")));
        Assert.Equal(2, text.Split('\n').Count(l => l.StartsWith("YPur_ _status=close")));
        Assert.True(Play.Shown("Menu"));
        Assert.False(Play.Shown("Registration"));
    }
}
