/// <summary>
/// Empty init data passed when the revive popup is created.
/// </summary>
public class Revive_Popup_Data 
{
}
