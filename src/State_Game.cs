/*
 * The gameplay state. It reacts to GameManager's lifecycle events, spawns falling Blocks one at a
 * time, and lifts the camera platform at the progression speed. Entering calls StartGame, whose
 * started event resets camera and progression and spawns the first piece. Each piece calls
 * OnBlockSpawned when it lands or sinks, which starts progression on the first call and spawns the
 * next piece. Pause and resume toggle both this IsActive and the current piece's isActive. Revive
 * clears the level above the player's best height, lays a static piece, pans the camera and then
 * calls FinishRevive.
 */
using PribeNex;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class State_Game : FsmBaseState
{
    [SerializeField]
    public UiPanel_Game ui;

    public LayerMask mask;

    public Block revivePrefab;

    public bool IsActive;

    public Transform lavaPivot;
    public Transform levelContainer;
    public Transform spawner;

    Block _currentBlock;
    public Transform cameraPlatform;
    public List<Block> availableBlocks = new List<Block>();
    public List<SubBlock> staticSubBlocks = new List<SubBlock>();


    private void Awake()
    {
        // Subscribed for the object's whole lifetime and removed in OnDestroy, so these handlers
        // also run while another FSM state is current.
        GameManager.onGameStarted += OnGameStarted;
        GameManager.onPreapareForGameOver += OnPrepeareForGameOver;
        GameManager.onGameOver += OnGameOver;
        GameManager.onGamePaused += OnGamePaused;
        GameManager.onGameResumed += OnGameResumed;
        GameManager.onGameCanceled += OnGameCanceled;

        GameManager.onPreapareForRevive += OnPreapareForRevive;
        GameManager.onFinishRevive += OnFinishRevive;

        // Pre-placed tiles pick their edge sprites from their neighbours before play begins.
        foreach (var block in staticSubBlocks)
        {
            block.RefreshSkin();
        }
    }

    void OnGameStarted()
    {
        ui.SetOverlayText(string.Empty);
        InitializeGame();
        IsActive = true;
    }

    void OnPrepeareForGameOver()
    {
        IsActive = false;
        // Destroying the falling piece ends its swipe subscription through its OnDestroy and stops
        // it from spawning another piece.
        if (_currentBlock != null)
            Destroy(_currentBlock.gameObject);

        MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.GameOver);
    }
    void OnGameOver()
    {
        IsActive = false;
    }
    void OnGamePaused()
    {
        if (_currentBlock != null)
        {
            _currentBlock.isActive = false;
        }

        IsActive = false;

    }

    void OnPreapareForRevive()
    {
        StartCoroutine("ReviveCorutine");
    }
    /// <summary>
    /// Uses realtime waits and unscaled time so that its timing does not depend on Time.timeScale.
    /// </summary>
    IEnumerator ReviveCorutine()
    {
        yield return new WaitForSecondsRealtime(0.5f);

        // Removes every level object at or above the player's best height. The princess decrement
        // keeps princessCount in step, because these objects never reach the KillZone.
        foreach (Transform block in levelContainer)
        {
            if (block.position.y >= MSingleton<PlayerController>.Instance.maxYPosition)
            {
                if (block.tag == "Princess")
                    Block.princessCount--;
                Destroy(block.gameObject);
            }
        }

        // Destroy is deferred, so the two frame waits let the removed objects disappear before the
        // overlap query below.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        // The revive piece is laid at x 0, at the best height, and only when that height exceeds
        // 1.
        if (MSingleton<PlayerController>.Instance.maxYPosition > 1)
        {
            var block = Instantiate(revivePrefab, levelContainer);
            block.transform.position = new Vector3(0, MSingleton<PlayerController>.Instance.maxYPosition, 0);
            block.InitAsStatic(levelContainer, lavaPivot);
        }

        // Tiles within 4.5 units re-skin against the cleared space and the new piece.
        Collider[] area = Physics.OverlapSphere(new Vector3(0, MSingleton<PlayerController>.Instance.maxYPosition, 0), 4.5f, mask);
        foreach (var collider in area)
        {
            SubBlock block = collider.GetComponent<SubBlock>();
            if (block != null)
            {
                block.RefreshSkin();
            }
        }

        ui.SetOverlayText("READY?");

        Vector3 targetPos = new Vector3(0, MSingleton<PlayerController>.Instance.maxYPosition - 5, 0);

        float elapsedTime = 0f;
        float duration = 1.5f; // Duration of the movement

        while (elapsedTime < duration)
        {
            // Lerps from the current position each frame with a growing fraction, so the motion
            // eases out before the final snap.
            cameraPlatform.localPosition = Vector3.Lerp(cameraPlatform.localPosition, targetPos, elapsedTime / duration);
            elapsedTime += Time.unscaledDeltaTime; // Increase the elapsed time by the frame's duration
            yield return null; // Wait until the next frame
        }


        cameraPlatform.localPosition = targetPos; // Make sure the object is exactly at the target position after the movement

        ui.SetOverlayText("GO!");
        // Raises onFinishRevive, which spawns the next piece while GO! stays on screen for half a
        // second.
        MSingleton<GameManager>.Instance.FinishRevive();

        yield return new WaitForSecondsRealtime(0.5f);
        ui.SetOverlayText(string.Empty);
    }

    void OnFinishRevive()
    {
        IsActive = true;
        MSingleton<GameManager>.Instance.uiManager.SwitchPanel(UiPanel.Game);
        SpawnNewBlock();
    }

    void OnGameResumed()
    {
        IsActive = true;
        if (_currentBlock != null)
        {
            _currentBlock.isActive = true;
        }
    }
    void OnGameCanceled()
    {
        IsActive = false;
        DeinitializeGame();
        MSingleton<GameManager>.Instance.PerformStateTransition(GameManager.GameTransition.ToMenu);
    }

    public override void OnEnterState(string fromState)
    {
        MSingleton<GameManager>.Instance.StartGame();
    }


    public override void OnExitState(string toState)
    {

    }

    /// <summary>
    /// The new piece's Start, and so its first Move step, runs after this method returns, so it
    /// reads the reset progression speeds.
    /// </summary>
    public void InitializeGame()
    {
        cameraPlatform.localPosition = new Vector3(0, -4, 0);
        MSingleton<GameManager>.Instance.uiManager.SwitchPanel(UiPanel.Game);
        SpawnNewBlock();
        MSingleton<PogressionManager>.Instance.ResetProgression();
    }
    /// <summary>
    /// princessCount is zeroed because princesses under levelContainer are destroyed here without
    /// passing the KillZone.
    /// </summary>
    public void DeinitializeGame()
    {
        cameraPlatform.localPosition = new Vector3(0, -4, 0);
        if (_currentBlock != null)
        {
            Destroy(_currentBlock.gameObject);
        }
        foreach (Transform block in levelContainer)
        {
            Destroy(block.gameObject);
        }
        Block.princessCount = 0;
        MSingleton<PogressionManager>.Instance.ResetProgression();

        StartCoroutine("DeinitializeOverTime");
    }

    /// <summary>
    /// Waits until the destroyed level objects are gone, so the pre-placed tiles re-skin against an
    /// empty level.
    /// </summary>
    IEnumerator DeinitializeOverTime()
    {yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        foreach (var block in staticSubBlocks)
        {
            block.RefreshSkin();
        }
    }
    void SpawnNewBlock()
    {
        _currentBlock = Instantiate(availableBlocks[Random.Range(0, availableBlocks.Count)], spawner);
        _currentBlock.Init(this, levelContainer, lavaPivot);
    }

    /// <summary>
    /// Called by a piece when it lands or sinks. The first call starts progression, and every call
    /// spawns the next piece.
    /// </summary>
    public void OnBlockSpawned()
    {
        if (!MSingleton<PogressionManager>.Instance.isProgressionInitialized)
        {
            MSingleton<PogressionManager>.Instance.StartProgression();
        }
        SpawnNewBlock();
    }

    private void Update()
    {
        if (!IsActive)
            return;

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            MSingleton<GameManager>.Instance.PauseGame();
        }

        // Moves up by speed times deltaTime, capped at one unit per frame. For example, speed 0.5
        // with a frame of 0.02 seconds lifts it 0.01.
        cameraPlatform.position = Vector3.MoveTowards(cameraPlatform.position, cameraPlatform.position + Vector3.up, MSingleton<PogressionManager>.Instance.currentCameraPlatformSpeed * Time.deltaTime);
    }

    private void OnDestroy()
    {
        GameManager.onGameStarted -= OnGameStarted;
        GameManager.onPreapareForGameOver -= OnPrepeareForGameOver;
        GameManager.onGameOver -= OnGameOver;
        GameManager.onGamePaused -= OnGamePaused;
        GameManager.onGameResumed -= OnGameResumed;
        GameManager.onGameCanceled -= OnGameCanceled;

        GameManager.onPreapareForRevive -= OnPreapareForRevive;
        GameManager.onFinishRevive -= OnFinishRevive;
    }
}
