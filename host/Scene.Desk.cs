/*
 * Builds the ticket desk and wires it to a C_KassaController on the stage root. The register's
 * C_Kassa is added empty before the notes so each note can take it, and it is filled after the
 * notes and the controller exist; the controller is filled last. Buttons are tied to enum values
 * by offset, E_Enums.mapButton + i and E_Enums.USA + i, so the icon and country arrays must follow
 * the enum's order.
 */
using UnityEngine;

public static partial class Scene
{
    /// <summary>
    /// Stage 0, the ticket desk: an icon strip at the right border (map, register, printer, passport),
    /// the map of twelve countries, the register (top with the price, sixteen notes in four stacks,
    /// a drawer with a slot per kind of note) and the ticket. The register sits at z 3, so a dragged
    /// note (z 2) passes in front of it.
    /// </summary>
    static C_KassaController BuildDesk(Transform root)
    {
        Sprite(Obj("DeskBackground", root, 0, 0, 6, 4), "deskBackground");

        GameObject icons = Obj("Icons", root, 0, 0, 1);
        string[] iconName = { "MapIcon", "RegisterIcon", "PrinterIcon", "PassportIcon" };
        Transform[] icon = new Transform[4];
        AnimationCurve[] iconCurve = new AnimationCurve[4];
        Vector3[] iconStart = new Vector3[4];
        C_ButtonMove[] iconButton = new C_ButtonMove[3];
        for (int i = 0; i < 4; i++)
        {
            iconStart[i] = new Vector3(0.4f, 0.6f - 0.4f * i, 0);
            // The scale argument is 0 for the three button icons and 1 for the passport icon.
            icon[i] = Obj(iconName[i], icons.transform, 0.4f, iconStart[i].y, 0, i < 3 ? 0 : 1).transform;
            // Each icon holds x 0.4 until time 0.05 + 0.15 i, then reaches -0.3 at 0.55 + 0.15 i.
            // Icon 0 moves between 0.05 and 0.55 and icon 3 between 0.5 and 1, so the icons leave
            // one after another.
            iconCurve[i] = Curve(0, 0.4f, 0.05f + 0.15f * i, 0.4f, 0.55f + 0.15f * i, -0.3f);
            // Only the first three icons become buttons, so iconButton has three entries; the
            // passport icon only gets a sprite.
            if (i < 3) iconButton[i] = Button(icon[i].gameObject, E_Enums.mapButton + i, false);
            else Sprite(icon[i].gameObject, "passportIcon");
        }
        C_IconMoved iconMoved = Add<C_IconMoved>(icons, new
        {
            c_borderAuto = Add<C_BorderAuto>(icons, new { _right = true, _offset = 0f }),
            mh_icon = icon, ac_icon = iconCurve, _speed = 0.5f, startPos = iconStart,
        });

        GameObject map = Obj("Map", root, 0, 0, 1.5f);
        Sprite(map, "map");
        string[] country = { "USA", "Brazil", "England", "France", "Russia", "Egypt", "UAE", "Tanzania", "China", "India", "Japan", "Australia" };
        Sprite[] flag = new Sprite[12];
        for (int i = 0; i < 12; i++)
        {
            // Twelve buttons in a four-by-three grid. Column i % 4 gives x -1.2, -0.6, 0 or 0.6,
            // and row i / 4 gives y 0.45, 0 or -0.45; Egypt, with i = 5, lands at x -0.6, y 0.
            Button(Obj(country[i], map.transform, -1.2f + 0.6f * (i % 4), 0.45f - 0.45f * (i / 4), -0.1f), E_Enums.USA + i, true);
            // Flags follow the country order, so ms_country[i] belongs to the button made with
            // E_Enums.USA + i.
            flag[i] = new Sprite("flag" + country[i]);
        }

        // Starts at y -1.5, the first value of ac_ticketMove, which raises it to 0.
        GameObject ticket = Obj("Ticket", root, 0, -1.5f, 0.5f);
        Sprite(ticket, "ticket");
        SpriteRenderer ticketTraveller = Sprite(Obj("TicketTraveller", ticket.transform, -0.2f, 0, -0.01f), "traveller0");
        SpriteRenderer ticketCountry = Sprite(Obj("TicketCountry", ticket.transform, 0.2f, 0, -0.01f), "flagUSA");

        GameObject register = Obj("Register", root, 0, 0, 3);
        // The shade starts transparent, and _foonCurve raises its alpha to 0.6.
        SpriteRenderer shade = Sprite(Obj("RegisterShade", register.transform, 0, 0, 0.5f, 5), "shade");
        shade.color = new Color(1, 1, 1, 0);
        // The top and the drawer start at y 1.6 and -1.6, the first values of _kassaMove and
        // _deskMove.
        GameObject top = Obj("RegisterTop", register.transform, -0.4f, 1.6f, -0.1f);
        Sprite(top, "registerTop");
        GameObject price = Obj("Price", top.transform, 0, 0, -0.05f);
        GameObject drawer = Obj("RegisterDrawer", register.transform, 0, -1.6f, 0.05f);
        Sprite(drawer, "registerDrawer");
        // Added empty so the notes below can reference it, and filled once the controller exists.
        C_Kassa kassa = register.AddComponent<C_Kassa>();

        int[] kind = { 1, 5, 10, 20 };
        Transform[] slot = new Transform[4];
        C_Banknotes[][] note = new C_Banknotes[4][];
        for (int k = 0; k < 4; k++)
        {
            // Slot and stack x for kinds 1, 5, 10 and 20 are -1.2, -0.6, 0 and 0.6; each stack
            // then sits 0.88 left of its slot.
            float x = -1.2f + 0.6f * k;
            slot[k] = Obj("Drawer" + kind[k], drawer.transform, x, 0, -0.1f).transform;
            Sprite(slot[k].gameObject, "drawer" + kind[k]);
            Box(slot[k].gameObject, 0.45f, 0.3f, 0.1f);
            GameObject stack = Obj("Notes" + kind[k], register.transform, x - 0.88f, 0.25f, -0.5f);
            note[k] = new C_Banknotes[4];
            for (int i = 0; i < 4; i++)
            {
                // Names run from Note1a to Note20d. Each note starts at local y 2.5, where
                // ac_startMove begins, and drops to 0 within its stack.
                GameObject n = Obj("Note" + kind[k] + "abcd"[i], stack.transform, 0.85f, 2.5f, 0, 0.8f);
                Sprite(n, "note" + kind[k]);
                // nameBanknotes is the slot's name, such as Drawer10, which ties a note to the
                // slot of its kind.
                note[k][i] = Add<C_Banknotes>(n, new
                {
                    c_kassa = kassa, mh_parent = stack, mb_boxCollider = Box(n, 0.5f, 0.25f, 0.05f), mh_usedParent = slot[k].gameObject,
                    ac_startMove = Curve(0, 2.5f, 1, 0), ac_sizeScaler = Curve(0, 1.2f, 0.5f, 0.9f, 1, 0.8f), ac_rotate = Curve(0, 0, 1, 0),
                    ac_returnX = Curve(0, 0, 1, 0.85f), ac_returnY = Curve(0, 0, 1, 0), nameBanknotes = slot[k].name,
                });
            }
        }

        // Created here because Fill(kassa) just below passes it on.
        C_KassaController controller = root.gameObject.AddComponent<C_KassaController>();
        Fill(kassa, new
        {
            c_kassaController = controller, c_banknotes_1 = note[0], c_banknotes_5 = note[1], c_banknotes_10 = note[2], c_banknotes_20 = note[3],
            mh_fonSpriteRenderer = shade, mh_kassaTop = top.transform, mh_kassaDesk = drawer.transform, mh_banknotesUsed = slot,
            _kassaMove = Curve(0, 1.6f, 1, 0.7f), _deskMove = Curve(0, -1.6f, 1, -0.55f), _foonCurve = Curve(0, 0, 1, 0.6f), _speed = 1f,
        });
        // The price text is a TextMesh added to the price object on the register top, so it moves
        // with the top.
        Fill(controller, new
        {
            c_gameMananger = s_game, c_kassa = kassa, c_iconMoved = iconMoved,
            mc_buttonMap = iconButton[0], mc_buttonKassa = iconButton[1], mc_buttonPrinting = iconButton[2],
            mh_map = map, mh_ticket = ticket, mh_playerTicketSpriteRenderer = ticketTraveller, mh_countryTicketSpriteRenderer = ticketCountry,
            mh_priceTextMesh = price.AddComponent<TextMesh>(), ms_player = Sprites("traveller", 3), ms_country = flag,
            ac_ticketMove = Curve(0, -1.5f, 1, 0), _speed = 0.5f,
        });
        return controller;
    }
}
