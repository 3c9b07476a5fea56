/*
 * Lua-fed list view. Its data source is given as delegates: the cell count, the cell object for an
 * index, the cell size for an index, and a callback when a cell leaves view for reuse.
 */
using UnityEngine;

namespace Nirvana
{
    public sealed class ListView : MonoBehaviour
    {
        public delegate int CellCountDelegate();
        public delegate GameObject GetCellDelegate(int index);
        public delegate float GetCellSizeDelegate(int index);
        public delegate void RecycleCellDelegate(int index, GameObject cell);
    }
}
