/// <summary>
/// Empty init data passed when the menu opens the more games popup.
/// </summary>
public class MoreGames_Popup_Data 
{
}
