/*
 * Tracks enemies inside a black-hole trigger and damages them once per second. Enabling reads the
 * attack value from the equipped weapon's config and starts the damage loop. Trigger enter and
 * exit add enemies to or remove them from a shared list, setting or clearing their blackHole link
 * to this transform. Disabling clears every remaining link and stops the loop.
 */
using System.Collections;
using System.Collections.Generic;
using BigNumber;
using UnityEngine;
using UnityEngine.UI;


/**
 *黑洞炸弹
 */
public class WuQiBullet006 : MonoBehaviour
{
    /** 攻击力 */
    private BigInteger _atk;
    /** 怪物列表 */
    private List<Enemy> _enemys = new List<Enemy>();
    /** 伤害协程 */
    private Coroutine _updateRoutine;

    /**
     * 开始
     */
    private void OnEnable()
    {
        FuWuQiProperty property = GameDataManager.Instance.gameData.FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID];
        ConfigFuWuQi config = PlayerManager.Instance.GetConfigWuQi(property.PROPERTY_TYPE, property.PROPERTY_ATK_LV);
        // Attack is read once per enable, so a changed attack level only applies the next time the
        // bomb is enabled.
        this._atk = new BigInteger(config.atk);

        this._updateRoutine = this.StartCoroutine(UpdateAI());
    }
    /**
   * 关闭
   */
    private void OnDisable()
    {
        // Enemies still listed would otherwise keep pointing at a disabled bomb.
        for (int i = this._enemys.Count - 1; i >= 0; i--)
        {
            this._enemys[i].blackHole = null;
        }
        this._enemys.Clear();
        if (this._updateRoutine != null)
        {
            this.StopCoroutine(this._updateRoutine);
            this._updateRoutine = null;
        }
    }

    /**
     * 更新武器ai
     **/
    private IEnumerator UpdateAI()
    {
        while(true)
        {
            // The wait comes first, so the first hit lands one second after enabling.
            yield return new WaitForSeconds(1);
            // Walking backwards keeps indices valid when RemoveAt drops dead enemies, which are
            // unlinked rather than hurt.
            for (int i = this._enemys.Count - 1; i >= 0; i--)
            {
                if(this._enemys[i].hp <= 0)
                {
                    this._enemys[i].blackHole = null;
                    this._enemys.RemoveAt(i);
                }
                else
                    this._enemys[i].Hurt(_atk);
            }
        }
    }

    /**
     * 当物体进入触发器时发送此消息2D
     */
    private void OnTriggerEnter2D(Collider2D c)
    {
        if (c.name.Contains("Enemy"))
        {
            // The collider may sit on a child of the enemy, hence the search up the parents.
            Enemy eneScript = c.transform.GetComponentInParent<Enemy>();
            if (eneScript != null)
            {
                eneScript.blackHole = transform;
                // Listed once, however many of its colliders enter.
                if (!this._enemys.Contains(eneScript))
                    this._enemys.Add(eneScript);
            }
        }
    }

    /**
     * 当物体离开2D触发器时发送此消息
     */
    private void OnTriggerExit2D(Collider2D c)
    {
        if (c.name.Contains("Enemy"))
        {
            Enemy eneScript = c.transform.GetComponentInParent<Enemy>();
            if (eneScript != null)
            {
                eneScript.blackHole = null;
                // Remove does nothing if the enemy was never listed.
                this._enemys.Remove(eneScript);
            }
        }
    }
}
