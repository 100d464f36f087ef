/*
 * Shows up to two promotion buttons when ironSourceMgr's _videoHuawei flag is set. Start asks
 * LyGames for entries keyed "1" and "2" and hides the button of any entry that comes back null.
 * For each entry found, it starts a download of the icon and wires the click to open the entry.
 * The coroutine replaces the button image with the downloaded texture once the request finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using welvabex;

public class PromoteAppIcons : MonoBehaviour
{

    public Button icon_1;
    public Button icon_2;
    IPromoteAppData iPromoteAppData_1;
    IPromoteAppData iPromoteAppData_2;
    void Start()
    {
        // With the flag false, both buttons keep whatever active state the scene gives them.
        if (!ironSourceMgr.Instance._videoHuawei)
        {
            return;
        }
        iPromoteAppData_1 = LyGames.fetchPromoteAppData("1");
        iPromoteAppData_2 = LyGames.fetchPromoteAppData("2");
        if (iPromoteAppData_1 != null)
        {
            icon_1.gameObject.SetActive(true);

            string iconUrl = iPromoteAppData_1.getIconUrl();
            StartCoroutine(CheckSDKButtonCoroutine(icon_1, iconUrl));

            // 设置点击按钮后的回调这里演示直接调用open方法
            icon_1.onClick.AddListener(() => iPromoteAppData_1.open());
        }
        else
        {
            print("null_1");
            icon_1.gameObject.SetActive(false);
        }
        if (iPromoteAppData_2 != null)
        {
            icon_2.gameObject.SetActive(true);

            string iconUrl = iPromoteAppData_2.getIconUrl();
            StartCoroutine(CheckSDKButtonCoroutine(icon_2, iconUrl));

            // 设置点击按钮后的回调这里演示直接调用open方法
            icon_2.onClick.AddListener(() => iPromoteAppData_2.open());
        }
        else
        {
            print("null_2");
            icon_2.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Waits for the request to finish, builds a sprite covering the whole texture with a centred
    /// pivot, and sizes the image to it. The using declaration disposes the request when the
    /// coroutine ends.
    /// </summary>
    private IEnumerator CheckSDKButtonCoroutine(Button button, string url)
    {
        using WWW targetFile = new WWW(url);
        yield return new WaitUntil(() => targetFile.isDone);
        Texture2D iconTexture = targetFile.texture;
        Sprite iconSprite = Sprite.Create(iconTexture, new Rect(0, 0, iconTexture.width, iconTexture.height), new Vector2(0.5f, 0.5f));
        Image iconImage = button.GetComponent<Image>();
        iconImage.sprite = iconSprite;
        iconImage.SetNativeSize();
        if (!button.gameObject.activeInHierarchy)
        {
            // 如果SDK按钮还没有显示则显示SDK按钮
            button.gameObject.SetActive(true);
            Debug.Log(button.name + " enabled.");
        }
    }
}
