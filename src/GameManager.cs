/*
 * Runs the game's top-level flow and broadcasts its events. Awake builds a state machine from the
 * State_Init, State_Menu and State_Game components on the same object and links Init to Menu, Menu
 * to Game, and Game back to Menu. Start then runs it from the init state. Public methods such as
 * StartGame, GameOver and PauseGame invoke static actions for listeners and open popups. The class
 * also keeps the ad-free "pro" status in PlayerPrefs and IAP events, recolors the scene from a
 * random color set, and shows player dialog text that clears itself after two seconds.
 */
using PribeNex;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MSingleton<GameManager> {
    public enum GameTransition { ToGame, ToMenu }
    /// <summary>
    /// IS PRO PLAYER
    /// </summary>
    public static int IS_PRO = 0;
    public GameObject removeAdsBtn;
    /// <summary>
    /// Reset to false by StartGame at the start of each run.
    /// </summary>
    public bool revivePopupShowed = false;

    #region PUBLIC_DELEGATE_ACTIONS
    /// <summary>
    /// Static, so subscribers stay attached across instances; each one is invoked only when it is
    /// non-null.
    /// </summary>
    public static System.Action onGameStarted;
    public static System.Action onPreapareForGameOver;
    public static System.Action onGameOver;
    public static System.Action onGamePaused;
    public static System.Action onGameResumed;
    public static System.Action onGameCanceled;
    public static System.Action onPreapareForRevive;
    public static System.Action onFinishRevive;
    #endregion

    #region PUBLIC_VARIABLES
    public List<SpriteRenderer> bck;
    public SpriteRenderer ground;
    #endregion

    #region PRIVATE_VARIABLES
    FsmBaseMachine<FsmBaseState> _fsm;
    // all states
    State_Init _stateInit;
    State_Menu _stateMenu;
    State_Game _stateGame;
    #endregion

    #region PUBLIC_VARIABLES
    public UiManager uiManager;
    public List<ColorSet> colorSets = new List<ColorSet>();
    public TextMesh playerDialog;
    #endregion

    #region PRIVATE_VARIABLES
    /// <summary>
    /// Close action returned by CreateWaitingPopup; it is null while no waiting screen is tracked.
    /// </summary>
    private System.Action _waitingScreen = null;
    #endregion


    #region CLASS_EVENTS
    private void ApplyRandomColor() {
        // The int overload of Random.Range excludes its max, so with 3 sets ind is 0, 1 or 2.
        int ind = Random.Range(0, colorSets.Count);

        ColorSet c = colorSets[ind];

        Camera.main.backgroundColor = c.cameraColor;

        foreach (SpriteRenderer s in bck) {
            s.color = c.bck;
        }
        ground.color = c.groundColor;
    }
    /// <summary>
    /// Awake
    /// </summary>
    private void Awake() {
        Application.targetFrameRate = 60;
        base.Awake();

        _stateInit = GetComponent<State_Init>();
        _stateMenu = GetComponent<State_Menu>();
        _stateGame = GetComponent<State_Game>();

        // 1st create FSM
        _fsm = new FsmBaseMachine<FsmBaseState>();

        // 2nd add all states
        _fsm.AddState(_stateInit);
        _fsm.AddState(_stateMenu);
        _fsm.AddState(_stateGame);

        // 3rd create transitions between states
        _stateInit.AddTransition(new FsmTransition(GameTransition.ToMenu.ToString(), _stateMenu));
        _stateMenu.AddTransition(new FsmTransition(GameTransition.ToGame.ToString(), _stateGame));
        _stateGame.AddTransition(new FsmTransition(GameTransition.ToMenu.ToString(), _stateMenu));
    }
    /// <summary>
    /// Start
    /// </summary>
    private void Start() {
        ApplyRandomColor();
        // 1st run init 
        if (PlayerPrefs.GetInt("_pro", 0) == 1) {
            UnlockProVersion();
        } else {
            removeAdsBtn.SetActive(true);
            IS_PRO = 0;
        }
        // These handlers are removed again in OnDestroy.
        MSingleton<IapManager>.Instance.onPurchaseStarted += OnPurchaseStarted;
        MSingleton<IapManager>.Instance.onPurchased += OnPurchaseDone;
        MSingleton<IapManager>.Instance.onPurchaseFailed += OnPurchaseFail;
        // Runs only after the PlayerPrefs check, so IS_PRO is already set when the init state
        // begins.
        _fsm.RunFSM(_stateInit);
    }
    public void PerformStateTransition(GameTransition transition) {
        _fsm.DoTransition(transition.ToString());
    }
    /// <summary>
    /// Start Game
    /// </summary>
    public void StartGame() {
        revivePopupShowed = false;
        ResetPlayerDialog();
        if (onGameStarted != null) { onGameStarted(); }
    }
    /// <summary>
    /// Prepeare for gameover - due to animation time
    /// </summary>
    public void PrepeareForGameOver() {
        ResetPlayerDialog();
        // The haptic impact fires only when at least one listener is subscribed.
        if (onPreapareForGameOver != null) {
            onPreapareForGameOver();
            HapticManager.Impact(ImpactFeedback.Medium);
        }
    }
    public void GameOver() {
        ResetPlayerDialog();
        if (onGameOver != null) { onGameOver(); }
        // Show PopUp               
        MSingleton<PopupManager>.Instance.CreatePopup<GameOver_Popup_Data>(PopupType.GameOver, new GameOver_Popup_Data());
        HapticManager.Notification(NotificationFeedback.Error);
    }
    public void PreapareForRevive() {
        if (onPreapareForRevive != null) { onPreapareForRevive(); }
    }
    public void FinishRevive() {
        HapticManager.Notification(NotificationFeedback.Success);
        if (onFinishRevive != null) { onFinishRevive(); }
    }


    public void PauseGame() {
        MSingleton<PopupManager>.Instance.CreatePopup<Pause_Popup_Data>(PopupType.PausePopup, new Pause_Popup_Data());

        if (onGamePaused != null) { onGamePaused(); }
    }
    public void ResumeGame() {
        if (onGameResumed != null) { onGameResumed(); }
    }
    public void CancelGameAndLoadMenu() {
        ApplyRandomColor();

        // Each return to the menu adds one to RateCounter until the game is rated. On the 15th
        // return the rate popup shows and Rated becomes 1, so it never shows again. That call
        // skips the interstitial, while every other return tries one for non-pro players.
        int rated = PlayerPrefs.GetInt("Rated", 0);
        bool showPopup = false;
        if (rated == 0) {
            int val = PlayerPrefs.GetInt("RateCounter", 0);
            ++val;
            PlayerPrefs.SetInt("RateCounter", val);
            if (val >= 15) {
                showPopup = true;
                PlayerPrefs.SetInt("Rated", 1);
            }
        }
        if (showPopup) {
            MSingleton<PopupManager>.Instance.CreatePopup<RateUs_Popup_Data>(PopupType.RateUs, new RateUs_Popup_Data());
        } else {
            if (IS_PRO == 0) {
                MSingleton<AdsManager>.Instance.TryToShowInterstitial("Loading");
            }
        }


        if (onGameCanceled != null) { onGameCanceled(); }
    }


    private void CreateWaitingScreen() {
        // Any screen already open is closed first, so at most one is tracked.
        if (_waitingScreen != null) { _waitingScreen(); }
        _waitingScreen = MSingleton<PopupManager>.Instance.CreateWaitingPopup("Loading", false);
    }
    private void DestroyWaitingScreen() {
        if (_waitingScreen != null) { _waitingScreen(); }
        _waitingScreen = null;
    }
    #endregion


    #region IAP_EVENTS
    private void OnPurchaseStarted(string item) {
        CreateWaitingScreen();
    }
    private void OnPurchaseDone(string item) {
        // Only this product unlocks pro, but the waiting screen is closed for any purchased item.
        if (item == "lavaup_item_unlock") {
            MSingleton<PopupManager>.Instance.CreateTooltip("Goodbye Ads!");
            PlayerPrefs.SetInt("_pro", 1);
            UnlockProVersion();
        }

        DestroyWaitingScreen();
    }
    private void OnPurchaseFail(string item) {
        DestroyWaitingScreen();
        MSingleton<PopupManager>.Instance.CreateTooltip("Try again later");
    }
    /// <summary>
    /// Called both at start from saved prefs and after a purchase; it hides the button and turns
    /// off the current banner.
    /// </summary>
    private void UnlockProVersion() {
        IS_PRO = 1;
        removeAdsBtn.SetActive(false);
        MSingleton<AdmobBanner>.Instance.DisableCurrentBanner();
    }
    /// <summary>
    /// OnDestroy
    /// </summary>
    private void OnDestroy() {
        MSingleton<IapManager>.Instance.onPurchaseStarted -= OnPurchaseStarted;
        MSingleton<IapManager>.Instance.onPurchased -= OnPurchaseDone;
        MSingleton<IapManager>.Instance.onPurchaseFailed -= OnPurchaseFail;
    }
    #endregion



    public void SetPrinceText(string text) {
        playerDialog.text = text;
        // Started by name so ResetPlayerDialog can stop it by name.
        StartCoroutine("ResetPlayerDialogCorutine");
    }

    private IEnumerator ResetPlayerDialogCorutine() {
        // The text clears after 2 seconds of scaled time.
        yield return new WaitForSeconds(2);

        ResetPlayerDialog();
    }
    private void ResetPlayerDialog() {
        // Stops a pending clear, so text set later is not wiped by an old timer.
        StopCoroutine("ResetPlayerDialogCorutine");
        playerDialog.text = string.Empty;
    }
}
