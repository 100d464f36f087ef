/*
 * Rating prompt with a close button and a two-step flow. Each showing starts with only the rate
 * button. Pressing it opens an external store URL, marks the game as rated and swaps in the get
 * button. The get button's rewarded video credits 0.99 money and closes the prompt.
 */
using UnityEngine;

public class View_rateUs : MonoBehaviour {

    public GameObject btClose,btGet,btRate;

    void Start () {

        UGUIEventListener.Get(btClose).onPointerClickNoParameter.AddListener(ClickCloseCallback);
        UGUIEventListener.Get(btGet).onPointerClickNoParameter.AddListener(ClickGetCallback);
        UGUIEventListener.Get(btRate).onPointerClickNoParameter.AddListener(ClickRateCallback);

    }

    private void OnEnable()
    {
        btGet.SetActive(false);
        btRate.SetActive(true);
    }

    void ClickCloseCallback()
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        gameObject.SetActive(false);
    }

    void ClickGetCallback()
    {

        AudioManager.Instance.Play("Sound_ui_dianji");
        ironSourceMgr.Instance.ShowRewardVideo(ADScene.rewardVideo_money_rate, ADfinish_GetMoney_Callback);
    }
    private void ADfinish_GetMoney_Callback()
    {

        // The reward is fixed at 0.99, added to the saved total and passed to View_getWuQi for
        // display.
        GameDataManager.Instance.gameData.MONEY_COUNT += 0.99f;
        gameObject.SetActive(false);
        View_getWuQi.Instance.Set_money(0.99f);
    }
    void ClickRateCallback()
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
        btRate.SetActive(false);
        btGet.SetActive(true);
        GameDataManager.Instance.gameData.rated = true;
    }


}
