// Stands in for the Java player class com.unity3d.player.UnityPlayer and its current activity,
// which hides the launch splash when the game asks.
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static Activity currentActivity = new Activity();
    }

    public class Activity
    {
        public bool splashHidden;

        public void HideSplash()
        {
            splashHidden = true;
            Engine.Log("HideSplash");
        }
    }
}
