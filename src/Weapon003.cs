/*
 * Runs a support weapon that, on a repeating cycle, turns its weapon transforms toward the nearest
 * enemy inside a trigger area and fires eight shot controllers. WuQiActive reads the strength
 * level into a cooldown and a per-shot delay, then starts or tears down the UpdateAI coroutine.
 * UpdateAI resets the pose and stops firing, waits the cooldown, sets the animator's m_active
 * flag, waits one second, starts all eight controllers and then waits ten seconds. Update aims
 * only while that flag is set. It uses the enemy list kept by the trigger callbacks and the rest
 * pose that AnimatorDisable records after the animation ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Weapon003 : Weapon {
    private float _atkCD;

    public Animator m_animator;

    public Transform[] WeaponTransforms;

    private Vector3[] wuqisEuler;

    public UbhShotCtrl shotCtrl01;
    public UbhShotCtrl shotCtrl02;
    public UbhShotCtrl shotCtrl03;
    public UbhShotCtrl shotCtrl04;
    public UbhShotCtrl shotCtrl05;
    public UbhShotCtrl shotCtrl06;
    public UbhShotCtrl shotCtrl07;
    public UbhShotCtrl shotCtrl08;

    public GameObject warningRange;
    private List<Enemy> _warningEnemy = new List<Enemy>();
    private Transform _target;
    private Enemy _targetEnemy;

    private string NAME_ANIMATOR_ACTIVE = "m_active";

    private void Start() {
        // Enemies entering or leaving warningRange's trigger are tracked in _warningEnemy by the
        // two handlers at the end of the class.
        Trigger2DEventListener.Get(warningRange).mTriggerEnter += WarningTriggerEnter;
        Trigger2DEventListener.Get(warningRange).mTriggerExit += WarningTriggerExit;
        RuntimeAnimatorController rac = m_animator.runtimeAnimatorController;
        AnimationClip[] clips = rac.animationClips;
        // Adds an event at the end of the clip named wuqi003_xiaofeiji so OnAnimationComplete runs
        // when that clip finishes; the loop stops at the first match.
        for (int j = 0; j < clips.Length; j++) {
            if (clips[j].name == "wuqi003_xiaofeiji") {
                AnimationEvent evt = new AnimationEvent();
                evt.time = clips[j].length;
                evt.functionName = "OnAnimationComplete";
                clips[j].AddEvent(evt);
                break;
            }
        }
    }

    private void OnAnimationComplete() {
        // The disable is deferred by 0.1 seconds through Invoke, which calls AnimatorDisable by
        // name.
        Invoke("AnimatorDisable", 0.1f);
    }

    private void AnimatorDisable() {
        // The transforms' angles are captured only the first time, as the rest pose that Update
        // tweens back to when no target is found; until then Update does no return rotation.
        if (wuqisEuler == null) {
            wuqisEuler = new Vector3[WeaponTransforms.Length];
            for (int i = 0; i < wuqisEuler.Length; i++) {
                wuqisEuler[i] = WeaponTransforms[i].eulerAngles;
            }
        }
        // Turning the animator off after the clip ends leaves the transforms to the rotations
        // applied in Update.
        m_animator.enabled = false;
    }

    private void OnEnable() {
    }

    public override void WuQiActive(bool p_active) {
        // The strength level of the current FUWUQI_POOL entry picks the tier; e.g. level 20 fails
        // the 32 and 24 checks and lands in the 16 tier, giving a 3 second cooldown and a 0.7
        // second after-delay.
        int lv = GameDataManager.Instance.gameData.FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID].PROPERTY_STRENGTH_LV;
        float afterDelay = 0.1f;
        if (lv >= 32) {
            _atkCD = 2f;
            afterDelay = 0.3f;
        }
        else if (lv >= 24) {
            _atkCD = 2.5f;
            afterDelay = 0.5f;
        }
        else if (lv >= 16) {
            _atkCD = 3f;
            afterDelay = 0.7f;
        }
        else if (lv >= 8) {
            _atkCD = 4f;
            afterDelay = 0.9f;
        }
        else {
            _atkCD = 5f;
            afterDelay = 1.1f;
        }
        // Only the first entry of each controller's shot list gets the new after-delay.
        shotCtrl01.m_shotList[0].m_afterDelay = afterDelay;
        shotCtrl02.m_shotList[0].m_afterDelay = afterDelay;
        shotCtrl03.m_shotList[0].m_afterDelay = afterDelay;
        shotCtrl04.m_shotList[0].m_afterDelay = afterDelay;
        shotCtrl05.m_shotList[0].m_afterDelay = afterDelay;
        shotCtrl06.m_shotList[0].m_afterDelay = afterDelay;
        shotCtrl07.m_shotList[0].m_afterDelay = afterDelay;
        shotCtrl08.m_shotList[0].m_afterDelay = afterDelay;
        activeState = p_active;
        if (p_active) {
            // Stopping everything first keeps a repeated activation from running two UpdateAI
            // loops at once.
            StopAllCoroutines();
            StartCoroutine(UpdateAI());
        }
        else {
            StopCoroutine("UpdateAI");
            StopAllCoroutines();
            // Deactivation clears the tracked enemies, halts all eight controllers and puts the
            // animator back in its inactive state with every transform at zero rotation.
            _warningEnemy.Clear();
            shotCtrl01.StopShotRoutine();
            shotCtrl02.StopShotRoutine();
            shotCtrl03.StopShotRoutine();
            shotCtrl04.StopShotRoutine();
            shotCtrl05.StopShotRoutine();
            shotCtrl06.StopShotRoutine();
            shotCtrl07.StopShotRoutine();
            shotCtrl08.StopShotRoutine();
            m_animator.enabled = true;
            m_animator.SetBool(NAME_ANIMATOR_ACTIVE, false);
            for (int i = 0; i < WeaponTransforms.Length; i++) {
                WeaponTransforms[i].eulerAngles = Vector3.zero;
            }
        }
    }

    private IEnumerator UpdateAI() {
        // Each pass takes _atkCD plus eleven seconds; at level 32 that is 2 + 1 + 10 = 13 seconds.
        while (activeState) {
            if (activeState) {
                // Dropping the target and resetting the pose here makes each cycle choose its
                // target afresh once Update starts aiming again.
                _target = null;
                for (int i = 0; i < WeaponTransforms.Length; i++) {
                    WeaponTransforms[i].eulerAngles = Vector3.zero;
                }
                m_animator.enabled = true;
                m_animator.SetBool(NAME_ANIMATOR_ACTIVE, false);
                shotCtrl01.StopShotRoutine();
                shotCtrl02.StopShotRoutine();
                shotCtrl03.StopShotRoutine();
                shotCtrl04.StopShotRoutine();
                shotCtrl05.StopShotRoutine();
                shotCtrl06.StopShotRoutine();
                shotCtrl07.StopShotRoutine();
                shotCtrl08.StopShotRoutine();
            }
            yield return new WaitForSeconds(_atkCD);
            // activeState is checked again after every wait so nothing starts if it was cleared
            // while waiting.
            if (activeState) {
                // Setting m_active is what lets Update begin aiming and searching for a target.
                m_animator.SetBool(NAME_ANIMATOR_ACTIVE, true);
            }
            yield return new WaitForSeconds(1f);
            if (activeState) {
                shotCtrl01.StartShotRoutine();
                shotCtrl02.StartShotRoutine();
                shotCtrl03.StartShotRoutine();
                shotCtrl04.StartShotRoutine();
                shotCtrl05.StartShotRoutine();
                shotCtrl06.StartShotRoutine();
                shotCtrl07.StartShotRoutine();
                shotCtrl08.StartShotRoutine();
            }
            // Shooting continues for this ten-second window before the next pass stops the
            // controllers.
            yield return new WaitForSeconds(10f);
        }
    }

    public Vector3 LookTargetAngle(Transform playerTrans, Vector3 targetPos) {
        // Returns the z Euler angle that points the transform's up axis at targetPos: Atan2 gives
        // the angle from the +x axis, and subtracting 90 measures it from +y. E.g. a target
        // straight to the right gives 0 - 90 = -90; with the current z at 0 the rotation is -90
        // and the result is (0, 0, -90).
        float dx = targetPos.x - playerTrans.transform.position.x;
        float dy = targetPos.y - playerTrans.transform.position.y;
        float angle = Mathf.Atan2(dy, dx) * 180 / Mathf.PI;
        angle = angle - 90;
        float eulerAngle = playerTrans.eulerAngles.z;
        float rotateAngle = angle - eulerAngle; // 计算出需要旋转的角度
        if (rotateAngle > 180) {
            rotateAngle = rotateAngle - 360;
        }
        return new Vector3(0, 0, playerTrans.eulerAngles.z + rotateAngle);
    }

    private void Update() {
        base.Update();
        // Aiming and target search run only while m_active is set, from the end of the cooldown
        // until the next UpdateAI pass or a deactivation clears it.
        if (m_animator.GetBool(NAME_ANIMATOR_ACTIVE)) {
            if (_target != null) {
                // A dead or hidden target is dropped, and the search runs on the next frame.
                if (_targetEnemy.hp <= 0 || _targetEnemy.gameObject.activeSelf == false) {
                    _target = null;
                    return;
                }
                for (int i = 0; i < WeaponTransforms.Length; i++) {
                    // Each transform gets its own angle from its own position and is turned toward
                    // the target over 0.2 seconds.
                    iTween.RotateUpdate(WeaponTransforms[i].gameObject, LookTargetAngle(WeaponTransforms[i], _target.position), 0.2f);
                }
            }
            else {
                // Starting at 100 means an enemy 100 units or more away is never chosen; each
                // closer live enemy lowers the bound, so the nearest one wins.
                float distance = 100;
                // The loop runs backwards so RemoveAt of a dead enemy does not skip the next
                // entry.
                for (int i = _warningEnemy.Count - 1; i >= 0; i--) {
                    if (_warningEnemy[i].hp <= 0) {
                        _warningEnemy.RemoveAt(i);
                    }
                    else if (Vector3.Distance(transform.position, _warningEnemy[i].transform.position) < distance) {
                        distance = Vector3.Distance(transform.position, _warningEnemy[i].transform.position);
                        _target = _warningEnemy[i].transform;
                        _targetEnemy = _warningEnemy[i];
                    }
                }
                if (_target == null) {
                    for (int i = 0; i < WeaponTransforms.Length; i++) {
                        if (wuqisEuler != null) {
                            iTween.RotateUpdate(WeaponTransforms[i].gameObject, wuqisEuler[i], 0.2f);
                        }
                    }
                }
            }
        }
    }

    private void WarningTriggerEnter(Collider2D p_other) {
        if (p_other.name.Contains("Enemy")) {
            // Only colliders whose name contains Enemy count, and the Enemy component is read from
            // the collider's parent.
            _warningEnemy.Add(p_other.transform.parent.GetComponent<Enemy>());
        }
    }

    private void WarningTriggerExit(Collider2D p_other) {
        if (p_other.name.Contains("Enemy")) {
            Enemy e = p_other.transform.parent.GetComponent<Enemy>();
            // Losing the current target clears _target so Update picks the nearest remaining enemy
            // on the next frame.
            if (e == _targetEnemy) {
                _target = null;
            }
            _warningEnemy.Remove(e);
        }
    }

}
