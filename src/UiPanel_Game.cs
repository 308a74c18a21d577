/*
 * In-game HUD panel that shows the score, the princess count and an overlay message, with pause
 * and cancel buttons that forward to GameManager.
 */
using UnityEngine;
using UnityEngine.UI;
using MUI;

public class UiPanel_Game : MView<UiPanel>
{
    public State_Game controller;

	public Text scoreLabel;


    public Text princessLabel;

    public Animator scoresfx;

    public Text overlayText;


    public override UiPanel Type
    {
        get { return UiPanel.Game; }
    }

    public override void Hide()
    {
        // Cleared on both hide and show so that a message from an earlier round does not linger.
        overlayText.text = string.Empty;
        base.Hide();
    }

    public override void Show()
    {
        overlayText.text = string.Empty;
        base.Show();
    }

    public void SetOverlayText(string msg)
    {
        overlayText.text = msg;
    }

    public void SetScore(int value)
    {
        // Restarts the AddScore animation from its beginning on layer 0 for every update; for
        // example, 12 displays as "12m".
        scoresfx.Play("AddScore", 0, 0.0f);

        scoreLabel.text = value + "m";
    }

    public void SetPrincessAmount(int value)
    {
        princessLabel.text = "x" + value;
    }

    public void OnButtonPause()
    {
        // Pause is requested only while the game state controller is active.
        if (controller.IsActive)
            MSingleton<GameManager>.Instance.PauseGame();
    }

    public void OnButtonCancel()
    { 
        MSingleton<GameManager>.Instance.CancelGameAndLoadMenu();
    }
}
