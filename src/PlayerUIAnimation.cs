/*
 * Moves the player object between fixed vertical screen positions with iTween as the UI changes.
 * SetInitPosition snaps the player, and the weapon object to the same point, to the start position
 * below the screen. SetAnimation picks a target and a duration for the requested type, stops any
 * running tween on this object, then starts a new move.
 */
using UnityEngine;

public class PlayerUIAnimation : MonoBehaviour {
    public static Vector3 POSITION_PLAYER_INIT = new Vector3(0, -13f, 0);
    public static Vector3 POSITION_PLAYER_Normal = new Vector3(0, -2.5f, 0);
    public static Vector3 POSITION_PLAYER_UI01 = new Vector3(0, -1.4f, 0);
    public static Vector3 POSITION_PLAYER_UI02 = new Vector3(0, 2f, 0);
    public static Vector3 POSITION_PLAYER_UI03 = new Vector3(0, 2f, 0);
    public static Vector3 POSITION_PLAYER_UI04 = new Vector3(0, 2f, 0);
    public static Vector3 POSITION_PLAYER_END = new Vector3(0, 20f, 0);
    public void SetInitPosition() {
        transform.position = POSITION_PLAYER_INIT;
        // The weapon is placed only here; SetAnimation tweens this object alone.
        PlayerManager.Instance.wuQi.transform.position = transform.position;
    }
    public void SetAnimation(PlayerUIAnimationType p_type) {
        // A type not handled below leaves the target at the origin with a one-second move.
        Vector3 _position = Vector3.zero;
        float _duration = 1f;
        switch (p_type) {
            case PlayerUIAnimationType.normal:
                _position = POSITION_PLAYER_Normal;
                break;
            case PlayerUIAnimationType.ui01:
                _position = POSITION_PLAYER_UI01;
                break;
            case PlayerUIAnimationType.ui02:
                _position = POSITION_PLAYER_UI02;
                break;
            case PlayerUIAnimationType.ui03:
                _position = POSITION_PLAYER_UI03;
                break;
            case PlayerUIAnimationType.ui04:
                _position = POSITION_PLAYER_UI04;
                break;
            case PlayerUIAnimationType.end:
                // The exit move changes only y, so the player rises from its current x and z over
                // five seconds.
                PropManager.Instance.ClearPlayer2();
                _duration = 5f;
                _position = new Vector3(transform.position.x, POSITION_PLAYER_END.y, transform.position.z);
                break;
            case PlayerUIAnimationType.init:
                _duration = 3f;
                _position = new Vector3(transform.position.x, POSITION_PLAYER_INIT.y, transform.position.z);
                break;
        }
        // Stopping first keeps an unfinished tween from pulling the object back toward an older
        // target.
        iTween.Stop(gameObject);
        iTween.MoveTo(gameObject, _position, _duration);
    }
}
