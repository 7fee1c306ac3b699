/*
 * Builds the customs stage under one hall object and wires it to a C_TamognyController on the
 * stage root. The controller and scanner are created before the items so each item can reference
 * them, the bag component is added once all six items exist, and the controller is filled last.
 * Several objects start at the first value of the curve that moves them: the bag at x 2 and scale
 * 0.7, the basket at y -1.5.
 */
using UnityEngine;

public static partial class Scene
{
    /// <summary>
    /// Stage 1, customs: the hall at z 9.9 holds the belt, the bag with three items, the scanner gate
    /// with the traveller's three items, the scanner bar and its four lights, the basket "Korzina" and
    /// the scanner button. The game's local depths (bag -4.5, basket -6.5, bar -3) then fall in front
    /// of the travellers (z 7), and a dragged item (z 3) in front of the basket (z 3.4).
    /// </summary>
    static C_TamognyController BuildCustoms(Transform root)
    {
        // Parent of every part below, so moving the hall moves the whole stage.
        Transform h = Obj("CustomsHall", root, 0, 0, 9.9f).transform;
        Sprite(Obj("CustomsBackground", h, 0, 0, 0, 4), "customsHall");

        SpriteRenderer belt = Sprite(Obj("CustomsBelt", h, 0.9f, -0.45f, -4.4f), "belt0");
        GameObject gate = Obj("ScannerGate", h, 0, -0.3f, -3.5f);
        Sprite(gate, "scannerGate");
        GameObject bar = Obj("ScannerBar", h, -0.06f, -0.6f, -0.6f);
        SpriteRenderer barRenderer = Sprite(bar, "scannerBar");
        string[] lightName = { "BagLight0", "BagLight1", "GateLight0", "GateLight1" };
        GameObject[] light = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // Lights 0 and 1 sit over the belt at x 0.75 and 1.05, y 0.85, z -4. Lights 2 and 3
            // sit over the gate at x -0.15 and 0.15, y 0.6, at the gate's own depth of -3.5.
            light[i] = Obj(lightName[i], h, i < 2 ? 0.75f + 0.3f * i : -0.15f + 0.3f * (i - 2), i < 2 ? 0.85f : 0.6f, i < 2 ? -4 : -3.5f);
            Sprite(light[i], "light" + i);
        }

        // Starts at x 2 and scale 0.7, the first values of _xMoveCurve and _scaleCurve_0 given to
        // C_Baggage.
        GameObject bag = Obj("CustomsBag", h, 2, 0, -4.5f, 0.7f);
        GameObject body = Obj("BagBody", bag.transform, 0, -0.3f, 0);
        GameObject strap = Obj("BagStrap", bag.transform, 0, -0.3f, -0.01f);
        GameObject korzina = Obj("Korzina", h, 0, -1.5f, -6.5f);
        Sprite(korzina, "basket");
        Box(korzina, 0.5f, 0.3f, 0.2f);

        GameObject button = Obj("ScannerButton", h, -1.4f, 0.6f, -4, 0.8f);
        SpriteRenderer buttonRenderer = Sprite(button, "scannerButton0");
        C_ButtonMove scanerButton = Button(button, E_Enums.scaner, false);
        // From the button's scale of 0.8, the curve overshoots to 1.1 at time 0.7 and settles at
        // 1.
        Fill(scanerButton, new { ac_scale = Curve(0, 0.8f, 0.7f, 1.1f, 1, 1) });

        C_TamognyController controller = root.gameObject.AddComponent<C_TamognyController>();
        C_Scaner scaner = Add<C_Scaner>(bar, new { c_tamognyController = controller, mh_scanerSpriteRenderer = barRenderer, mh_light = light, _scanerCurve = Curve(0, -0.75f, 1, 0.2f) });

        C_Subjects[] item = new C_Subjects[6];
        for (int i = 0; i < 6; i++)
        {
            GameObject home = i < 3 ? bag : gate;
            // Items 0 to 2 go in the bag at x -0.3, 0 and 0.3, y -0.3. Items 3 and 4 go on the
            // gate at x -0.3 and 0.3, y 0.15, and item 5 at 0, -0.25. The z of -0.1 - 0.01 i gives
            // each item its own depth, from -0.10 for item 0 to -0.15 for item 5.
            Vector3 start = i < 3 ? new Vector3(-0.3f + 0.3f * i, -0.3f, -0.1f - 0.01f * i) : new Vector3(i == 5 ? 0 : -0.3f + 0.6f * (i - 3), i == 5 ? -0.25f : 0.15f, -0.1f - 0.01f * i);
            GameObject go = Obj(i < 3 ? "BagItem" + i : "PocketItem" + (i - 3), home.transform, start.x, start.y, start.z);
            SpriteRenderer r = Sprite(go, "item" + i);
            // Each item starts fully transparent with its collider off; _colorCurve runs its alpha
            // from 0 to 1.
            r.color = new Color(1, 1, 1, 0);
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.enabled = false;
            // mh_parent pairs the item's start holder with the basket, and startPos repeats the
            // local position just set.
            item[i] = Add<C_Subjects>(go, new
            {
                c_tamognyController = controller, mh_spriteRenderer = r, mb_boxCollider = box, mh_parent = new[] { home, korzina },
                _colorCurve = Curve(0, 0, 1, 1), _sizeCurve = Curve(0, 0.3f, 0.7f, 1.15f, 1, 1),
                ac_zPosDone = Curve(0, -0.4f, 1, -0.01f), ac_yPosDone = Curve(0, 0, 1, 0.05f), startPos = start, startScale = Vector3.one,
            });
        }

        // Added after the items because it takes all six. The body and strap renderers follow the
        // same order as their sprite sets, ms_baggageSprite_0 and ms_baggageSprite_1.
        C_Baggage baggage = Add<C_Baggage>(bag, new
        {
            c_subjects = item, c_tamognyController = controller, c_scaner = scaner,
            mh_baggageSpriteRenderer = new[] { Sprite(body, "bag0"), Sprite(strap, "bagStrap0") }, mh_baggageChildren = new[] { body.transform, strap.transform },
            ms_baggageSprite_0 = Sprites("bag", 4), ms_baggageSprite_1 = Sprites("bagStrap", 4), ms_subjectSprite = Sprites("item", 12),
            _xMoveCurve = Curve(0, 2, 1, 0.9f), _yMoveCurve = Curve(0, 0, 1, 0.45f), _scaleCurve_0 = Curve(0, 0.7f, 1, 1),
            _yMoveDoneCurve = Curve(0, 0.45f, 1, -2), _scaleCurve_1 = Curve(0, 1, 1, 0.7f), _speed = 0.5f,
            _colors = new[] { new Color(1, 0.3f, 0.3f, 1), new Color(0.3f, 0.6f, 1, 1), new Color(0.4f, 0.9f, 0.4f, 1) },
        });

        // Filled last. The basket curves raise it from y -1.5 to -0.65 and move it in x between
        // 0.9 and -0.9.
        Fill(controller, new
        {
            c_gameMananger = s_game, c_player = s_player, c_buttonMuve = scanerButton, c_baggage = baggage, c_scaner = scaner, c_particle = s_particle,
            mh_buttonSpriteRenderer = buttonRenderer, mh_lentaSpriteRenderer = belt, ms_buttnoSprite = Sprites("scannerButton", 2), ms_lentaSprite = Sprites("belt", 3),
            mh_korzina = korzina.transform, ac_korzinaLeft = Curve(0, 0.9f, 1, -0.9f), ac_korzinaRight = Curve(0, 0, 1, 0.9f),
            ac_korzinaStop = Curve(0, -0.9f, 1, 0), ac_korzinaUp = Curve(0, -1.5f, 1, -0.65f), _speed = 1f,
        });
        return controller;
    }
}
