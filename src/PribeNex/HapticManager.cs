using UnityEngine;

namespace PribeNex
{
    /// <summary>
    /// Haptic feedback: each kind asks the device to vibrate.
    /// </summary>
    public static class HapticManager
    {
        public static void Impact(ImpactFeedback feedback)
        {
            Handheld.Vibrate();
        }

        public static void Notification(NotificationFeedback feedback)
        {
            Handheld.Vibrate();
        }
    }
}
