// Stand-in for TextMesh Pro's TMPro.TMP_Text and TextMeshPro: the text and its alpha, nothing drawn.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        public string text { get; set; } = "";
        public float alpha { get; set; } = 1f;
    }

    public class TextMeshPro : TMP_Text { }
}
