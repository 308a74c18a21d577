using System.Collections.Generic;
using UnityEngine;

namespace MUI
{
    /// <summary>
    /// Keeps one of its views shown: SwitchPanel hides the others and shows the view of that type,
    /// unless it is already the one shown.
    /// </summary>
    public class MController<T> : MonoBehaviour
    {
        public List<MView<T>> views = new List<MView<T>>();

        MView<T> _currentView;

        public virtual void SwitchPanel(T panelToOpen)
        {
            foreach (var view in views)
            {
                if (!view.Type.Equals(panelToOpen))
                {
                    view.Hide();
                }
                else if (view != _currentView)
                {
                    _currentView = view;
                    view.Show();
                }
            }
        }
    }
}
