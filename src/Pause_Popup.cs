/*
 * Pause menu: resume closes it and then calls GameManager.ResumeGame, home closes it and then
 * calls CancelGameAndLoadMenu, and Escape takes the resume path.
 */
using UnityEngine;

public class Pause_Popup : BasePopup
{
    public bool isHiding;

    void Update()
    {
        // Escape resumes once, and isHiding ignores later presses.
        if (!isHiding && Input.GetKeyDown(KeyCode.Escape))
        {
            isHiding = true;
            OnButtonResume();
        }
    }

    public void OnButtonResume()
    {
        HidePopup(MSingleton<GameManager>.Instance.ResumeGame);
    }

    public void OnButtonHome()
    {
        HidePopup(MSingleton<GameManager>.Instance.CancelGameAndLoadMenu);
    }
}
