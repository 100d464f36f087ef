// Stand-in for Uni Bullet Hell's UbhUtil: only the platform check the game calls.
using UnityEngine;

public static class UbhUtil
{
    public static bool IsMobilePlatform()
    {
        return Application.platform == RuntimePlatform.Android;
    }
}
