using UnityEngine;

public static partial class Scene
{
    /// <summary>Stage 5, cleaning: the stage's object is the aircraft; the arrows point at it and a tap on it ends the stage.</summary>
    static C_AircraftCleaning BuildCleaning(Transform root)
    {
        Sprite(root.gameObject, "aircraftCleaning");
        return Add<C_AircraftCleaning>(root.gameObject, new { c_gameMananger = s_game, c_arrows = s_arrows, c_particle = s_particle, mh_boxCollider = Box(root.gameObject, 1.6f, 0.7f) });
    }
}
