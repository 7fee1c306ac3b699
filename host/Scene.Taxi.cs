using UnityEngine;

public static partial class Scene
{
    /// <summary>
    /// Stage 8: the taxi (z -8, in front of the travellers at z 7) stands with its doors at the
    /// travellers' door point x 0.2; it drives off right and comes back from the left, then leaves.
    /// </summary>
    static C_TaxiController BuildTaxi(Transform root)
    {
        GameObject car = Obj("TaxiCar", root, 0.3f, -0.3f, -8), body = Obj("TaxiBody", car.transform), shadow = Obj("TaxiShadow", car.transform, 0, -0.2f, 0.1f);
        Sprite(body, "taxi");
        Sprite(shadow, "taxiShadow");
        Transform[] door = { Sprite(Obj("TaxiDoorLeft", body.transform, -0.1f, 0, -0.1f), "doorLeft").transform, Sprite(Obj("TaxiDoorRight", body.transform, 0.1f, 0, -0.1f), "doorRight").transform };
        C_Taxi taxi = Add<C_Taxi>(car, new
        {
            mh_teni = shadow.transform, mh_taxi = body.transform,
            ac_moveTaxi = Curve(0, 0, 0.5f, 0.02f, 1, 0), ac_moveTeni = Curve(0, 1, 0.5f, 0.95f, 1, 1),
        });
        return Add<C_TaxiController>(root.gameObject, new
        {
            c_gameMananger = s_game, c_player = s_player, c_particle = s_particle, c_taxi = taxi, mh_taxi = car.transform, mh_door = door,
            ac_taxiStart = Curve(0, 0.3f, 0.45f, 3, 0.46f, -3, 1, 0.3f), ac_taxiDone = Curve(0, 0.3f, 1, 3),
            ac_leftDoor = Curve(0, -0.1f, 1, -0.3f), ac_rightDoor = Curve(0, 0.1f, 1, 0.3f),
        });
    }
}
