/*
 * Cycles four directional launchers in turn (left, up, right, down). Each one sets its animator
 * flag, clears it and then starts its shot controller. Meanwhile, homing shots are pointed at a
 * random enemy inside a trigger area. WuQiActive sets the per-step delay from the strength level
 * and starts or stops UpdateAI. Update picks a target whenever none is held and writes it into the
 * homing component of each controller's first shot object. It clears that target when the enemy
 * dies or is hidden, and the trigger handlers keep the candidate list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Weapon005 : Weapon {

    public GameObject warningRange;
    private Transform _target;
    private Enemy _targetEnemy;

    public Animator animatorLeft;
    public Animator animatorRight;
    public Animator animatorUp;
    public Animator animatorDown;

    public UbhShotCtrl shotCtrl01;
    public UbhShotCtrl shotCtrl02;
    public UbhShotCtrl shotCtrl03;
    public UbhShotCtrl shotCtrl04;
    private List<Enemy> _warningEnemy = new List<Enemy>();

    private float _shotCd = 0.7f;

    private string NAME_ANIMATOR_ACTIVE = "m_created";

    private void Start() {
        // Enemies entering or leaving warningRange are added to or removed from _warningEnemy by
        // the handlers at the end of the class.
        Trigger2DEventListener.Get(warningRange).mTriggerEnter += WarningTriggerEnter;
        Trigger2DEventListener.Get(warningRange).mTriggerExit += WarningTriggerExit;
    }

    private void OnEnable() {
    }

    public override void WuQiActive(bool p_active) {
        // Higher levels shorten _shotCd, which sets how long each launcher's m_created flag stays
        // on: level 32 gives 0.1 seconds, and below 8 gives 2.
        int lv = GameDataManager.Instance.gameData.FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID].PROPERTY_STRENGTH_LV;
        if (lv >= 32) {
            _shotCd = 0.1f;
        }
        else if (lv >= 24) {
            _shotCd = 0.5f;
        }
        else if (lv >= 16) {
            _shotCd = 1.0f;
        }
        else if (lv >= 8) {
            _shotCd = 1.5f;
        }
        else {
            _shotCd = 2f;
        }
        activeState = p_active;
        if (p_active) {
            // Stopping all coroutines first keeps a repeated activation from running two UpdateAI
            // loops at once.
            StopAllCoroutines();
            StartCoroutine(UpdateAI());
        }
        else {
            StopAllCoroutines();
        }
    }

    private IEnumerator UpdateAI() {
        // Each step lasts _shotCd / 2 + 0.6 seconds, so a pass takes 2 * _shotCd + 2.4; below
        // level 8 that is 1.6 per launcher and 6.4 per pass.
        while (activeState) {
            animatorLeft.SetBool(NAME_ANIMATOR_ACTIVE, true);
            yield return new WaitForSeconds(_shotCd / 2f);
            animatorLeft.SetBool(NAME_ANIMATOR_ACTIVE, false);
            yield return new WaitForSeconds(0.6f);
            // Firing follows the 0.6 second pause after the flag is turned off; left uses
            // shotCtrl01, up shotCtrl03, right shotCtrl02 and down shotCtrl04.
            shotCtrl01.StartShotRoutine();

            animatorUp.SetBool(NAME_ANIMATOR_ACTIVE, true);
            yield return new WaitForSeconds(_shotCd / 2f);
            animatorUp.SetBool(NAME_ANIMATOR_ACTIVE, false);
            yield return new WaitForSeconds(0.6f);
            shotCtrl03.StartShotRoutine();

            animatorRight.SetBool(NAME_ANIMATOR_ACTIVE, true);
            yield return new WaitForSeconds(_shotCd / 2f);
            animatorRight.SetBool(NAME_ANIMATOR_ACTIVE, false);
            yield return new WaitForSeconds(0.6f);
            shotCtrl02.StartShotRoutine();

            animatorDown.SetBool(NAME_ANIMATOR_ACTIVE, true);
            yield return new WaitForSeconds(_shotCd / 2f);
            animatorDown.SetBool(NAME_ANIMATOR_ACTIVE, false);
            yield return new WaitForSeconds(0.6f);
            shotCtrl04.StartShotRoutine();
        }
    }

    private void Update() {
        base.Update();
        if (_target == null) {
            if (_warningEnemy.Count > 0) {
                // Random.Range with int bounds excludes the upper one, so r is always a valid
                // index into the list.
                int r = UnityEngine.Random.Range(0, _warningEnemy.Count);
                _target = _warningEnemy[r].transform;
                _targetEnemy = _warningEnemy[r];

                // The same target transform goes into the homing component of all four
                // controllers' first shot.
                shotCtrl01.m_shotList[0].m_shotObj.gameObject.GetComponent<UbhHomingShot>().m_targetTransform = _target;
                shotCtrl02.m_shotList[0].m_shotObj.gameObject.GetComponent<UbhHomingShot>().m_targetTransform = _target;
                shotCtrl03.m_shotList[0].m_shotObj.gameObject.GetComponent<UbhHomingShot>().m_targetTransform = _target;
                shotCtrl04.m_shotList[0].m_shotObj.gameObject.GetComponent<UbhHomingShot>().m_targetTransform = _target;
            }
        }
        else {
            // A dead or inactive target is cleared from all four homing components and from the
            // list, so the next frame picks a different enemy.
            if (_targetEnemy.hp <= 0 || _targetEnemy.gameObject.activeSelf == false) {
                _target = null;
                shotCtrl01.m_shotList[0].m_shotObj.gameObject.GetComponent<UbhHomingShot>().m_targetTransform = null;
                shotCtrl02.m_shotList[0].m_shotObj.gameObject.GetComponent<UbhHomingShot>().m_targetTransform = null;
                shotCtrl03.m_shotList[0].m_shotObj.gameObject.GetComponent<UbhHomingShot>().m_targetTransform = null;
                shotCtrl04.m_shotList[0].m_shotObj.gameObject.GetComponent<UbhHomingShot>().m_targetTransform = null;
                if (_warningEnemy.Contains(_targetEnemy)) {
                    _warningEnemy.Remove(_targetEnemy);
                }
                return;
            }
        }
    }

    private void WarningTriggerEnter(Collider2D p_other) {
        if (p_other.name.Contains("Enemy")) {
            // Only colliders whose name contains Enemy are tracked, using the Enemy component on
            // their parent.
            _warningEnemy.Add(p_other.transform.parent.GetComponent<Enemy>());
        }
    }

    private void WarningTriggerExit(Collider2D p_other) {
        if (p_other.name.Contains("Enemy")) {
            Enemy e = p_other.transform.parent.GetComponent<Enemy>();
            // Leaving the range drops the target so Update can pick another from the enemies that
            // remain.
            if (e == _targetEnemy) {
                _target = null;
            }
            _warningEnemy.Remove(e);
        }
    }

}
