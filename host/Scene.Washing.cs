using UnityEngine;

public static partial class Scene
{
    /// <summary>
    /// Stage 4: the aircraft with five mud spots (tag Water, under the sponge's ray), and the sponge,
    /// the washcloth with its six bubbles and the shower with its drops (tag Drop) coming in turn
    /// from the left. The tools rest at z 4 (local -3.1) and are dragged at z 4; bubbles sit at 4.5.
    /// </summary>
    static C_WashingAircraft BuildWashing(Transform root)
    {
        C_WashingAircraft washing = root.gameObject.AddComponent<C_WashingAircraft>();
        GameObject aircraft = Obj("WashAircraft", root, 0.2f, 0, 5);
        Sprite(aircraft, "washAircraft");

        float[] x = { -0.7f, -0.1f, 0.5f, 1.1f, 0.2f }, y = { 0.15f, 0.35f, 0.15f, 0.35f, -0.5f };
        GameObject[] spot = new GameObject[5];
        C_Spots[] spots = new C_Spots[5];
        for (int i = 0; i < 5; i++)
        {
            spot[i] = Obj("Spot" + i, root, x[i], y[i], 4.5f);
            spot[i].tag = "Water";
            Box(spot[i], 0.5f, 0.6f);
            spots[i] = Add<C_Spots>(spot[i], new { mh_spriteRenderer = Sprite(spot[i], "mudSpot") });
        }

        Transform tools = Obj("WashTools", root, -1.45f, 0, 7.1f).transform;
        GameObject sponge = Obj("Sponge", tools), cloth = Obj("Washcloth", tools), shower = Obj("Shower", tools);
        C_ShowerInstrument c_shower = shower.AddComponent<C_ShowerInstrument>();
        Sprite(sponge, "sponge");
        C_CleaningInstrument c_sponge = Add<C_CleaningInstrument>(sponge, new
        {
            c_washingAircraft = washing, c_arrows = s_arrows, c_particle = s_particle, mh_mud = spot,
            ac_xPosStart = Curve(0, -1, 1, 0.3f), ac_scaleStart = Curve(0, 0.6f, 1, 1), ac_scaleDone = Curve(0, 0, 1, 1),
            ac_returnX = Curve(0, 0, 1, 0), ac_returnY = Curve(0, 0, 1, 0), mac_SpotProgress = Curve(0, 1, 1, 0),
            mh_boxCollider = Box(sponge, 0.3f, 0.3f),
        });

        GameObject bubbles = Obj("Bubbles", root);
        C_Buble[] buble = new C_Buble[6];
        for (int i = 0; i < buble.Length; i++)
        {
            GameObject b = Obj("Bubble" + i, bubbles.transform), foam = Obj("Bubble" + i + "Foam", b.transform);
            Box(b, 0.3f, 0.3f);
            buble[i] = Add<C_Buble>(b, new { c_showerInstrument = c_shower, mh_bubleSpriteRenderer = Sprite(foam, "bubble0"), mh_cildBuble = foam.transform });
            b.SetActive(false);
        }
        Sprite(cloth, "washcloth");
        C_WashclothInstrument c_cloth = Add<C_WashclothInstrument>(cloth, new
        {
            ac_scaleCurve = Curve(0, 0, 0.7f, 1.1f, 1, 1), ac_scaleWork = Curve(0, 1, 0.5f, 1.1f, 1, 1),
            c_washingAircraft = washing, c_arrows = s_arrows, c_particle = s_particle, c_buble = buble, ms_buble = Sprites("bubble", 3),
            mh_aircraft = aircraft, ac_xPosStart = Curve(0, -1, 1, 0.3f), ac_scaleStart = Curve(0, 0.6f, 1, 1), ac_scaleDone = Curve(0, 0, 1, 1),
            ac_returnX = Curve(0, 0, 1, 0), ac_returnY = Curve(0, 0, 1, 0), mh_boxCollider = Box(cloth, 0.3f, 0.3f), _distance = 0.15f,
        });

        Sprite(shower, "shower");
        GameObject drops = Obj("ShowerDrops", shower.transform, 0, -0.1f, 0.5f);
        drops.tag = "Drop";
        Sprite(drops, "drops");
        Fill(c_shower, new
        {
            c_washingAircraft = washing, c_arrows = s_arrows, c_particle = s_particle, mh_aircraft = aircraft,
            mh_boxCollider = Box(shower, 0.3f, 0.3f), mh_dropCollider = Box(drops, 0.5f, 0.6f, 1f),
            ac_xPosStart = Curve(0, -1, 1, 0.3f), ac_scaleStart = Curve(0, 0.6f, 1, 1), ac_scaleDone = Curve(0, 0, 1, 1),
            ac_returnX = Curve(0, 0, 1, 0), ac_returnY = Curve(0, 0, 1, 0), _countBuble = buble.Length,
        });

        Fill(washing, new
        {
            c_gameMananger = s_game, c_particle = s_particle, c_cleaningInstrument = c_sponge, c_washclothInstrument = c_cloth,
            c_showerInstrument = c_shower, c_spots = spots, mh_instrument = new[] { sponge, cloth, shower },
        });
        return washing;
    }
}
