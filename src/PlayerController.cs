using System.Collections;
using UnityEngine;
using PribeNex;

/// <summary>
/// The prince: one cell a step, like Block's coroutines. With no ground below he falls a cell; a
/// block ahead with the cells above free is climbed; a block ahead otherwise, or the edge, turns him
/// round; else he walks a cell. He follows GameManager's events as State_Game does.
/// </summary>
public class PlayerController : MSingleton<PlayerController>
{
    public UiPanel_Game ui;
    public Animator animator;
    public ScoreFx scoreFxPrefab;
    public LayerMask mask;

    public float minimumX;
    public float maximumX;
    public float stepTime = 0.4f;
    public string rescueText = "My princess!";

    /// <summary>
    /// The highest y he has stood at in this run; the score in metres.
    /// </summary>
    public float maxYPosition;

    bool _isActive;
    bool _isJumping;
    int _direction = 1;
    int _princessAmount;
    Vector3 _startPosition;
    Vector3 _stepStart;

    public override void Awake()
    {
        base.Awake();
        _startPosition = transform.position;

        GameManager.onGameStarted += OnGameStarted;
        GameManager.onPreapareForGameOver += OnPrepeareForGameOver;
        GameManager.onGamePaused += OnGamePaused;
        GameManager.onGameResumed += OnGameResumed;
        GameManager.onGameCanceled += OnGameCanceled;
        GameManager.onFinishRevive += OnFinishRevive;
    }

    void OnGameStarted()
    {
        transform.position = _startPosition;
        maxYPosition = 0;
        _princessAmount = 0;
        ui.SetScore(0);
        ui.SetPrincessAmount(0);
        Walk();
    }

    /// <summary>
    /// Stops, plays the death animation (its event ends the game) and stores a beaten top score.
    /// </summary>
    void OnPrepeareForGameOver()
    {
        StopWalking();
        animator.Play("Death", 0, 0f);

        if ((int)maxYPosition > PlayerPrefs.GetInt("highscore", 0))
            PlayerPrefs.SetInt("highscore", (int)maxYPosition);
    }

    void OnGamePaused()
    {
        _isActive = false;
    }

    void OnGameResumed()
    {
        _isActive = true;
    }

    void OnGameCanceled()
    {
        StopWalking();
    }

    void OnFinishRevive()
    {
        transform.position = new Vector3(0, maxYPosition + 1, 0);
        Walk();
    }

    void Walk()
    {
        StopWalking();
        _isActive = true;
        StartCoroutine("Step");
    }

    void StopWalking()
    {
        _isActive = false;
        _isJumping = false;
        StopCoroutine("Step");
    }

    bool IsBlock(Vector3 cell)
    {
        return Physics.CheckSphere(cell, 0.2f, mask);
    }

    /// <summary>
    /// One step lasting stepTime seconds, then restarts itself; while paused he holds.
    /// </summary>
    IEnumerator Step()
    {
        Vector3 target = transform.position;
        Vector3 ahead = target + new Vector3(_direction, 0, 0);

        if (!IsBlock(target + Vector3.down))
        {
            target += Vector3.down;
        }
        else if (ahead.x < minimumX || ahead.x > maximumX)
        {
            _direction *= -1;
        }
        else if (IsBlock(ahead))
        {
            if (!IsBlock(target + Vector3.up) && !IsBlock(ahead + Vector3.up))
            {
                target = ahead + Vector3.up;
                _isJumping = true;
            }
            else
            {
                _direction *= -1;
            }
        }
        else
        {
            target = ahead;
        }

        animator.Play("Run", 0, 0f);
        _stepStart = transform.position;

        // A jump rises first and then moves over, so his head clears the block he climbs.
        Vector3 corner = _isJumping ? _stepStart + Vector3.up : _stepStart;

        float elapsedTime = 0f;
        while (elapsedTime < stepTime)
        {
            float progress = elapsedTime / stepTime;
            transform.position = _isJumping && progress < 0.5f
                ? Vector3.Lerp(_stepStart, corner, progress * 2)
                : Vector3.Lerp(corner, target, _isJumping ? progress * 2 - 1 : progress);
            elapsedTime += Time.deltaTime;

            while (!_isActive)
            {
                yield return null;
            }

            yield return null;
        }

        transform.position = target;
        _isJumping = false;

        if (target.y > maxYPosition)
        {
            maxYPosition = target.y;
            ui.SetScore((int)maxYPosition);
        }

        StartCoroutine("Step");
    }

    /// <summary>
    /// His head hit a block: a jump in progress ends back on the cell it left.
    /// </summary>
    public void CancelJump()
    {
        if (!_isJumping)
            return;

        StopCoroutine("Step");
        _isJumping = false;
        transform.position = _stepStart;
        StartCoroutine("Step");
    }

    /// <summary>
    /// Called through PlayerAnimetionEvents by the run animation's event.
    /// </summary>
    public void OnRunStep()
    {
        MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.Run);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Princess")
        {
            Block.princessCount--;
            ui.SetPrincessAmount(++_princessAmount);
            Instantiate(scoreFxPrefab, transform.position + Vector3.up, Quaternion.identity).Init("+1");
            MSingleton<GameManager>.Instance.SetPrinceText(rescueText);
            Destroy(other.gameObject);
        }
    }

    private void OnDestroy()
    {
        GameManager.onGameStarted -= OnGameStarted;
        GameManager.onPreapareForGameOver -= OnPrepeareForGameOver;
        GameManager.onGamePaused -= OnGamePaused;
        GameManager.onGameResumed -= OnGameResumed;
        GameManager.onGameCanceled -= OnGameCanceled;
        GameManager.onFinishRevive -= OnFinishRevive;
    }
}
