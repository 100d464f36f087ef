// Stand-in for Unity's UnityEngine.UI Graphic, Text and Image: they keep their values (colour, material,
// text, sprite, fill) for the game and the host to read; nothing is drawn.
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        private Color _color = Color.white;

        public virtual Color color { get { return _color; } set { _color = value; } }
        public virtual Material material { get; set; }

        /// <summary>
        /// This object's RectTransform. A UI object always has one, so a plain Transform is turned into a
        /// RectTransform (keeping its values) the first time it is asked for.
        /// </summary>
        public RectTransform rectTransform
        {
            get { return transform as RectTransform ?? gameObject.AddComponent<RectTransform>(); }
        }

        public virtual void SetNativeSize() { }
    }

    public class Text : Graphic
    {
        public virtual string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
    }

    public class Image : Graphic
    {
        private float _fillAmount = 1f;

        public Sprite sprite { get; set; }
        public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp(value, 0f, 1f); } }
    }
}
