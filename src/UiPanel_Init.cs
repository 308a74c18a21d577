/*
 * Panel that only reports itself as the UiPanel.Intro type.
 */
using UnityEngine;
using UnityEngine.UI;
using MUI;

public class UiPanel_Init : MView<UiPanel>
{
    public override UiPanel Type
    {
        get { return UiPanel.Intro; }
    }
}
