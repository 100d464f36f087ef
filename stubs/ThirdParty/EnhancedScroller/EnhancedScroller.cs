// Stand-in for the EnhancedScroller package's EnhancedScroller: builds one cell view per data item through
// its delegate and keeps them under its container; no scrolling, recycling or layout.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public class EnhancedScroller : MonoBehaviour
    {
        public enum TweenType
        {
            immediate,
            linear,
            easeInQuad,
            easeOutQuad,
            easeInOutQuad,
            easeInSine,
            easeOutSine,
            easeInOutSine
        }

        public IEnhancedScrollerDelegate Delegate { get; set; }
        private readonly List<EnhancedScrollerCellView> _cells = new List<EnhancedScrollerCellView>();

        /// <summary>Destroys the cells made before, then asks the delegate for a cell for every data index.</summary>
        public void ReloadData(float scrollPositionFactor = 0f)
        {
            foreach (EnhancedScrollerCellView old in _cells)
            {
                // Deactivated first so an old cell leaves its toggle group now, even if destruction waits.
                if (old == null) continue;
                old.gameObject.SetActive(false);
                Destroy(old.gameObject);
            }
            _cells.Clear();
            if (Delegate == null) return;
            Transform container = transform.Find("Container");
            if (container == null) container = transform;
            int count = Delegate.GetNumberOfCells(this);
            for (int i = 0; i < count; i++)
            {
                EnhancedScrollerCellView cell = Delegate.GetCellView(this, i, i);
                if (cell == null) continue;
                cell.dataIndex = i;
                cell.cellIndex = i;
                cell.transform.parent = container;
                cell.gameObject.SetActive(true);
                _cells.Add(cell);
            }
        }

        /// <summary>A new cell view cloned from the prefab's GameObject.</summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            GameObject go = Instantiate(cellPrefab.gameObject) as GameObject;
            return go.GetComponent<EnhancedScrollerCellView>();
        }

        /// <summary>Nothing scrolls here, so the jump is done at once.</summary>
        public void JumpToDataIndex(int dataIndex, float scrollerOffset = 0, float cellOffset = 0, bool useSpacing = true,
            TweenType tweenType = TweenType.immediate, float tweenTime = 0f, Action jumpComplete = null)
        {
            if (jumpComplete != null) jumpComplete();
        }
    }
}
