using UnityEngine;

namespace MUI
{
    /// <summary>
    /// A panel of the given Type, shown and hidden by activating its object.
    /// </summary>
    public abstract class MView<T> : MonoBehaviour
    {
        public bool isInTransition;

        public abstract T Type { get; }

        public virtual void Show()
        {
            gameObject.SetActive(true);
        }

        public virtual void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
