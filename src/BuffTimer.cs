/*
 * Shows a draining Image fill: Set caches the Image, refills and activates, then Update empties it
 * and hides the object.
 */
using UnityEngine;
using UnityEngine.UI;
public class BuffTimer : MonoBehaviour
{

    private Image _bar;

    public void Set()
    {
        if (_bar == null)
        {
            _bar = transform.GetComponent<Image>();
        }

        _bar.fillAmount = 1f;
        this.gameObject.SetActive(true);
    }


    void Update()
    {
        if (_bar == null)
        {
            return;
        }

        // At 0.1 per second a full bar empties in ten seconds.
        _bar.fillAmount = (_bar.fillAmount - 0.1f * Time.deltaTime);

        if (_bar.fillAmount <= 0)
        {
            this.gameObject.SetActive(false);

            this.transform.parent = this.transform.parent.parent;
        }
    }
}
