using UnityEngine;

public static partial class Scene
{
    /// <summary>
    /// Stage 7, baggage claim: four bags "ClaimBag0..3" (scale 0.4, each at its own depth) rise from
    /// the chute at the right and slide to x -0.9, -0.3, 0.3, 0.9 on the belt at y -0.3. A bag's box
    /// reaches up over the hint arrow (local y 0.5..0.6), so a tap on "Arrow0" takes the party's bag.
    /// </summary>
    static C_BagageController BuildBagage(Transform root)
    {
        C_BagageController controller = root.gameObject.AddComponent<C_BagageController>();
        Sprite(Obj("ClaimBelt", root, 0, -0.4f, 0.5f), "claimBelt");
        Color[] color = { new Color(1, 0.3f, 0.3f), new Color(0.3f, 0.6f, 1), new Color(0.4f, 0.9f, 0.4f), new Color(1, 0.9f, 0.3f), new Color(0.8f, 0.4f, 1), new Color(1, 0.6f, 0.2f) };
        C_BagageDone[] bag = new C_BagageDone[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject go = Obj("ClaimBag" + i, root, 1.3f, -1.5f, 0, 0.4f);
            Box(go, 1, 1.5f).center = new Vector3(0, 0.15f, 0);
            bag[i] = Add<C_BagageDone>(go, new
            {
                c_bagageController = controller, c_particle = s_particle,
                mh_bagageSpriteRenderer = Sprite(go, "claimBag0"), mh_fonBagageSpriteRenderer = Sprite(Obj("ClaimBagBack" + i, go.transform, 0, 0, 0.01f), "claimBagBack0"),
                ms_bagageSprite = Sprites("claimBag", 6), ms_fonBagageSprite = Sprites("claimBagBack", 6),
                ac_moveStart = new[] { Curve(0, 1.3f, 0.3f, 1.3f, 1, -0.9f + 0.6f * i), Curve(0, -1.5f, 0.3f, -0.3f, 1, -0.3f) },
                ac_moveWork = new[] { Curve(0, -0.3f, 1, 1.5f) }, ac_moveDone = Curve(0, 0, 1, -2.4f), _color = color, zPos = -0.3f * i,
            });
        }
        Fill(controller, new { c_gameMananger = s_game, c_arrows = s_arrows, c_particle = s_particle, c_bagageDone = bag, _countBagageSprite = 6 });
        return controller;
    }
}
