/*
 * Lua-fed data source of a page view: the page count, a callback that fills the page object shown
 * at an index, and the shape of the callback run when a page object is recycled.
 */
using UnityEngine;

public class PageViewSimpleDelegate : MonoBehaviour
{
    public delegate int NumberOfCellsDelegate();
    public delegate void CellRefreshDelegate(int index, GameObject cell);
    public delegate void CellRecycleDelegate(int index, GameObject cell);

    public NumberOfCellsDelegate NumberOfCellsDel;
    public CellRefreshDelegate CellRefreshDel;
}
