// Stand-in for the EnhancedScroller package's EnhancedScrollerCellView: the base of the game's cell views.
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public class EnhancedScrollerCellView : MonoBehaviour
    {
        public int dataIndex;
    }
}
