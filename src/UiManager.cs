/*
 * Panel controller for UiPanel values; SwitchPanel only defers to the base behaviour.
 */
using UnityEngine;
using MUI;

public class UiManager : MController<UiPanel>
{
	public override void SwitchPanel(UiPanel panelToOpen)
	{
		base.SwitchPanel (panelToOpen);
	}
}
