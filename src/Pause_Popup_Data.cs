/// <summary>
/// Empty payload passed to CreatePopup for the Pause_Popup.
/// </summary>
public class Pause_Popup_Data 
{
}
