/*
 * Main menu panel that shows the saved high score. Its buttons start a game, open the leaderboard,
 * open the more games and settings popups, or buy the ads-removal product.
 */
using UnityEngine;
using UnityEngine.UI;
using MUI;
using PribeNex;

public class UiPanel_Menu : MView<UiPanel>
{
    public State_Menu controller;

    public Text topScoreLabel;
    public override UiPanel Type { get { return UiPanel.Menu; } }

    public override void Show()
    {
        // Shows "0m" when no high score has been saved yet.
        topScoreLabel.text = PlayerPrefs.GetInt("highscore", 0) + "m";
        base.Show();
    }

    void Update()
    {
        // On Android, Escape opens the quit popup only when no panel transition is running and no
        // popup is already open, so it never stacks over another popup.
        if (Application.platform == RuntimePlatform.Android && !isInTransition
            && Input.GetKeyDown(KeyCode.Escape)
            && MSingleton<PopupManager>.Instance.currentPopups == 0)
        {
			MSingleton<PopupManager>.Instance.CreatePopup (PopupType.Quit, new Quit_Popup_Data ());
        }
    }

    public void OnButtonStartNewGame()
    {
        controller.StartNewGame();
    }

    public void OnButtonOpenLeaderboard() {
        MSingleton<SocialProxy>.Instance.OpenLeaderboard();
    }

    public void OnButtonMoreGames()
    {
		MSingleton<PopupManager>.Instance.CreatePopup (PopupType.MoreGames, new MoreGames_Popup_Data ());
    }

    public void OnButtonOpenSettings()
    {
		MSingleton<PopupManager>.Instance.CreatePopup (PopupType.Settings, new Settings_Popup_Data ());
    }

    public void OnButtonRemoveAds()
    {
        MSingleton<IapManager>.Instance.BuyProductByID("lavaup_item_unlock");
    }
}
