using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The first game over of a run marks the revive offer as made and hands over to the Revive popup;
/// later ones show the run's height and the top score in metres.
/// </summary>
public class GameOver_Popup : BasePopup
{
    public Text scoreLabel;
    public Text topScoreLabel;

    public override void OnShowed()
    {
        base.OnShowed();
        if (!MSingleton<GameManager>.Instance.revivePopupShowed)
        {
            MSingleton<GameManager>.Instance.revivePopupShowed = true;
            HidePopup(() =>
            {
                MSingleton<PopupManager>.Instance.CreatePopup(PopupType.Revive, new Revive_Popup_Data());
            });
        }
        else
        {
            scoreLabel.text = (int)MSingleton<PlayerController>.Instance.maxYPosition + "m";
            topScoreLabel.text = PlayerPrefs.GetInt("highscore", 0) + "m";
        }
    }

    public void OnButtonHome()
    {
        HidePopup(MSingleton<GameManager>.Instance.CancelGameAndLoadMenu);
    }
}
