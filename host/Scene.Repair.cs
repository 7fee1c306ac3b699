using UnityEngine;

public static partial class Scene
{
    /// <summary>Stage 3, repair: the stage's object is the aircraft; the arrows point at it and a tap on it ends the stage.</summary>
    static C_RepairAircraftController BuildRepair(Transform root)
    {
        Sprite(root.gameObject, "aircraftRepair");
        return Add<C_RepairAircraftController>(root.gameObject, new { c_gameMananger = s_game, c_arrows = s_arrows, c_particle = s_particle, mh_boxCollider = Box(root.gameObject, 1.6f, 0.7f) });
    }
}
