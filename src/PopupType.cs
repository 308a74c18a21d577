/// <summary>
/// PopupManager holds one prefab per type, in this order.
/// </summary>
public enum PopupType
{
    GameOver,
    PausePopup,
    RateUs,
    MoreGames,
    Settings,
    Quit,
    Revive
}
