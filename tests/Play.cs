using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the host does and brings it to a stage, for the tests.</summary>
static class Play
{
    public static C_GameMananger Game { get { return Engine.Find("GameManager").GetComponent<C_GameMananger>(); } }

    /// <summary>A fresh launch, played until the menu buttons are up.</summary>
    public static void Launch(bool storeAnswersBought = false)
    {
        YPurchase.answerBought = storeAnswersBought;
        Engine.output = line => { };
        Engine.Load(Scene.Build);
        Engine.Run(3f);
    }

    /// <summary>
    /// Launches, picks traveller 0, and hands the sequence on stage by stage as each stage's
    /// controller does with NextLevel, until the given stage has begun.
    /// </summary>
    public static void ReachStage(int stage, bool storeAnswersBought = false)
    {
        Launch(storeAnswersBought);
        Commands.Tap("player0");
        Engine.Run(5.5f);
        for (int i = 1; i <= stage; i++)
        {
            Game.NextLevel(i);
            Engine.Run(5.5f);
        }
    }

    public static bool Shown(string name) { return Commands.Find(name).activeInHierarchy; }
}
