/*
 * Path finder over the scene's logic grid. LoadData fills Width x Height cells from a string with one
 * char per cell, '0' + GridCellType, row-major (cell (x, y) is data[x + y * width]). FindWay runs A*
 * over the 8 neighbours (straight step 10, diagonal 14, no cutting past a blocked corner) and keeps the
 * route, start and end included, for GetPathLenth/GetPathPoint (0-based). Obstacle and Border cells
 * always block and so does everything off the map; ClientBlock (set by SetBlock) blocks unless
 * ignoreClientBlock; ObstacleWay (an obstacle that can be jumped over) blocks unless ignoreObstacleWay.
 */
using System.Collections.Generic;
using UnityEngine;

public class GridFindWay
{
    private const char Open = (char)1;
    private const char Closed = (char)2;
    private static readonly int[] DirX = { 0, 1, 1, 1, 0, -1, -1, -1 };
    private static readonly int[] DirY = { 1, 1, 0, -1, -1, -1, 0, 1 };

    private GridCell[] cells;
    private char[] loaded = new char[0];
    private readonly int maxSearch;
    private readonly List<GridPoint> path = new List<GridPoint>();
    private readonly List<int> dirty = new List<int>();
    private bool lastIgnoreClientBlock;
    private bool lastIgnoreObstacleWay;

    public int Width { get; private set; }
    public int Height { get; private set; }

    // Cells for a maxWidth x maxHeight map are allocated up front; maxSearch caps the cells one FindWay
    // expands (0: no cap).
    public GridFindWay(int maxWidth, int maxHeight, int maxSearch)
    {
        cells = new GridCell[Mathf.Max(0, maxWidth * maxHeight)];
        this.maxSearch = maxSearch;
    }

    // Cells past the end of data get defaultType.
    public void LoadData(int width, int height, string data, int defaultType)
    {
        Width = width;
        Height = height;
        int count = width * height;
        if (cells.Length < count) cells = new GridCell[count];
        loaded = new char[count];
        path.Clear();
        dirty.Clear();
        for (int i = 0; i < count; i++)
        {
            loaded[i] = data != null && i < data.Length ? data[i] : (char)('0' + defaultType);
            cells[i] = new GridCell { X = (short)(i % width), Y = (short)(i / width), Block = loaded[i], Parent = -1, Dir = -1 };
        }
    }

    private bool InMap(int x, int y)
    {
        return x >= 0 && y >= 0 && x < Width && y < Height;
    }

    private GridCellType TypeAt(int x, int y)
    {
        return (GridCellType)(cells[x + y * Width].Block - '0');
    }

    private bool Is(int x, int y, GridCellType type)
    {
        return InMap(x, y) && TypeAt(x, y) == type;
    }

    public bool IsBlock(int x, int y, bool ignoreClientBlock = false, bool ignoreObstacleWay = false)
    {
        if (!InMap(x, y)) return true;
        switch (TypeAt(x, y))
        {
            case GridCellType.Obstacle:
            case GridCellType.Border: return true;
            case GridCellType.ClientBlock: return !ignoreClientBlock;
            case GridCellType.ObstacleWay: return !ignoreObstacleWay;
            default: return false;
        }
    }

    public bool IsWaterWay(int x, int y)
    {
        return Is(x, y, GridCellType.Water) || Is(x, y, GridCellType.WaterRipple);
    }

    public bool IsWaterRipple(int x, int y)
    {
        return Is(x, y, GridCellType.WaterRipple);
    }

    public bool IsInSafeArea(int x, int y)
    {
        return Is(x, y, GridCellType.Safe);
    }

    public bool IsHighArea(int x, int y)
    {
        return Is(x, y, GridCellType.HighArea);
    }

    // Marks a cell as a client-side block (or as the given GridCellType); RevertBlock gives it back its loaded type.
    public void SetBlock(int x, int y)
    {
        SetBlock(x, y, (int)GridCellType.ClientBlock);
    }

    public void SetBlock(int x, int y, int type)
    {
        if (InMap(x, y)) cells[x + y * Width].Block = (char)('0' + type);
    }

    public void RevertBlock(int x, int y)
    {
        if (InMap(x, y)) cells[x + y * Width].Block = loaded[x + y * Width];
    }

    private static int Estimate(int x1, int y1, int x2, int y2)
    {
        int dx = Mathf.Abs(x2 - x1);
        int dy = Mathf.Abs(y2 - y1);
        return 10 * (dx + dy) - 6 * Mathf.Min(dx, dy);
    }

    private void Touch(int index, int parent, int g, int h, int dir)
    {
        ref var c = ref cells[index];
        if (c.isDirty == 0) dirty.Add(index);
        c.isDirty = Open;
        c.Parent = parent;
        c.G = (short)Mathf.Min(g, short.MaxValue);
        c.H = (short)Mathf.Min(h, short.MaxValue);
        c.Dir = (short)dir;
    }

    public bool FindWay(int sx, int sy, int ex, int ey, bool ignoreClientBlock = false, bool ignoreObstacleWay = false)
    {
        path.Clear();
        lastIgnoreClientBlock = ignoreClientBlock;
        lastIgnoreObstacleWay = ignoreObstacleWay;
        if (!InMap(sx, sy) || IsBlock(ex, ey, ignoreClientBlock, ignoreObstacleWay)) return false;
        int start = sx + sy * Width;
        int end = ex + ey * Width;
        int expanded = 0;
        bool found = false;
        var open = new PriorityQueue<int, int>();
        Touch(start, -1, 0, Estimate(sx, sy, ex, ey), -1);
        open.Enqueue(start, cells[start].H);
        while (open.TryDequeue(out int cur, out _))
        {
            ref var c = ref cells[cur];
            if (c.isDirty == Closed) continue;
            c.isDirty = Closed;
            if (cur == end)
            {
                found = true;
                break;
            }
            if (maxSearch > 0 && ++expanded > maxSearch) break;
            for (int d = 0; d < 8; d++)
            {
                int nx = c.X + DirX[d];
                int ny = c.Y + DirY[d];
                bool diagonal = DirX[d] != 0 && DirY[d] != 0;
                if (IsBlock(nx, ny, ignoreClientBlock, ignoreObstacleWay)) continue;
                if (diagonal && (IsBlock(nx, c.Y, ignoreClientBlock, ignoreObstacleWay) || IsBlock(c.X, ny, ignoreClientBlock, ignoreObstacleWay))) continue;
                int n = nx + ny * Width;
                int g = c.G + (diagonal ? 14 : 10);
                if (cells[n].isDirty == Closed || (cells[n].isDirty == Open && cells[n].G <= g)) continue;
                Touch(n, cur, g, Estimate(nx, ny, ex, ey), d);
                open.Enqueue(n, g + cells[n].H);
            }
        }
        if (found)
        {
            for (int i = end; i != -1; i = cells[i].Parent) path.Add(new GridPoint(cells[i].X, cells[i].Y));
            path.Reverse();
        }
        foreach (int i in dirty)
        {
            cells[i].isDirty = (char)0;
            cells[i].Parent = -1;
        }
        dirty.Clear();
        return found;
    }

    public int GetPathLenth()
    {
        return path.Count;
    }

    // (-1, -1) for an index off the path.
    public void GetPathPoint(int index, out int x, out int y)
    {
        bool on = index >= 0 && index < path.Count;
        x = on ? path[index].X : -1;
        y = on ? path[index].Y : -1;
    }

    // Thins the found path to its start, turning points and end. With maxLine > 0 a turning point is also
    // dropped when a walkable straight line of at most maxLine cells joins the points on either side of it.
    public void GenerateInflexPoints(int maxLine)
    {
        if (path.Count < 3) return;
        var points = new List<GridPoint> { path[0] };
        for (int i = 1; i < path.Count - 1; i++)
            if (path[i].X - path[i - 1].X != path[i + 1].X - path[i].X || path[i].Y - path[i - 1].Y != path[i + 1].Y - path[i].Y)
                points.Add(path[i]);
        points.Add(path[path.Count - 1]);
        path.Clear();
        path.Add(points[0]);
        for (int i = 1; i < points.Count - 1; i++)
        {
            GridPoint a = path[path.Count - 1];
            GridPoint b = points[i + 1];
            if (maxLine <= 0 || Mathf.Max(Mathf.Abs(b.X - a.X), Mathf.Abs(b.Y - a.Y)) > maxLine
                || !IsWayLine(a.X, a.Y, b.X, b.Y, lastIgnoreClientBlock, lastIgnoreObstacleWay))
                path.Add(points[i]);
        }
        path.Add(points[points.Count - 1]);
    }

    // The cells of the straight line from (x1, y1) to (x2, y2), both ends included (Bresenham).
    private static List<GridPoint> Line(int x1, int y1, int x2, int y2)
    {
        var list = new List<GridPoint>();
        int dx = Mathf.Abs(x2 - x1);
        int dy = -Mathf.Abs(y2 - y1);
        int sx = x1 < x2 ? 1 : -1;
        int sy = y1 < y2 ? 1 : -1;
        int err = dx + dy;
        while (true)
        {
            list.Add(new GridPoint(x1, y1));
            if (x1 == x2 && y1 == y2) return list;
            int e2 = 2 * err;
            if (e2 >= dy)
            {
                err += dy;
                x1 += sx;
            }
            if (e2 <= dx)
            {
                err += dx;
                y1 += sy;
            }
        }
    }

    public bool IsWayLine(int x1, int y1, int x2, int y2, bool ignoreClientBlock = false, bool ignoreObstacleWay = false)
    {
        foreach (var p in Line(x1, y1, x2, y2))
            if (IsBlock(p.X, p.Y, ignoreClientBlock, ignoreObstacleWay)) return false;
        return true;
    }

    // Going from the start towards the end: the last free cell before the first block (the start if it is blocked).
    public void GetLineEndXY(int x1, int y1, int x2, int y2, out int x, out int y, bool ignoreClientBlock = false, bool ignoreObstacleWay = false)
    {
        x = x1;
        y = y1;
        foreach (var p in Line(x1, y1, x2, y2))
        {
            if (IsBlock(p.X, p.Y, ignoreClientBlock, ignoreObstacleWay)) return;
            x = p.X;
            y = p.Y;
        }
    }

    // Going back from the end towards the start: the first free cell, i.e. the free cell on the line nearest
    // the end (the start if there is none).
    public void GetLineEndXY2(int x1, int y1, int x2, int y2, out int x, out int y, bool ignoreClientBlock = false, bool ignoreObstacleWay = false)
    {
        x = x1;
        y = y1;
        var line = Line(x2, y2, x1, y1);
        foreach (var p in line)
        {
            if (IsBlock(p.X, p.Y, ignoreClientBlock, ignoreObstacleWay)) continue;
            x = p.X;
            y = p.Y;
            return;
        }
    }

    // Finds the way from the start to the target and cuts it at the first point within range cells of
    // the target: (x, y) is that point and steps its index on the kept path (0 when already in range,
    // -1 and the start when there is no way).
    public void GetTargetXY(int sx, int sy, int ex, int ey, int range, out int x, out int y, out int steps)
    {
        x = sx;
        y = sy;
        steps = 0;
        if (Mathf.Max(Mathf.Abs(ex - sx), Mathf.Abs(ey - sy)) <= range)
        {
            path.Clear();
            path.Add(new GridPoint(sx, sy));
            return;
        }
        if (!FindWay(sx, sy, ex, ey))
        {
            steps = -1;
            return;
        }
        while (steps < path.Count - 1 && Mathf.Max(Mathf.Abs(ex - path[steps].X), Mathf.Abs(ey - path[steps].Y)) > range) steps++;
        path.RemoveRange(steps + 1, path.Count - steps - 1);
        x = path[steps].X;
        y = path[steps].Y;
    }

    // The free cell nearest (x, y) within radius cells (x, y itself when free; x, y when none is found).
    public void FindNearestValidPoint(int x, int y, int radius, out int nx, out int ny)
    {
        nx = x;
        ny = y;
        for (int r = 0; r <= radius; r++)
        {
            int best = int.MaxValue;
            for (int dy = -r; dy <= r; dy++)
                for (int dx = -r; dx <= r; dx++)
                {
                    if (Mathf.Max(Mathf.Abs(dx), Mathf.Abs(dy)) != r || dx * dx + dy * dy >= best || IsBlock(x + dx, y + dy)) continue;
                    best = dx * dx + dy * dy;
                    nx = x + dx;
                    ny = y + dy;
                }
            if (best != int.MaxValue) return;
        }
    }
}
