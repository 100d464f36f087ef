/*
 * Fills a scroller with one 170-unit cell for each of HeXinMgr.hexin_count entries and lets the
 * player pick one. On each enable it registers itself as the scroller's delegate, rebuilds the
 * cells, scrolls to the saved HEXIN_ID and shows that entry's tip. Each cell reports clicks to
 * CellViewSelected, which either equips an entry from HEXIN_POOL and saves, or shows what is still
 * needed to unlock it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;

public class View_main_hexin : MonoBehaviour, IEnhancedScrollerDelegate
{
    public EnhancedScroller scroller;
    public EnhancedScrollerCellView cellViewPrefab;
    public ToggleGroup group;
    public Text tip;
    public Text count_chip;
    public Image objChipIcon;
    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        // The delegate must be set before ReloadData, because reloading asks it for the cell
        // count, sizes and views.
        scroller.Delegate = this;

        // reload the scroller with all the new data.
        scroller.ReloadData();

        JumpIndex();

        tip.text = HeXinMgr.HeXin_tip(GameDataManager.Instance.gameData.HEXIN_ID);
        objChipIcon.gameObject.SetActive(false);
        count_chip.text = string.Empty;
    }

    void JumpIndex()
    {
        // Offsets of 0.5 for both scroller and cell put the saved entry's cell in the middle of
        // the view, reached with an eased tween.
        scroller.JumpToDataIndex(GameDataManager.Instance.gameData.HEXIN_ID, 0.5f, 0.5f, true, EnhancedScroller.TweenType.easeOutSine);
    }

    #region IEnhancedScrollerDelegate
    private void CellViewSelected(int p_dataIndex)
    {
        tip.text = HeXinMgr.HeXin_tip(p_dataIndex);
        AudioManager.Instance.Play("Sound_ui_dianji");

        // Only entries already in HEXIN_POOL are equipped; the choice goes into HEXIN_ID, is
        // applied to the player and saved at once.
        if (GameDataManager.Instance.gameData.HEXIN_POOL.Contains(p_dataIndex))
        {
            GameDataManager.Instance.gameData.HEXIN_ID = p_dataIndex;
            PlayerManager.Instance.RefreshHeXin();

            GameDataManager.Instance.Save();
            objChipIcon.gameObject.SetActive(false);
            count_chip.text = string.Empty;

        }
        else if (p_dataIndex == 6)
        {
            // Data index 6 gets a fixed message and no chip icon.
            objChipIcon.gameObject.SetActive(false);
            count_chip.text = God.Instance.GetString(117);

        }
        else
        {
            objChipIcon.gameObject.SetActive(true);
            objChipIcon.sprite = Resources.Load("Image/" + HeXinMgr.GetChipImage(p_dataIndex), typeof(Sprite)) as Sprite;
            objChipIcon.SetNativeSize();

            // HEXIN_CHIP_COUNT and hexin_unlock_count are both read by data index, giving a bold
            // yellow progress such as (3/10).
            string chipProgress = string.Format("<color=#FFD33A><b>({0}/{1})</b></color>",
                                                   GameDataManager.Instance.gameData.HEXIN_CHIP_COUNT[p_dataIndex],
                                                   HeXinMgr.hexin_unlock_count[p_dataIndex]);
            count_chip.text = string.Format(God.Instance.GetString(116), chipProgress);

            // The icon's x offset grows with the length of format string 116 times the font size:
            // for length 10 at size 30 it is 350 with a Chinese system language, and 10*30/2+75 =
            // 225 otherwise, using integer division before the float conversion.
            float count_chip_x = God.Instance.GetString(116).Length * count_chip.fontSize + 50;
            if (Application.systemLanguage != SystemLanguage.Chinese
                && Application.systemLanguage != SystemLanguage.ChineseSimplified
                && Application.systemLanguage != SystemLanguage.ChineseTraditional)
            {
                count_chip_x = God.Instance.GetString(116).Length * count_chip.fontSize / 2 + 75;
            }

            objChipIcon.rectTransform.anchoredPosition = new Vector2(-count_chip_x, 544f);
        }
    }
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return HeXinMgr.hexin_count;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        return 170f;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        HeXinCellView cellView = scroller.GetCellView(cellViewPrefab) as HeXinCellView;
        cellView.name = "Cell " + dataIndex.ToString();

        // callback for the cell click event
        cellView.SetData(dataIndex, group, CellViewSelected);

        return cellView;
    }
    #endregion
}
