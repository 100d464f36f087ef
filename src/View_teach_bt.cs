/*
 * Runs a tutorial overlay that lifts one button onto the overlay, points a hand marker at it and
 * waits for it to be clicked. SetTeach shows the overlay and reparents the chosen button under
 * btP_teach. Hiding the overlay runs OnDisable, which returns lifted buttons to the parents
 * recorded on the first SetTeach call.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class View_teach_bt : MonoBehaviour
{
    static View_teach_bt _instance;

    public Transform btP_teach;
    public Transform shou;
    public Text text;

    public Transform[] teach_bts;
    Transform[] teach_bts_parent;

    int btIndex;

    public static View_teach_bt Instance { get { return _instance; } }

    void Awake()
    {
        _instance = this;
        gameObject.SetActive(false);

        UGUIEventListener.Get(gameObject).onPointerClick += closeCallback;
    }

    void closeCallback(PointerEventData p_data)
    {
        // Clicks on the overlay itself do nothing while the highlighted button is visible, so only
        // that button advances the tutorial.
        if (teach_bts[btIndex].gameObject.activeSelf)
        {
            return;
        }

        ClickCallback(null);
    }

    void OnEnable()
    {
        
    }

    void OnDisable()
    {
        for(int i = 0; i < teach_bts.Length; i++)
        {
            if(teach_bts[i].parent == btP_teach)
            {
                teach_bts[i].parent = teach_bts_parent[i];
            }
        }
    }

    public void SetTeach(int p_btIndex)
    {
        if (teach_bts_parent == null)
        {
            teach_bts_parent = new Transform[teach_bts.Length];
            for (int i = 0; i < teach_bts.Length; i++)
            {
                UGUIEventListener.Get(teach_bts[i].gameObject).onPointerClick += ClickCallback;
                teach_bts_parent[i] = teach_bts[i].transform.parent;
            }
        }

        btIndex = p_btIndex;
        gameObject.SetActive(true);
        for (int i = 0; i < teach_bts.Length; i++)
        {
            if(i == p_btIndex)
            {
                // Setting parent keeps world position, so the button's localPosition is now
                // relative to btP_teach and the hand sits 150 units above it.
                teach_bts[i].parent = btP_teach;
                shou.transform.localPosition = teach_bts[i].localPosition + new Vector3(0, 150, 0);
            }
        }

        text.text = string.Empty;
        if (p_btIndex == 6)
        {
            text.text = God.Instance.GetString(103);
        }
        
    }

    void ClickCallback(PointerEventData p_eventData)
    {
        gameObject.SetActive(false);
        text.text = string.Empty;

        // Steps 0, 2 and 4 chain to 1, 3 and 5. SetActive(false) above has already restored the
        // previous button, and any other step ends the tutorial.
        switch (btIndex)
        {
            case 0:
                SetTeach(1);
                break;

            case 2:
                SetTeach(3);
                break;

            case 4:
                SetTeach(5);
                break;
        }
    }
}
