/// <summary>
/// Empty payload passed to CreatePopup for the Quit_Popup.
/// </summary>
public class Quit_Popup_Data 
{
}
