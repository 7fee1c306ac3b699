/*
 * Plays washing (stage 4), cockpit (stage 6) and taxi (stage 8) with mouse drags and taps, running
 * the engine between moves. Hold drags a tool onto a target for a set time and then lets the scene
 * run. WipePatches and TakeWrench build on each other, so the wrench tests start with both mud
 * patches wiped.
 */
using UnityEngine;
using Xunit;

/// <summary>Washing (stage 4), cockpit (stage 6) and taxi (stage 8), played with the mouse.</summary>
public class WashCockpitTaxiTests
{
    static string SpriteOf(string name) { return Commands.Find(name).GetComponent<SpriteRenderer>().sprite.name; }

    static void Hold(string tool, string target, float seconds, float after)
    {
        Commands.Drag(tool, target, seconds);
        Engine.Run(after);
    }

    /// <summary>Reaches the cockpit and wipes both patches with the cloth, then plays on for the given seconds.</summary>
    static void WipePatches(float after)
    {
        Play.ReachStage(6);
        Commands.Tap("ClothIcon");
        Engine.Run(1.5f);
        Hold("Cloth", "MudPatch0", 7.5f, 0.6f);
        // A short after stops while the cloth is still moving, as ToolsGrabbedWhileMovingStillWork
        // does with 0.7 seconds.
        Hold("Cloth", "MudPatch1", 7.5f, after);
    }

    /// <summary>Wipes both patches and takes the wrench.</summary>
    static void TakeWrench()
    {
        WipePatches(3f);
        Commands.Tap("WrenchIcon");
        Engine.Run(1.5f);
    }

    [Fact]
    public void Washing()
    {
        Play.ReachStage(4);
        ParticleSystem.played.Clear();
        // Scrubs each of the five spots for 1.2 seconds, then washcloth and shower each cover the
        // whole aircraft.
        for (int i = 0; i < 5; i++) Hold("Sponge", "Spot" + i, 1.2f, 0.6f);
        Assert.False(Commands.Find("Spot4").activeSelf);
        Engine.Run(1.5f);
        Hold("Washcloth", "WashAircraft", 0.5f, 2f);
        Assert.True(Play.Shown("Bubble5"));
        Hold("Shower", "WashAircraft", 0.5f, 5f);
        Assert.False(Play.Shown("Bubble0"));
        Engine.Run(4f);
        Assert.True(Play.Shown("Cleaning"));
        Assert.Contains("DoneLevelEffect", ParticleSystem.played);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void SpongeGrabbedWhileReturningHandsOnOnce()
    {
        Play.ReachStage(4);
        for (int i = 0; i < 3; i++) Hold("Sponge", "Spot" + i, 1.2f, 0.6f);
        // Spot4 gets only 0.8 seconds here, and later just a 0.1 second drag right after the
        // sponge is caught heading back; it must end cleared, with the washcloth up and the shower
        // not yet.
        Hold("Sponge", "Spot4", 0.8f, 0.6f);
        Hold("Sponge", "Spot3", 1.2f, 0.6f);
        Commands.Drag("Sponge", "WashAircraft", 0.1f);
        Hold("Sponge", "Spot4", 0.1f, 3f);
        Assert.False(Commands.Find("Spot4").activeSelf);
        Assert.True(Play.Shown("Washcloth"));
        Assert.False(Play.Shown("Shower"));
    }

    [Fact]
    public void Cockpit()
    {
        TakeWrench();
        // Each bolt gets 1.3 seconds, since WrenchNeedsMoreThanASecondOnABolt finds 0.6 too short.
        for (int i = 0; i < 5; i++) Hold("Wrench", "Bolt" + i, 1.3f, 1f);
        Engine.Run(2f);
        Commands.Tap("ScrewdriverIcon");
        Engine.Run(1.5f);
        for (int i = 0; i < 5; i++) Hold("Screwdriver", "Bolt" + i, 1.3f, 3f);
        Assert.Equal("boltTight", SpriteOf("Bolt4"));
        Engine.Run(4.5f);
        for (int i = 0; i < 8; i++) Commands.Tap("Switch" + i);
        Assert.Equal("switchOn", SpriteOf("Switch7"));
        Engine.Run(1.5f);
        Commands.Tap("Lever");
        Engine.Run(3f);
        Assert.True(Commands.Find("RoadPiece0").transform.position.y < 0.5f);
        Engine.Run(7f);
        Assert.True(Play.Shown("Bagage"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void TaxiBackToTheMenuAndTheSceneReloads()
    {
        Play.ReachStage(8);
        GameObject taxi = Commands.Find("Taxi");
        // At 27.5 seconds the travellers are hidden and the car is past x 1. After 16 more they
        // are back, and after 20 more the menu shows from a reloaded scene, so Taxi is a new
        // object.
        Engine.Run(27.5f);
        for (int i = 0; i < 4; i++) Assert.False(Play.Shown("Traveller" + i));
        Assert.True(Commands.Find("TaxiCar").transform.position.x > 1);
        Engine.Run(16f);
        for (int i = 0; i < 4; i++) Assert.True(Play.Shown("Traveller" + i));
        Engine.Run(20f);
        Assert.True(Play.Shown("Menu"));
        Assert.NotSame(taxi, Commands.Find("Taxi"));
        Assert.Empty(Engine.errors);
    }

    /// <summary>The cloth tapped as it leaves hands on once; the wrench grabbed on its way back still sets a bolt.</summary>
    [Fact]
    public void ToolsGrabbedWhileMovingStillWork()
    {
        WipePatches(0.7f);
        // The cloth is tapped while still moving, and the wrench icon straight after; the 0.2
        // second drag onto the windshield catches the wrench mid-move.
        Commands.Tap("Cloth");
        Commands.Tap("WrenchIcon");
        Engine.Run(3f);
        Assert.True(Play.Shown("ScrewdriverIconLock"));
        Commands.Drag("Wrench", "Windshield", 0.2f);
        Hold("Wrench", "Bolt1", 1.3f, 1f);
        Assert.Equal("boltSet", SpriteOf("Bolt1"));
    }

    [Fact]
    public void WrenchNeedsMoreThanASecondOnABolt()
    {
        TakeWrench();
        Hold("Wrench", "Bolt0", 0.6f, 1f);
        Assert.Equal("boltLoose", SpriteOf("Bolt0"));
        Hold("Wrench", "Bolt0", 1.3f, 1f);
        Assert.Equal("boltSet", SpriteOf("Bolt0"));
    }
}
