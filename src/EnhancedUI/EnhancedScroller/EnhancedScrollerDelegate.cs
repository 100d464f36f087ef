using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
	/// <summary>
	/// This is the delegate for the scrollers. This is the primary mechanism
	/// for sending information between your data and the scrollers. The interface
	/// requires you to send back the number of cells. It asks you for the size of
	/// particular cells. It also requests that you send it a cell view
	/// for a given index in your data. Read the EnhancedScroller_WhatsInThisPackage.pdf
	/// for a more detailed explanation.
	/// </summary>
	public interface IEnhancedScrollerDelegate
	{
		/// <summary>
		/// Total cell count the scroller works from.
		/// </summary>
		int GetNumberOfCells(EnhancedScroller scroller);
		/// <summary>
		/// Size of the cell at this dataIndex, asked for separately from building its view.
		/// </summary>
		float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
		/// <summary>
		/// Returns the view for one cell. dataIndex and cellIndex are separate parameters, so do
		/// not assume they are equal.
		/// </summary>
		EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
	}


	/// <summary>
	/// This is the delegate function signature for the scrolling event of the scroller.
	/// </summary>
	public delegate void ScrollerScrolledDelegate(EnhancedScroller scroller, Vector2 val, float scrollPosition);


	/// <summary>
	/// This is the delegate function signature for the scrolling changed event of the scroller.
	/// </summary>
	public delegate void ScrollerScrollingChangedDelegate(EnhancedScroller scroller, bool scrolling);


	/// <summary>
	/// This is the delegate function signature for the snapping changed event of the scroller.
	/// </summary>
	public delegate void ScrollerSnappedDelegate(EnhancedScroller scroller, int cellIndex, int dataIndex, EnhancedScrollerCellView cellView);


	/// <summary>
	/// This is the delegate signature for the tweening changed event of the scroller.
	/// </summary>
	public delegate void ScrollerTweeningChangedDelegate(EnhancedScroller scroller, bool tweening);


	/// <summary>
	/// This is the delegate function signature for the visibility changed event of the scroller.
	/// </summary>
	public delegate void CellViewVisibilityChangedDelegate(EnhancedScrollerCellView cellView);


	/// <summary>
	/// This is the delegate function signature for the cell recycle event of the scroller.
	/// </summary>
	public delegate void CellViewWillRecycleDelegate(EnhancedScrollerCellView cellView);
}
