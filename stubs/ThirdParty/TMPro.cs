// Stand-in for TextMesh Pro's TMPro.TMP_Text and TextMeshPro: the text and its colour, nothing drawn.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        private Color _color = Color.white;

        public virtual string text { get; set; } = "";
        public Color color { get { return _color; } set { _color = value; } }

        /// <summary>The alpha of color.</summary>
        public float alpha
        {
            get { return _color.a; }
            set { _color = new Color(_color.r, _color.g, _color.b, value); }
        }
    }

    public class TextMeshPro : TMP_Text
    {
    }
}
