using System;
using UnityEngine;

namespace PribeNex
{
    /// <summary>
    /// Calls onSwipeDown when a press is released after a drag that is mostly downward and longer
    /// than minDistance pixels.
    /// </summary>
    public class SwipeDetector : MSingleton<SwipeDetector>
    {
        public float minDistance = 50f;
        public Action onSwipeDown;

        Vector3 _pressPosition;

        void Update()
        {
            if (Input.GetMouseButtonDown(0))
                _pressPosition = Input.mousePosition;

            if (Input.GetMouseButtonUp(0))
            {
                Vector3 drag = Input.mousePosition - _pressPosition;
                if (-drag.y > minDistance && -drag.y > Mathf.Abs(drag.x) && onSwipeDown != null)
                    onSwipeDown();
            }
        }
    }
}
