using UnityEngine;
using EnhancedUI.EnhancedScroller;

namespace EnhancedScrollerDemos.SelectionDemo
{
	/// <summary>
	/// This handler is a cell event delegate that receives the events from
	/// subscribing cells
	/// </summary>
	public delegate void SelectedDelegate(EnhancedScrollerCellView cellView);


	/// <summary>
	/// This handler is a cell event delegate that receives the events from
	/// subscribing cells
	/// </summary>
	public delegate void SelectedChangedDelegate(bool val);
}
