using UnityEngine;

public static partial class Scene
{
    /// <summary>
    /// Stage 2, sorting. The belt runs left to right along y 0, z 0: "SortingBelt" at x -1 is turned
    /// -90 degrees about z (local up is world +x) and scaled 0.4, so a segment is 4.538 local (1.8)
    /// long and wraps at local y 8 (x 2.2) to 4.538 behind the segment at the back, out of sight at
    /// x -2.4; segment 0 starts empty in front, 1 and 2 are loaded off screen when the belt starts.
    /// The bins (row 0..2, z -0.5) come down to y 0.55, the mechanisms (row 3..5, z -3) up to
    /// y -0.55, at x -0.99, -0.39, 0.22. A mechanism is its button; its arm pushes the piston up
    /// through the belt, and the piston's trigger box (z 0, like the bags) meets only bags.
    /// </summary>
    static C_SortingController BuildSorting(Transform root)
    {
        C_SortingController controller = root.gameObject.AddComponent<C_SortingController>();
        string[] kind = { "Red", "Yellow", "Blue" };

        GameObject bag = Obj("SortingBag");
        C_BaggageSorting prefab = Engine.MakePrefab(Add<C_BaggageSorting>(bag, new
        {
            mh_bagageSpriteRenderer = Sprite(bag, "bagRed"), mh_boxCollider = Box(bag, 0.2f, 0.2f, 0.2f, false),
            ms_bagageSprite = new[] { new Sprite("bagRed"), new Sprite("bagYellow"), new Sprite("bagBlue") }, _tagBagage = kind,
            ac_drop = Curve(0, 0, 1, 1), _speed = 1.5f,
        }));

        GameObject belt = Obj("SortingBelt", root, -1, 0, 0, 0.4f);
        C_Conveyor[] conveyor = new C_Conveyor[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject segment = Obj("BeltSegment" + i, belt.transform, 0, -2 - 4.538f * i, 0);
            Sprite(segment, "belt");
            Transform[] point = { Obj("BagPoint" + i + "a", segment.transform).transform, Obj("BagPoint" + i + "b", segment.transform, 0, 2).transform };
            conveyor[i] = Add<C_Conveyor>(segment, new { c_bagageSortingPrefabs = prefab, mh_bagagePoint = point, _speed = 0.4f, _changeBagage = 2 });
        }
        for (int i = 0; i < 3; i++) Fill(conveyor[i], new { mh_point = conveyor[(i + 2) % 3].transform });
        // Turned once its segments are in: parenting keeps world rotation, so they would not turn with it.
        belt.transform.localRotation = Quaternion.Euler(0, 0, -90);

        Transform[] row = new Transform[6];
        C_Mechanism[] mechanism = new C_Mechanism[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject bin = Obj(kind[i] + "Bin", root, 0, 2, -0.5f);
            Sprite(bin, "bin" + kind[i]);
            GameObject mech = Obj(kind[i] + "Mechanism", root, 0, -2, -3);
            Box(mech, 0.3f, 0.3f);
            GameObject arm = Obj(kind[i] + "Arm", mech.transform, -0.03f, 0.4f, 0.05f);
            Sprite(arm, "arm");
            GameObject piston = Obj(kind[i] + "Piston", arm.transform, 0, 0.05f, 2.95f);
            BoxCollider push = Box(piston, 0.24f, 0.16f, 0.4f, false);
            mechanism[i] = Add<C_Mechanism>(mech, new
            {
                mh_mechanism = arm.transform, mh_boxCollider = push, mh_buttonSpriteRenderer = Sprite(mech, "button0"), ms_sprite = Sprites("button", 2),
                _move = Curve(0, 0.4f, 1, 0.9f), _moveWrong = Curve(0, 0.55f, 0.3f, 0.25f, 1, 0.4f), _speed = 2f,
            });
            Add<C_Pistons>(piston, new { c_sortingController = controller, c_mechanicm = mechanism[i], mh_parent = bin, mh_boxCollider = push, id = i, name = kind[i] });
            row[i] = bin.transform;
            row[3 + i] = mech.transform;
        }

        GameObject bar = Obj("ProgressBar", root, 0, 0, -1);
        GameObject frame = Obj("ProgressFrame", bar.transform, 1, 0.85f, 0);
        Sprite(frame, "progressFrame");
        GameObject fill = Obj("ProgressFill", frame.transform, 0, 0, -0.01f);
        Sprite(fill, "progressFill");
        Fill(controller, new
        {
            c_gameMananger = s_game, c_conveyor = conveyor, c_mechanism = mechanism, c_progresBar = Add<C_BorderAuto>(bar, new { _right = true }),
            c_particle = s_particle, mh_progresBarFon = frame.transform, mh_basketAndMehanizmTran = row, mh_progresBar = fill.transform,
            _progressBarPos = Curve(0, 1, 1, -0.55f), _progressBarAdd = Curve(0, 0, 1, 0.1f),
            _basketAndMehanizmCurve = new[] { Curve(0, 2, 1, 0.55f), Curve(0, -2, 1, -0.55f) }, _speed = 1f,
        });
        return controller;
    }
}
