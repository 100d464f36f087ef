// Stand-in for the EnhancedScroller package's EnhancedScroller: builds one cell view per data item through
// its delegate and keeps them as its children; no scrolling, recycling or layout.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public class EnhancedScroller : MonoBehaviour
    {
        public enum TweenType { immediate, easeOutSine }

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
            int count = Delegate.GetNumberOfCells(this);
            for (int i = 0; i < count; i++)
            {
                EnhancedScrollerCellView cell = Delegate.GetCellView(this, i, i);
                if (cell == null) continue;
                cell.dataIndex = i;
                cell.transform.parent = transform;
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
