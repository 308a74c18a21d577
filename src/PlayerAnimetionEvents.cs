/*
 * Animation-event receivers that forward the end of the game-over animation and each run step to
 * their singletons.
 */
using UnityEngine;

public class PlayerAnimetionEvents : MonoBehaviour
{
    public void OnGameOverAnimationDone()
    {
        MSingleton<GameManager>.Instance.GameOver();
    }

    public void OnRunSfx()
    {
        MSingleton<PlayerController>.Instance.OnRunStep();

    }
}
