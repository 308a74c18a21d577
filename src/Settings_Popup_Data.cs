/// <summary>
/// Empty init data passed when the menu opens the settings popup.
/// </summary>
public class Settings_Popup_Data 
{
}
