/*
 * EnhancedScroller data source built from three delegates: the cell count, the size of the cell at
 * a data index, and the cell view for a data index. A missing delegate gives no cells, size 0 and
 * no view.
 */
using EnhancedUI.EnhancedScroller;

public class ListViewDelegate : IEnhancedScrollerDelegate
{
    public delegate int NumberOfCellsDelegate();
    public delegate float CellViewSizeDelegate(int dataIndex);
    public delegate EnhancedScrollerCellView CellViewDelegate(EnhancedScroller scroller, int dataIndex, int cellIndex);

    public NumberOfCellsDelegate numberOfCellsDel;
    public CellViewSizeDelegate cellViewSizeDel;
    public CellViewDelegate cellViewDel;

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return numberOfCellsDel != null ? numberOfCellsDel() : 0;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        return cellViewSizeDel != null ? cellViewSizeDel(dataIndex) : 0f;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        return cellViewDel != null ? cellViewDel(scroller, dataIndex, cellIndex) : null;
    }
}
