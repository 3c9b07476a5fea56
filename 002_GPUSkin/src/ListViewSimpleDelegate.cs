/*
 * Makes the EnhancedScroller on this object show a Lua-fed list of one cell prefab. Lua supplies
 * the cell count, optionally each cell's size (default: the prefab's height, or width for a
 * horizontal scroller), and a callback that fills a cell for a data index. Cells come from the
 * scroller's recycler; each is filled when it is handed out and again on RefreshActiveCellViews.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;

[RequireComponent(typeof(EnhancedScroller))]
public class ListViewSimpleDelegate : MonoBehaviour, IEnhancedScrollerDelegate
{
    public delegate int NumberOfCellsDelegate();
    public delegate float CellSizeDelegate(int dataIndex);
    public delegate void CellRefreshDelegate(ListViewCell cell, int dataIndex);

    public ListViewCell CellPrefab;
    public NumberOfCellsDelegate NumberOfCellsDel;
    public CellSizeDelegate CellSizeDel;
    public CellRefreshDelegate CellRefreshDel;

    private void Awake()
    {
        GetComponent<EnhancedScroller>().Delegate = this;
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return NumberOfCellsDel != null ? NumberOfCellsDel() : 0;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        if (CellSizeDel != null) return CellSizeDel(dataIndex);
        var rect = ((RectTransform)CellPrefab.transform).rect;
        return scroller.ScrollRect != null && !scroller.ScrollRect.vertical ? rect.width : rect.height;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        var cell = (ListViewCell)scroller.GetCellView(CellPrefab);
        cell.refreshCell = RefreshCell;
        RefreshCell(cell, dataIndex);
        return cell;
    }

    public ListViewCell CreateCell()
    {
        var cell = Instantiate(CellPrefab);
        cell.refreshCell = RefreshCell;
        return cell;
    }

    private void RefreshCell(ListViewCell cell, int dataIndex)
    {
        CellRefreshDel?.Invoke(cell, dataIndex);
    }
}
