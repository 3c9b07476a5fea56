/*
 * Cell of a Lua-fed list (an EnhancedScroller cell view). When the scroller asks its visible
 * cells to refresh, the cell hands itself and its data index to the refresh callback it was given.
 */
using EnhancedUI.EnhancedScroller;

public class ListViewCell : EnhancedScrollerCellView
{
    public delegate void RefreshCell(ListViewCell cell, int dataIndex);

    public RefreshCell refreshCell;

    public override void RefreshCellView()
    {
        refreshCell?.Invoke(this, dataIndex);
    }
}
