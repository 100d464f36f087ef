using UnityEngine;
using EnhancedUI.EnhancedScroller;

namespace EnhancedScrollerDemos.CellEvents
{
	/// <summary>
	/// This handler is a cell event delegate that receives the events from
	/// subscribing cells
	/// </summary>
	public delegate void CellButtonIntegerClickedDelegate(int value);

	/// <summary>
	/// This handler is a cell event delegate that receives the events from
	/// subscribing cells
	/// </summary>
	public delegate void CellButtonTextClickedDelegate(string value);
}
