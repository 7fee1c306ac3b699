/*
 * Plays sorting (stage 2), repair and cleaning (stages 3 and 5) and baggage claim (stage 7) by
 * tapping objects found by name, and checks where each stage leads. Sorting tests watch the bags
 * on three belt segments and tap a kind's mechanism when a bag sits under its piston. Claim tests
 * follow Arrow0 to the party whose bags are to be taken.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SortingClaimTests
{
    /// <summary>
    /// Each kind names its piston, mechanism, arm and bin.
    /// </summary>
    static readonly string[] Kinds = { "Red", "Yellow", "Blue" };

    static C_BaggageSorting[] Belt()
    {
        // Gathers the bags of belt segments 0 to 2 anew on every call.
        return Enumerable.Range(0, 3).SelectMany(i => Commands.Find("BeltSegment" + i).GetComponent<C_Conveyor>().cl_baggageSorting).ToArray();
    }

    /// <summary>Plays frames until a bag rides right under the piston of the kind the test wants, and returns it.</summary>
    static C_BaggageSorting Under(System.Func<string, string> kind, out string mechanism)
    {
        // For up to 1500 frames, checks every bag against every kind; kind maps a bag's tag to the
        // wanted kind, and a bag counts as under that piston within 0.03 on x. The check comes
        // before Engine.Frame, so the current frame is seen first.
        for (int f = 0; f < 1500; f++, Engine.Frame())
            foreach (C_BaggageSorting b in Belt())
                foreach (string k in Kinds)
                    if (k == kind(b.tag) && Mathf.Abs(b.transform.position.x - Commands.Find(k + "Piston").transform.position.x) < 0.03f)
                    {
                        mechanism = k + "Mechanism";
                        return b;
                    }
        // If nothing lines up in 1500 frames, both the bag and mechanism are null.
        mechanism = null;
        return null;
    }

    /// <summary>
    /// Sorted bags are counted as the children of the three bins.
    /// </summary>
    static int Sorted() { return Kinds.Sum(k => Commands.Find(k + "Bin").transform.childCount); }

    static float Fill() { return Commands.Find("ProgressFill").transform.localScale.x; }

    [Fact]
    public void Sorting()
    {
        Play.ReachStage(2);
        Assert.Equal(0.55f, Commands.Find("RedBin").transform.position.y, 2);
        Assert.Equal(-0.55f, Commands.Find("BlueMechanism").transform.position.y, 2);
        // Bags are sorted one at a time under their own kind's piston until ten are binned.
        while (Sorted() < 10)
        {
            string mechanism;
            Under(k => k, out mechanism);
            Commands.Tap(mechanism);
        }
        Engine.Run(1f);
        Assert.True(Fill() > 0.5f);
        // Every bag in a bin must carry the sprite of that bin's kind.
        Assert.All(Kinds, k => Assert.All(Enumerable.Range(0, Commands.Find(k + "Bin").transform.childCount),
            i => Assert.Equal("bag" + k, Commands.Find(k + "Bin").transform.GetChild(i).GetComponent<SpriteRenderer>().sprite.name)));
        Engine.Run(5.5f);
        Assert.Contains("OneShot: sound13", AudioSource.played);
        Assert.Contains("DoneLevelEffect", ParticleSystem.played);
        Assert.True(Play.Shown("Repair"));
        Assert.False(Play.Shown("Sorting"));
        Assert.Empty(Engine.errors);
    }

    [Theory]
    [InlineData(3, "Repair", "Washing")]
    [InlineData(5, "Cleaning", "Cabina")]
    public void RepairAndCleaning(int stage, string root, string next)
    {
        Play.ReachStage(stage);
        // Arrow0 marks the object to tap, so its parent must be the stage's root.
        Assert.Equal(root, Commands.Find("Arrow0").transform.parent.name);
        Commands.Tap(root);
        Assert.Contains("DoneLevelEffect", ParticleSystem.played);
        Engine.Run(3.5f);
        Assert.True(Play.Shown(next));
        Assert.False(Play.Shown(root));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void BaggageClaim()
    {
        Play.ReachStage(7);
        Engine.Run(1f);
        // Each of four rounds taps the party Arrow0 marks, which must be flagged used and rise
        // above y 0.5 within a second; sound44 plays once per round.
        for (int round = 0; round < 4; round++)
        {
            Transform party = Commands.Find("Arrow0").transform.parent;
            Assert.True(party.GetComponent<C_BagageDone>()._used);
            Commands.Tap(party.name);
            Engine.Run(1f);
            Assert.True(party.position.y > 0.5f);
            Engine.Run(5f);
        }
        Assert.Equal(4, AudioSource.played.Count(s => s == "OneShot: sound44"));
        Assert.Contains("DoneLevelEffect", ParticleSystem.played);
        Assert.True(Play.Shown("Taxi"));
        Assert.False(Play.Shown("Bagage"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void AWrongBagMakesTheArmRecoilAndIsNotCounted()
    {
        Play.ReachStage(2);
        string mechanism;
        // kind maps every tag to some other kind, so the bag found sits under a wrong piston.
        C_BaggageSorting bag = Under(k => Kinds.First(other => other != k), out mechanism);
        Transform arm = Commands.Find(mechanism.Replace("Mechanism", "Arm")).transform;
        Commands.Tap(mechanism);
        Engine.Run(0.2f);
        // The arm dips below 0.35 and is back at 0.4 half a second later, while the bag stays on
        // its belt point and nothing counts.
        Assert.True(arm.localPosition.y < 0.35f);
        Engine.Run(0.5f);
        Assert.Equal(0.4f, arm.localPosition.y, 2);
        Assert.StartsWith("BagPoint", bag.transform.parent.name);
        Assert.Equal(0, Sorted());
        Assert.Equal(0f, Fill());
    }

    [Fact]
    public void ABagThatIsNotThePartysIsNotTaken()
    {
        Play.ReachStage(7);
        Engine.Run(1f);
        Transform party = Commands.Find("Arrow0").transform.parent;
        // Picks the first claim bag that is not the marked party.
        Transform other = Enumerable.Range(0, 4).Select(i => Commands.Find("ClaimBag" + i).transform).First(t => t != party);
        Vector3 at = other.position;
        Commands.Tap(other.name);
        Engine.Run(3f);
        Assert.Contains("OneShot: sound31", AudioSource.played);
        Assert.DoesNotContain("OneShot: sound44", AudioSource.played);
        // The wrong bag stays put and the arrow still marks the same party.
        Assert.Equal(at, other.position);
        Assert.Same(party, Commands.Find("Arrow0").transform.parent);
    }
}
