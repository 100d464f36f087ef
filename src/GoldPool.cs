/*
 * Trigger zone at a gold counter that collects coin bullets. When an object whose name contains
 * "jinbi" enters, it returns the bullet to the pool, plays a sound, pulses the icon and credits
 * gold: in the game view each coin adds the per-coin amount to the level, and in the main view the
 * first coin adds the stored total to the saved gold and zeroes it, so later coins of that burst
 * add nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using BigNumber;

public class GoldPool : MonoBehaviour 
{
    public GoldPoolView type;
    public Transform gold_pos;
    /// <summary>
    /// 收到金币时闪烁效果
    /// </summary>
    public Transform goldIcon;
    private Transform _tempColliderTransform;

    void Start()
    {
        if (gold_pos!=null)
        {
            // Moves the zone onto the assigned anchor, if any, once at start.
            this.transform.position = gold_pos.position;
        }
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        _tempColliderTransform = c.transform;
        string _name = _tempColliderTransform.name;
        if (_name.Contains("jinbi"))
        {
            UbhBullet bullet = _tempColliderTransform.GetComponent<UbhBullet>();
            if (bullet != null)
            {
                AudioManager.Instance.Play("Sound_money", null);
                UbhSingletonMonoBehavior<UbhObjectPool>.instance.ReleaseBullet(bullet, false);
            }
            // Enlarges the icon to 1.5 and tweens it back to 1 over 0.01 seconds, giving a flash.
            goldIcon.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            iTween.ScaleTo(goldIcon.gameObject, Vector3.one, 0.01f);
            if (type == GoldPoolView.GameView)
            {
                LevelManager.Instance.AddGold(GoldAnimation.Instance.gameGoldCount);
            }
            else if (type == GoldPoolView.MainView)
            {
                if (GoldAnimation.Instance.mainGoldCount != 0)
                {
                    // Saved gold is kept as a decimal string, so it is parsed, summed and written
                    // back before saving.
                    GameDataManager.Instance.gameData.GOLD_COUNT = (new BigInteger(GameDataManager.Instance.gameData.GOLD_COUNT) + GoldAnimation.Instance.mainGoldCount).ToString();
                    GameDataManager.Instance.Save();
                    GoldAnimation.Instance.mainGoldCount = 0;
                }
            }
        }
        _tempColliderTransform = null;
    }

}
