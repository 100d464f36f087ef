/*
 * Sets a weapon image from the weapon type. Sprites come from Resources under "Image/" plus the
 * type's file name and are cached in a static dictionary shared by every icon.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class WuQiIcon : MonoBehaviour
{
    /// <summary>
    /// Keyed by the enum's integer value, so each type is loaded from Resources at most once for
    /// the whole game.
    /// </summary>
    static Dictionary<int, Sprite> _iconCache = new Dictionary<int, Sprite>();

    private Image _icon;

    public void SetIcon(WuQiType p_type)
    {
        // The Image is found lazily on first use, hidden or not (the reward popup sets the icon while
        // the weapon is still hidden); with no child Image the call does nothing.
        if (_icon == null)
            _icon = transform.GetComponentInChildren<Image>(true);
        if(_icon != null)
        {
            // Types without a case in the switch keep the empty file name.
            if (!_iconCache.ContainsKey((int)p_type))
            {
                string file = string.Empty;
                switch (p_type)
                {
                    case WuQiType.WuQI01:
                        file = "f1";
                        break;
                    case WuQiType.WuQI02:
                        file = "f2";
                        break;
                    case WuQiType.WuQI03:
                        file = "f3";
                        break;
                    case WuQiType.WuQI04:
                        file = "f4";
                        break;
                    case WuQiType.WuQI05:
                        file = "f5";
                        break;
                    case WuQiType.WuQI06:
                        file = "f6";
                        break;
                    case WuQiType.WuQI07:
                        file = "f7";
                        break;
                    case WuQiType.WuQI08:
                        file = "f8";
                        break;
                    case WuQiType.WuQI09:
                        file = "f9";
                        break;
                    case WuQiType.WuQI10:
                        file = "f10";
                        break;
                }
                // A missing resource stores null, so later calls for that type reuse it without
                // retrying the load.
                _iconCache.Add((int)p_type, Resources.Load("Image/" + file, typeof(Sprite)) as Sprite);
            }
            _icon.sprite = _iconCache[(int)p_type];
        }
    }

}
