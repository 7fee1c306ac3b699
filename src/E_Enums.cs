/// <summary>
/// The button actions that C_UIController.ClickAction dispatches; each C_ButtonMove holds one.
/// </summary>
public enum E_Enums
{
    play,
    mapButton,
    kassaButton,
    printingButton,
    USA,
    Brazil,
    England,
    France,
    Russia,
    Egypt,
    OAE,
    Tanzania,
    China,
    India,
    Japan,
    Australia,
    scaner,
    player0,
    player1,
    player2,
    dradetec,
    rate,
    quit,
    ads,
}
