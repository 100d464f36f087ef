/*
 * Slows game time to 0.15 while active and restores full speed when disabled.
 */
using UnityEngine;

/// <summary>
/// 游戏开始界面
/// </summary>
public class View_gameblack : MonoBehaviour
{

    private void OnEnable()
    {
        Time.timeScale = 0.15f;
    }
    private void OnDisable()
    {
        Time.timeScale = 1;
    }
}
