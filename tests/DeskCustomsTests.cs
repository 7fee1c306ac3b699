using System.Linq;
using UnityEngine;
using Xunit;

public class DeskCustomsTests
{
    static readonly int[] Kinds = { 1, 5, 10, 20 };

    /// <summary>From launch to the register open with its notes dealt.</summary>
    static void OpenRegister()
    {
        Play.ReachStage(0);
        Commands.Tap("MapIcon");
        Engine.Run(0.5f);
        Commands.Tap("France");
        Engine.Run(0.7f);
        Commands.Tap("RegisterIcon");
        Engine.Run(5f);
    }

    /// <summary>The dealt notes (those come down from above the screen), top of each stack first.</summary>
    static string[] Dealt()
    {
        return Kinds.SelectMany(k => "dcba".Select(c => "Note" + k + c)).Where(n => Commands.Find(n).transform.position.y < 1).ToArray();
    }

    static int Value(string note) { return int.Parse(note.Substring(4, note.Length - 5)); }

    static void Pay(string note) { Commands.Drag(note, "Drawer" + Value(note), 0); }

    static bool Open(string button) { return Commands.Find(button).GetComponent<C_ButtonMove>()._activ; }

    [Fact]
    public void TicketDesk()
    {
        OpenRegister();
        string[] dealt = Dealt();
        Assert.Equal(Commands.Find("Price").GetComponent<TextMesh>().text, dealt.Sum(Value).ToString());
        foreach (string note in dealt) Pay(note);
        Assert.All(dealt, n => Assert.StartsWith("Drawer", Commands.Find(n).transform.parent.name));
        Engine.Run(4.6f);
        Commands.Tap("PrinterIcon");
        Engine.Run(3f);
        Assert.Equal("flagFrance", Commands.Find("TicketCountry").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(0f, Commands.Find("Ticket").transform.position.y, 2);
        Engine.Run(3.5f);
        Assert.True(Play.Shown("Tamogny"));
        Assert.False(Play.Shown("Registration"));
        Assert.Empty(Engine.errors);
    }

    static void Round(string items)
    {
        for (int i = 0; i < 3; i++) Commands.Drag(items + i, "Korzina", 0);
    }

    [Fact]
    public void Customs()
    {
        Play.ReachStage(1);
        Engine.Run(2f);
        for (int t = 0; t < 4; t++)
        {
            Commands.Tap("ScannerButton");
            Engine.Run(5f);
            Round("BagItem");
            Engine.Run(0.7f);
            Commands.Tap("ScannerButton");
            Engine.Run(7f);
            Assert.Equal(0f, Commands.Find("Traveller" + t).transform.position.x, 2);
            Round("PocketItem");
            Assert.Equal("Korzina", Commands.Find("PocketItem2").transform.parent.name);
            Engine.Run(10.5f);
        }
        Assert.Equal(3, ParticleSystem.played.Count(p => p == "NextPlayerEffect"));
        Assert.Contains("DoneLevelEffect", ParticleSystem.played);
        Assert.True(Play.Shown("Sorting"));
        Assert.False(Play.Shown("Tamogny"));
    }

    [Fact]
    public void NoteDroppedOffItsSlotReturnsAndIsNotCounted()
    {
        OpenRegister();
        string[] dealt = Dealt();
        // The note returns to the top of its stack; had it been counted, the register would close one note early.
        Vector3 home = Commands.Find(dealt[0]).transform.position;
        Commands.Drag(dealt[0], "Drawer20", 0);
        Engine.Run(0.6f);
        Assert.Equal(home.x, Commands.Find(dealt[0]).transform.position.x, 2);
        Assert.Equal(home.y, Commands.Find(dealt[0]).transform.position.y, 2);
        foreach (string note in dealt.Take(dealt.Length - 1)) Pay(note);
        Engine.Run(4.6f);
        Assert.False(Open("PrinterIcon"));
        Pay(dealt.Last());
        Engine.Run(4.6f);
        Assert.True(Open("PrinterIcon"));
    }

    [Fact]
    public void ScannerButtonWaitsForTheBagAndTheBasket()
    {
        Play.ReachStage(1);
        Commands.Tap("ScannerButton");
        Engine.Run(2f);
        Assert.Equal(0f, Commands.Find("CustomsBag").transform.position.y, 2);
        Commands.Tap("ScannerButton");
        Engine.Run(5f);
        Assert.Equal(0.45f, Commands.Find("CustomsBag").transform.position.y, 2);
        Commands.Drag("BagItem0", "Korzina", 0);
        Commands.Drag("BagItem1", "Korzina", 0);
        Commands.Tap("ScannerButton");
        Engine.Run(2f);
        Assert.Equal(-0.9f, Commands.Find("Traveller0").transform.position.x, 2);
        Commands.Drag("BagItem2", "Korzina", 0);
        Engine.Run(0.7f);
        Commands.Tap("ScannerButton");
        Engine.Run(2f);
        Assert.Equal(0f, Commands.Find("Traveller0").transform.position.x, 2);
    }
}
