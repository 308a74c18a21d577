/// <summary>
/// Empty payload passed to CreatePopup for the GameOver_Popup.
/// </summary>
public class GameOver_Popup_Data 
{
}
