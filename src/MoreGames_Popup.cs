using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using PribeNex;

/// <summary>
/// Lists the other games for this platform in random order; a button opens the chosen one's store page.
/// </summary>
public class MoreGames_Popup : BasePopup
{
    public Text gamesLabel;

    List<MoreGamesEntry> _games;

    public override void Init<T>(T initData, PopupManager popupManager)
    {
        base.Init<T>(initData, popupManager);
        _games = MSingleton<CrossPromotionManager>.Instance.GetListOfAvailableGames(true);
        gamesLabel.text = string.Join("\n", _games.Select((o, i) => i + ": " + o.name));
    }

    public void OnButtonOpenGame(int index)
    {
        MoreGamesEntry game = _games[index];
        Application.OpenURL(Application.platform == RuntimePlatform.Android ? game.playstoreUrl : game.iosUrl);
    }

    public void OnButtonClose()
    {
        HidePopup(null);
    }
}
