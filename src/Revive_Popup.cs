/*
 * Revive popup that counts down 3, 2, 1 and then goes to the game over popup unless the player
 * chooses to watch a rewarded ad. The countdown ending and Escape both go through OnButtonCancel,
 * which hides this popup and then opens GameOver. A watched ad hides it and calls
 * GameManager.PreapareForRevive, while a missing or failed ad shows a tooltip and falls back to
 * cancelling.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PribeNex;

public class Revive_Popup : BasePopup
{
    public bool isHiding;

    public Text timeCounter;

    Action _waitingScreen;


    public override void Init<T>(T initData, PopupManager popupManager)
    {
        base.Init<T>(initData, popupManager);
    }

    public override void OnShowed()
    {
        base.OnShowed();
        // Started by name so that OnButtonWatchAd can stop it with StopCoroutine("Counter").
        StartCoroutine("Counter");
    }
    IEnumerator Counter()
    {
        timeCounter.text = "3";
        // Realtime waits ignore the time scale, so the three steps take about 2.25 seconds even
        // while the game is paused.
        yield return new WaitForSecondsRealtime(0.75f);
        timeCounter.text = "2";
        yield return new WaitForSecondsRealtime(0.75f);
        timeCounter.text = "1";
        yield return new WaitForSecondsRealtime(0.75f);
        OnButtonCancel();
    }
    void Update()
    {
        if (!isHiding && Input.GetKeyDown(KeyCode.Escape))
        {
            isHiding = true;
            OnButtonCancel();
        }
    }

    public void OnButtonCancel()
    {
        isHiding = true;
        HidePopup(() =>
        {
			MSingleton<PopupManager>.Instance.CreatePopup (PopupType.GameOver, new GameOver_Popup_Data ());
		});
    }

    public void OnButtonWatchAd() {
        // Stopping the countdown first keeps it from cancelling the popup while the ad is playing.
        StopCoroutine("Counter");
        if (MSingleton<AdsManager>.Instance.HasRewardedVideo()) {

            _waitingScreen = MSingleton<PopupManager>.Instance.CreateWaitingPopup("Loading...", false);

            MSingleton<AdsManager>.Instance.ShowRewardedVideo(OnAdWatched); 
        } else {
            OnAdWatched(false); 
        }
    }

    void OnAdWatched(bool succes)
    { 
        // Set only when an ad was actually shown, and calling it closes the Loading waiting popup.
        if (_waitingScreen != null)
            _waitingScreen();
        if (succes)
        { 
            HidePopup(MSingleton<GameManager>.Instance.PreapareForRevive);
        }
        else
        {
            MSingleton<PopupManager>.Instance.CreateTooltip("Try again later.");

            OnButtonCancel();
        }
    }
}
