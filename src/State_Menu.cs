/*
 * The menu state shows the menu panel on entry. StartNewGame requests the transition to the game
 * state, whose entry starts play.
 */
using PribeNex;
using UnityEngine;

public class State_Menu : FsmBaseState
{
    public override void OnEnterState(string fromState)
    {
        MSingleton<GameManager>.Instance.uiManager.SwitchPanel(UiPanel.Menu);
    }

    public override void OnExitState(string toState)
    {
    }

    public void StartNewGame()
    {
        MSingleton<GameManager>.Instance.PerformStateTransition(GameManager.GameTransition.ToGame);
    }
}
