/*
 * The intro state: on entry it shows the intro panel, and after three seconds of scaled time it
 * asks GameManager to move to the menu.
 */
using PribeNex;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class State_Init : FsmBaseState
{
    public override void OnEnterState(string fromState)
    {
        MSingleton<GameManager>.Instance.uiManager.SwitchPanel(UiPanel.Intro);
        StartCoroutine("InitAnimation");
    }
    public override void OnExitState(string toState)
    {

    }

    IEnumerator InitAnimation()
    {
        yield return new WaitForSeconds(3);
        MSingleton<GameManager>.Instance.PerformStateTransition(GameManager.GameTransition.ToMenu);
    }
}
