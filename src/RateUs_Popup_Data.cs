/// <summary>
/// Empty payload passed to CreatePopup for the RateUs_Popup.
/// </summary>
public class RateUs_Popup_Data 
{
}
