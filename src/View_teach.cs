/*
 * Tutorial overlay that shows the one page of teachs chosen by SetTeach and pauses the game 0.2
 * seconds after opening. Closing it sets a PlayerPrefs key built from the unlocked level count,
 * chains to View_teach_bt for indices 0 and 4, and optionally opens the revive view.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class View_teach : MonoBehaviour
{
    static View_teach _instance;
    public static View_teach Instance { get { return _instance; } }
    public GameObject TeachButton;
    public GameObject[] teachs;
    private int _index;
    private bool _revive;
    void Awake()
    {
        _instance = this;
        this.gameObject.SetActive(false);
        UGUIEventListener.Get(this.TeachButton).onPointerClick += ClickCallback;
    }
    void OnEnable()
    {
        this.Invoke("timeStop", 0.2f);
    }
    void timeStop()
    {
        Time.timeScale = 0;
    }
    void OnDisable()
    {
        // Disabling before the delayed pause fires cancels it, so the game resumes at scale 1.
        CancelInvoke("timeStop");
        Time.timeScale = 1;
    }
    public void SetTeach(int p_lv,bool p_revive = false)
    {
        this._revive = p_revive;
        this._index = p_lv;
        this.gameObject.SetActive(true);
        for (int i = 0; i < this.teachs.Length; ++i)
        {
            // Only the matching page is active; an index past the end of the array shows none.
            teachs[i].SetActive(i == p_lv);
        }
    }
    void ClickCallback(PointerEventData p_eventData)
    {
        PlayerPrefs.SetInt("teach" + GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT, 0);
        this.gameObject.SetActive(false);

        switch (this._index)
        {
            case 0:
                View_teach_bt.Instance.SetTeach(0);
                break;
            case 4:
                View_teach_bt.Instance.SetTeach(2);
                break;
        }

        // The revive view is opened after this object is disabled, so OnDisable resets timeScale
        // to 1 first and the revive view's OnEnable then pauses the game again.
        if (this._revive)
            UIMananger.Instance.view_revive.SetActive(true);

    }
}
