/*
 * Builds the cockpit stage and wires its parts to one C_CabinaController on the stage root. Helper
 * components are added empty first, so parts built later can take references to them, and are
 * filled once those parts exist. The controller is filled last because it references nearly every
 * part. Tools, tool icons and the screwdriver hang under the left border and the lever under the
 * right one, so moving a border carries them along.
 */
using UnityEngine;

public static partial class Scene
{
    /// <summary>
    /// Stage 6: the cockpit. The road (z 10) behind the windshield; two mud patches (tag Mud) and
    /// five bolts (tag Bolt) at z 7, where the tools are dragged; the tool panel and the tools on the
    /// left border (tools rest at z 7, local -3.1); the switch panel above the screen at z -6; the
    /// lever on the right border.
    /// </summary>
    static C_CabinaController BuildCabina(Transform root)
    {
        // Added first so every Fill below can pass it on as c_cabinaController.
        C_CabinaController cabina = root.gameObject.AddComponent<C_CabinaController>();
        Sprite(Obj("Windshield", root, 0, 0.4f, 10.5f), "windshield");

        GameObject road = Obj("Road", root);
        Transform[] piece = new Transform[2], left = new Transform[7], right = new Transform[7];
        // Two road pieces at local y 0.5 and 2.5, one above the other, both handed to C_Road.
        for (int i = 0; i < 2; i++) piece[i] = Sprite(Obj("RoadPiece" + i, road.transform, 0, 0.5f + 2 * i, 10), "road").transform;
        Transform lanesLeft = Obj("LanesLeft", road.transform, 0, 0, 9.95f).transform, lanesRight = Obj("LanesRight", road.transform, 0, 0, 9.95f).transform;
        // The x scale of -1 mirrors this group, so the same local x values 0.497 - 0.4 i land on
        // the other side: lane 3, at local -0.703, sits left of centre in one group and right of
        // it in the other.
        lanesRight.localScale = new Vector3(-1, 1, 1);
        for (int i = 0; i < 7; i++)
        {
            left[i] = Sprite(Obj("LaneLeft" + i, lanesLeft, 0.497f - 0.4f * i, 0.96f), "lane").transform;
            right[i] = Sprite(Obj("LaneRight" + i, lanesRight, 0.497f - 0.4f * i, 0.96f), "lane").transform;
        }
        C_Road c_road = Add<C_Road>(road, new { mh_road = piece, mh_polosaLeft = left, mh_polosaRight = right });

        GameObject leftBorder = Obj("CabinaLeft", root, -1.78f, 0, 10.1f), rightBorder = Obj("CabinaRight", root, 1.78f, -0.55f, 7);
        // The left border gets offset 0, and the right one is flagged _right with offset -0.25.
        // Both reach the controller as c_borderAuto, in that order.
        C_BorderAuto[] border = { Add<C_BorderAuto>(leftBorder, new { _offset = 0f }), Add<C_BorderAuto>(rightBorder, new { _right = true, _offset = -0.25f }) };
        Transform tools = leftBorder.transform;

        GameObject cloth = Obj("Cloth", tools), wrench = Obj("Wrench", tools), screwdriver = Obj("Screwdriver", tools);
        // The three tool components are created empty so the mud patches and bolts below can point
        // at them; each is filled only after those exist.
        C_RegInstrumentCabina c_cloth = cloth.AddComponent<C_RegInstrumentCabina>();
        C_BoltInstrument c_wrench = wrench.AddComponent<C_BoltInstrument>();
        C_Screwdriver c_screwdriver = screwdriver.AddComponent<C_Screwdriver>();

        GameObject[] mud = new GameObject[2];
        C_MudCabine[] c_mud = new C_MudCabine[2];
        for (int i = 0; i < 2; i++)
        {
            // Patch 0 lands at x -0.5, y 0.45 and patch 1 at x 0.6, y 0.55, each with a 0.4 by 0.3
            // box.
            mud[i] = Obj("MudPatch" + i, root, -0.5f + 1.1f * i, 0.45f + 0.1f * i, 7);
            mud[i].tag = "Mud";
            Box(mud[i], 0.4f, 0.3f);
            c_mud[i] = Add<C_MudCabine>(mud[i], new { c_regInstrumentCabina = c_cloth, mh_spriteRenderer = Sprite(mud[i], "mudPatch") });
        }

        GameObject boltPanel = Obj("BoltPanel", root, 0.3f, -0.55f, 7);
        GameObject[] bolt = new GameObject[5];
        C_Bolt[] c_bolt = new C_Bolt[5];
        for (int i = 0; i < 5; i++)
        {
            // Local x -0.8 to 0.8 in steps of 0.4 spaces the five bolts evenly about the panel at
            // x 0.3.
            bolt[i] = Obj("Bolt" + i, boltPanel.transform, -0.8f + 0.4f * i, 0);
            bolt[i].tag = "Bolt";
            // Each bolt starts on the loose sprite; ms_sprite holds the set and tight ones. The
            // members c_screwdriver and c_bolt in these anonymous objects take their names from
            // the locals, so the locals must keep the names of the fields they fill.
            c_bolt[i] = Add<C_Bolt>(bolt[i], new
            {
                c_particle = s_particle, c_boltInstrument = c_wrench, c_screwdriver, mh_boxCollider = Box(bolt[i], 0.2f, 0.2f),
                mh_spriteRenderer = Sprite(bolt[i], "boltLoose"), ms_sprite = new[] { new Sprite("boltSet"), new Sprite("boltTight") },
                ac_setBolt = Curve(0, 0, 1, 0.4f), ac_workBolt = Curve(0, 0.4f, 1, 0), ac_boltScale = Curve(0, 1.3f, 1, 1),
            });
        }

        Sprite(cloth, "cloth");
        Box(cloth, 0.3f, 0.3f);
        // Filled after the patches, so it gets both the patch objects and their components in
        // matching order.
        Fill(c_cloth, new
        {
            c_cabinaController = cabina, c_mudCabina = c_mud, mh_mudCabina = mud, c_arrows = s_arrows, c_particle = s_particle,
            ac_xPosStart = Curve(0, -1, 1, 0.4f), ac_scaleStart = Curve(0, 0.7f, 1, 1), ac_scaleDone = Curve(0, 0, 1, 1),
            ac_returnX = Curve(0, 0, 1, 0), ac_returnY = Curve(0, 0, 1, 0),
        });
        Sprite(wrench, "wrench");
        Box(wrench, 0.3f, 0.3f);
        Fill(c_wrench, new
        {
            c_cabinaController = cabina, mh_bolt = bolt, c_bolt, c_arrows = s_arrows, c_particle = s_particle,
            ac_move = Curve(0, -1, 1, 0.4f), ac_xPosStart = Curve(0, -1, 1, 0.4f), ac_scaleStart = Curve(0, 0.7f, 1, 1),
            ac_scaleDone = Curve(0, 0, 1, 1), ac_returnX = Curve(0, 0, 1, 0), ac_returnY = Curve(0, 0, 1, 0),
        });
        // The bit sits at local x -0.35 on the screwdriver and starts on bit0, the first of three
        // bit sprites.
        GameObject bit = Obj("ScrewdriverBit", screwdriver.transform, -0.35f, 0.03f, 0);
        // Filled after the bolts, which already hold it as c_screwdriver. It gets the same bolt
        // arrays as the wrench, plus the left border and the bolt panel as its two parents.
        Fill(c_screwdriver, new
        {
            c_cabinaController = cabina, c_bolt, c_arrows = s_arrows, c_particle = s_particle, mh_bolt = bolt,
            mh_startParent = leftBorder, mh_workParent = boltPanel, mh_luch = Obj("ScrewdriverRay", screwdriver.transform, 0, 0, -1).transform,
            mh_boxCollider = Box(screwdriver, 0.65f, 0.5f, 0.1f), mh_cverloSpriteRenderer = Sprite(bit, "bit0"), ms_cverloSprite = Sprites("bit", 3),
            ac_moveStart = Curve(0, -1, 1, 0.4f), ac_startScale = Curve(0, 0.7f, 1, 1), ac_scaleDone = Curve(0, 0, 1, 1),
            ac_returnX = Curve(0, 0, 1, 0), ac_returnY = Curve(0, 0, 1, 0),
        });
        Sprite(screwdriver, "screwdriver");

        string[] iconName = { "ClothIcon", "WrenchIcon", "ScrewdriverIcon" };
        C_InstrumentCabina[] icon = new C_InstrumentCabina[3];
        Transform[] selection = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            // Icons stack down the left border at local y 0.71, 0.315 and -0.08. All start at
            // local x -2.5, the first value of their ac_moveSelection curves, which bring them to
            // 0.3.
            GameObject go = Obj(iconName[i], tools, -2.5f, 0.71f - 0.395f * i);
            Sprite(go, "iconFrame");
            GameObject picture = Obj(iconName[i] + "Picture", go.transform), done = Obj(iconName[i] + "Done", go.transform), close = Obj(iconName[i] + "Lock", go.transform);
            Sprite(picture, iconName[i]);
            Sprite(done, "iconDone");
            Sprite(close, "iconLock");
            // idInstrument is the loop index, so icon i matches entry i of mh_instrument below:
            // cloth, wrench, screwdriver. Reordering one array without the other mismatches them.
            icon[i] = Add<C_InstrumentCabina>(go, new
            {
                c_cabinaController = cabina, mh_boxCollider = Box(go, 0.3f, 0.3f, 0.2f, false), mh_iconsDone = done, mh_close = close,
                mh_instrument = picture, ac_scaleIcon = Curve(0, 0, 0.7f, 1.2f, 1, 1), idInstrument = i,
            });
            selection[i] = go.transform;
        }

        // The panel starts at y 2, the first value of ac_tumblerMuved, which lowers it to 0.1.
        GameObject panel = Obj("SwitchPanel", root, 0, 2, -6);
        Sprite(panel, "switchPanel");
        C_TumblerController c_tumblerController = panel.AddComponent<C_TumblerController>();
        C_Tumbler[] tumbler = new C_Tumbler[8];
        for (int i = 0; i < 8; i++)
        {
            // Eight switches at x -0.7 to 0.7 in steps of 0.2. Each starts on switchOff, entry 0
            // of its two sprites.
            GameObject go = Obj("Switch" + i, panel.transform, -0.7f + 0.2f * i, 0);
            Box(go, 0.15f, 0.3f);
            tumbler[i] = Add<C_Tumbler>(go, new { c_tumblerController, mh_spriteRenderer = Sprite(go, "switchOff"), ms_sprite = new[] { new Sprite("switchOff"), new Sprite("switchOn") } });
        }
        Fill(c_tumblerController, new { c_cabinaController = cabina, c_tumbler = tumbler, c_particle = s_particle });

        // Local y 0.28 equals the first value of ac_move, which runs the lever down to 0.
        GameObject lever = Obj("Lever", rightBorder.transform, 0.005f, 0.28f, -0.1f);
        Sprite(lever, "lever");
        C_Ruchag c_ruchag = Add<C_Ruchag>(lever, new
        {
            c_cabinaController = cabina, c_arrows = s_arrows, c_particle = s_particle, c_road,
            mh_boxCollider = Box(lever, 0.15f, 0.3f, 0.2f, false), ac_move = Curve(0, 0.28f, 1, 0),
        });

        // Filled last, once every part it references exists.
        Fill(cabina, new
        {
            c_gameMananger = s_game, c_borderAuto = border, c_instrumentCabina = icon, mh_instrument = new[] { cloth, wrench, screwdriver },
            c_regInstrument = c_cloth, c_boltInstrument = c_wrench, c_screwdriver, mh_instrumentSelection = selection,
            mh_tumblerTransform = panel.transform, c_tumblerController, c_ruchag, c_road,
            ac_moveSelection = new[] { Curve(0, -2.5f, 1, 0.3f), Curve(0, -2.5f, 1, 0.3f), Curve(0, -2.5f, 1, 0.3f) },
            ac_tumblerMuved = Curve(0, 2, 1, 0.1f),
        });
        return cabina;
    }
}
