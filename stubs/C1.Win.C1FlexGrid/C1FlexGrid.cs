// Stand-in for the grid control library "C1.Win.C1FlexGrid" (outside code, no package is
// served): a small working grid control with the members the screens call. It keeps cell data,
// user data, images, check boxes and styles per cell; draws fixed header rows, an outline tree
// (node levels, indentation, node images, collapse and expand), images and check boxes; selects
// rows and cells with the mouse and keys; sorts the rows or a node's children (with BeforeSort);
// edits a cell in a text box (BeforeEdit, StartEdit, ChangeEdit, AfterEdit); and reads the
// designer's ColumnInfo and StyleInfo strings. Row 0 (the fixed row) shows the column captions:
// grid[0, col] is the column's Caption.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid.Util.BaseControls
{
    /// <summary>The grid's own border.</summary>
    public enum BorderStyleEnum
    {
        None,
        FixedSingle,
        Fixed3D,
        Light3D,
        XpThemes,
        Fixed,
    }
}

namespace C1.Win.C1FlexGrid
{
    /// <summary>The grid control.</summary>
    public class C1FlexGrid : C1FlexGridBase
    {
    }

    /// <summary>The grid control's implementation.</summary>
    public class C1FlexGridBase : ScrollableControl, ISupportInitialize
    {
        private const int CheckSize = 13;

        private readonly Dictionary<Row, Dictionary<Column, Cell>> _cells = new Dictionary<Row, Dictionary<Column, Cell>>();
        private int _row = -1;
        private int _col = -1;
        private int _rowSel = -1;
        private int _colSel = -1;
        private int _mouseRow = -1;
        private int _mouseCol = -1;
        private int _sortCol = -1;
        private SortFlags _sortOrder = SortFlags.None;
        private int _editRow = -1;
        private int _editCol = -1;
        private int _updating;
        private bool _committing;
        private C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum _borderStyle;

        public C1FlexGridBase()
        {
            Styles = new CellStyleCollection();
            Rows = new RowCollection(this);
            Cols = new ColumnCollection(this);
            Tree = new GridTree(this);
            AllowEditing = true;
            AllowSorting = AllowSortingEnum.SingleColumn;
            AllowDragging = AllowDraggingEnum.Columns;
            ShowSort = true;
            SelectionMode = SelectionModeEnum.Default;
            HighLight = HighLightEnum.Always;
            Rows.Count = 1;
            Cols.Count = 10;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            AutoScroll = true;
            BackColor = SystemColors.Window;
        }

        #region Public model

        public RowCollection Rows { get; private set; }

        public ColumnCollection Cols { get; private set; }

        public CellStyleCollection Styles { get; private set; }

        public GridTree Tree { get; private set; }

        public bool AllowEditing { get; set; }

        public AllowSortingEnum AllowSorting { get; set; }

        /// <summary>
        /// AllowDragging is only stored, and nothing in this stub reads it, so columns can't be
        /// dragged to a new place. C1FlexGrid lets the user drag columns when it is set to Columns.
        /// </summary>
        public AllowDraggingEnum AllowDragging { get; set; }

        /// <summary>
        /// AutoResize is only stored here. C1FlexGrid uses it to fit the column widths when data is
        /// loaded.
        /// </summary>
        public bool AutoResize { get; set; }

        public bool ExtendLastCol { get; set; }

        public bool ShowSort { get; set; }

        public SelectionModeEnum SelectionMode { get; set; }

        public FocusRectEnum FocusRect { get; set; }

        public HighLightEnum HighLight { get; set; }

        public EditFlags EditOptions { get; set; }

        public new C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum BorderStyle
        {
            get { return _borderStyle; }
            set
            {
                _borderStyle = value;
                Invalidate();
            }
        }

        /// <summary>The active editor while a cell is edited; null otherwise.</summary>
        public Control Editor { get; private set; }

        /// <summary>The row under the mouse (last mouse position); -1 outside the cells.</summary>
        public int MouseRow
        {
            get { return _mouseRow; }
        }

        /// <summary>The column under the mouse (last mouse position); -1 outside the cells.</summary>
        public int MouseCol
        {
            get { return _mouseCol; }
        }

        /// <summary>The cursor row.</summary>
        public int Row
        {
            get { return _row; }
            set { Select(value, _col < 0 ? FirstScrollableCol() : _col); }
        }

        /// <summary>The cursor column.</summary>
        public int Col
        {
            get { return _col; }
            set { Select(_row, value); }
        }

        /// <summary>The other end of the selection (here the selection is the cursor cell or row).</summary>
        public int RowSel
        {
            get { return _rowSel; }
            // Setting RowSel here moves the cursor row and collapses the selection to one cell. In
            // C1FlexGrid, RowSel is the far end of a range: setting it extends the selection while
            // Row stays where it is.
            set { Select(value, _col); }
        }

        public int ColSel
        {
            get { return _colSel; }
            // Setting ColSel here moves the cursor column. In C1FlexGrid, setting ColSel extends
            // the selection and leaves Col in place.
            set { Select(_row, value); }
        }

        public CellRange Selection
        {
            get { return GetCellRange(_row, _col, _rowSel, _colSel); }
        }

        /// <summary>The data of a cell (row 0, the caption row, holds the columns' captions).</summary>
        public object this[int row, int col]
        {
            get { return GetData(row, col); }
            set { SetData(row, col, value); }
        }

        /// <summary>The data of a cell by the column's name; an unknown name throws.</summary>
        public object this[int row, string colName]
        {
            get { return GetData(row, ColIndex(colName)); }
            set { SetData(row, ColIndex(colName), value); }
        }

        /// <summary>
        /// The columns as the designer writes them: "count,fixed,…,defaultWidth,Columns:0{Width:32;
        /// Name:"INDEX";Caption:"Index";Visible:False;…}\t1{…}\t".
        /// </summary>
        public string ColumnInfo
        {
            get { return BuildColumnInfo(); }
            set { ParseColumnInfo(value); }
        }

        /// <summary>The styles as the designer writes them: "Normal{BackColor:Window;…}\tHeadline{…}\t".</summary>
        public string StyleInfo
        {
            // The getter always gives an empty string in this stub; only the setter does any work.
            // C1FlexGrid returns the grid's styles in this same format.
            get { return string.Empty; }
            set { ParseStyleInfo(value); }
        }

        #endregion

        #region Events

        public event RowColEventHandler BeforeEdit;

        public event RowColEventHandler StartEdit;

        public event EventHandler ChangeEdit;

        public event RowColEventHandler ValidateEdit;

        public event RowColEventHandler AfterEdit;

        public event RowColEventHandler BeforeCollapse;

        public event RowColEventHandler AfterCollapse;

        public event SortColEventHandler BeforeSort;

        public event SortColEventHandler AfterSort;

        public event EventHandler RowColChange;

        /// <summary>After the cursor moved to another cell.</summary>
        public event EventHandler EnterCell;

        /// <summary>When the list of a combo editor opens.</summary>
        public event RowColEventHandler ComboDropDown;

        /// <summary>Whether cells with equal texts are shown merged (kept, not drawn merged).</summary>
        public AllowMergingEnum AllowMerging { get; set; }

        public event EventHandler SelChange;

        #endregion

        #region Cells

        private class Cell
        {
            public object Data;
            public object UserData;
            public Image Image;
            public CheckEnum Check;
            public CellStyle Style;
        }

        private Cell GetCell(int row, int col, bool create)
        {
            Row r = Rows[row];
            Column c = Cols[col];
            Dictionary<Column, Cell> cells;
            if (!_cells.TryGetValue(r, out cells))
            {
                if (!create)
                {
                    return null;
                }
                cells = new Dictionary<Column, Cell>();
                _cells[r] = cells;
            }
            Cell cell;
            if (!cells.TryGetValue(c, out cell) && create)
            {
                cell = new Cell();
                cells[c] = cell;
            }
            return cell;
        }

        private int ColIndex(string colName)
        {
            int i = Cols.IndexOf(colName);
            if (i < 0)
            {
                throw new ArgumentException("Column '" + colName + "' not found.", "colName");
            }
            return i;
        }

        private bool IsCaptionRow(int row)
        {
            return row == 0 && Rows.Fixed > 0;
        }

        public object GetData(int row, int col)
        {
            CheckCell(row, col);
            if (IsCaptionRow(row))
            {
                return Cols[col].Caption;
            }
            Cell cell = GetCell(row, col, false);
            return cell == null ? null : cell.Data;
        }

        public object GetData(int row, string colName)
        {
            return GetData(row, ColIndex(colName));
        }

        public bool SetData(int row, int col, object data)
        {
            CheckCell(row, col);
            if (IsCaptionRow(row))
            {
                Cols[col].Caption = data == null ? null : data.ToString();
            }
            else
            {
                GetCell(row, col, true).Data = data;
            }
            Changed();
            return true;
        }

        public bool SetData(int row, string colName, object data)
        {
            return SetData(row, ColIndex(colName), data);
        }

        /// <summary>The cell's data as shown (the column's Format applied to a formattable value).</summary>
        public string GetDataDisplay(int row, int col)
        {
            object data = GetData(row, col);
            if (data == null)
            {
                return string.Empty;
            }
            string format = Cols[col].Format;
            IFormattable formattable = data as IFormattable;
            if (!string.IsNullOrEmpty(format) && formattable != null)
            {
                return formattable.ToString(format, CultureInfo.CurrentCulture);
            }
            return data.ToString();
        }

        public string GetDataDisplay(int row, string colName)
        {
            return GetDataDisplay(row, ColIndex(colName));
        }

        public object GetUserData(int row, int col)
        {
            CheckCell(row, col);
            Cell cell = GetCell(row, col, false);
            return cell == null ? null : cell.UserData;
        }

        public object GetUserData(int row, string colName)
        {
            return GetUserData(row, ColIndex(colName));
        }

        public void SetUserData(int row, int col, object data)
        {
            CheckCell(row, col);
            GetCell(row, col, true).UserData = data;
        }

        public void SetUserData(int row, string colName, object data)
        {
            SetUserData(row, ColIndex(colName), data);
        }

        public Image GetCellImage(int row, int col)
        {
            CheckCell(row, col);
            Cell cell = GetCell(row, col, false);
            return cell == null ? null : cell.Image;
        }

        public void SetCellImage(int row, int col, Image image)
        {
            CheckCell(row, col);
            GetCell(row, col, true).Image = image;
            Changed();
        }

        public CheckEnum GetCellCheck(int row, int col)
        {
            CheckCell(row, col);
            Cell cell = GetCell(row, col, false);
            return cell == null ? CheckEnum.None : cell.Check;
        }

        public void SetCellCheck(int row, int col, CheckEnum check)
        {
            CheckCell(row, col);
            GetCell(row, col, true).Check = check;
            Changed();
        }

        public CellStyle GetCellStyle(int row, int col)
        {
            CheckCell(row, col);
            Cell cell = GetCell(row, col, false);
            return cell == null ? null : cell.Style;
        }

        public void SetCellStyle(int row, int col, CellStyle style)
        {
            CheckCell(row, col);
            GetCell(row, col, true).Style = style;
            Changed();
        }

        /// <summary>Gives the cell the grid style of the name (an unknown name clears the cell's style).</summary>
        public void SetCellStyle(int row, int col, string styleName)
        {
            SetCellStyle(row, col, Styles[styleName]);
        }

        public CellRange GetCellRange(int row, int col)
        {
            return new CellRange(this, row, col, row, col);
        }

        public CellRange GetCellRange(int r1, int c1, int r2, int c2)
        {
            CheckCell(Math.Max(r1, r2), Math.Max(c1, c2));
            return new CellRange(this, r1, c1, r2, c2);
        }

        private void CheckCell(int row, int col)
        {
            if (row < 0 || row >= Rows.Count)
            {
                throw new IndexOutOfRangeException("Invalid row index: " + row);
            }
            if (col < 0 || col >= Cols.Count)
            {
                throw new IndexOutOfRangeException("Invalid column index: " + col);
            }
        }

        #endregion

        #region Model notifications

        internal void Changed()
        {
            if (_updating == 0)
            {
                UpdateScrollSize();
                Invalidate();
            }
        }

        internal void RowInserted(int index)
        {
            if (_row >= index && _row >= 0)
            {
                _row++;
                _rowSel = _row;
            }
        }

        internal void RowRemoved(int index)
        {
            Row r = Rows[index];
            _cells.Remove(r);
            if (_editRow == index)
            {
                CancelEditing();
            }
            if (_row == index)
            {
                _row = Math.Min(index, Rows.Count - 2);
                _rowSel = _row;
            }
            else if (_row > index)
            {
                _row--;
                _rowSel = _row;
            }
        }

        internal void ColInserted(int index)
        {
        }

        internal void ColRemoved(int index)
        {
            Column c = Cols[index];
            foreach (Dictionary<Column, Cell> cells in _cells.Values)
            {
                cells.Remove(c);
            }
        }

        public new void SuspendLayout()
        {
            _updating++;
            base.SuspendLayout();
        }

        public new void ResumeLayout()
        {
            ResumeLayout(true);
        }

        public new void ResumeLayout(bool performLayout)
        {
            if (_updating > 0)
            {
                _updating--;
            }
            base.ResumeLayout(performLayout);
            Changed();
        }

        public void BeginInit()
        {
            _updating++;
        }

        public void EndInit()
        {
            if (_updating > 0)
            {
                _updating--;
            }
            Changed();
        }

        #endregion

        #region Tree

        /// <summary>The level of a row in the outline: a node's level, else one below the node above it.</summary>
        private int LevelOf(int row)
        {
            Row r = Rows[row];
            if (r.Node != null)
            {
                return r.Node.Level;
            }
            for (int i = row - 1; i >= Rows.Fixed; i--)
            {
                if (Rows[i].Node != null)
                {
                    return Rows[i].Node.Level + 1;
                }
            }
            return 0;
        }

        /// <summary>The rows below a node that belong to it (down to the next node of its level or lower).</summary>
        private int SubtreeEnd(int row)
        {
            int level = Rows[row].Node != null ? Rows[row].Node.Level : LevelOf(row);
            int end = row + 1;
            while (end < Rows.Count && !(Rows[end].Node != null && Rows[end].Node.Level <= level))
            {
                end++;
            }
            return end;
        }

        private bool HasChildren(int row)
        {
            return SubtreeEnd(row) > row + 1;
        }

        internal void SetChildrenVisible(int row, bool visible)
        {
            int end = SubtreeEnd(row);
            _updating++;
            try
            {
                int i = row + 1;
                while (i < end)
                {
                    Rows[i].Visible = visible;
                    Node child = Rows[i].Node;
                    if (visible && child != null && !child.Expanded)
                    {
                        // A collapsed child keeps its own subtree hidden.
                        i = SubtreeEnd(i);
                        continue;
                    }
                    i++;
                }
            }
            finally
            {
                _updating--;
            }
            Changed();
        }

        internal void OnNodeToggled(int row)
        {
        }

        internal void SortChildren(int row, SortFlags order, int col1, int col2)
        {
            int start = row + 1;
            int end = SubtreeEnd(row);
            SortRange(start, end, order, col1, col2, true);
        }

        #endregion

        #region Sorting

        /// <summary>Sorts the scrollable rows by the column.</summary>
        public void Sort(SortFlags order, int col)
        {
            Sort(order, col, col);
        }

        /// <summary>Sorts the scrollable rows by the columns col1 to col2 (in that order of precedence).</summary>
        public void Sort(SortFlags order, int col1, int col2)
        {
            SortRange(Rows.Fixed, Rows.Count, order, col1, col2, false);
        }

        /// <summary>Shows the sort glyph of the order in the column's header.</summary>
        public void ShowSortAt(SortFlags order, int col)
        {
            _sortOrder = order;
            _sortCol = col;
            Invalidate();
        }

        /// <summary>
        /// Sorts the rows start..end-1. By groups: each node among them sorts with the rows that
        /// belong to it, so a tree keeps its shape; rows of equal keys keep their order.
        /// </summary>
        private void SortRange(int start, int end, SortFlags order, int col1, int col2, bool byGroups)
        {
            if (end - start < 2 || (order & (SortFlags.Ascending | SortFlags.Descending)) == 0)
            {
                return;
            }
            List<Row> all = Rows.Snapshot();
            List<List<Row>> groups = new List<List<Row>>();
            int groupLevel = int.MaxValue;
            for (int i = start; i < end; i++)
            {
                Row r = all[i];
                bool newGroup = !byGroups || groups.Count == 0;
                if (byGroups && r.Node != null)
                {
                    if (groups.Count == 0 || r.Node.Level <= groupLevel)
                    {
                        groupLevel = Math.Min(groupLevel, r.Node.Level);
                        newGroup = true;
                    }
                }
                if (newGroup)
                {
                    groups.Add(new List<Row>());
                }
                groups[groups.Count - 1].Add(r);
            }
            bool descending = (order & SortFlags.Descending) != 0;
            List<KeyValuePair<int, List<Row>>> indexed = new List<KeyValuePair<int, List<Row>>>();
            for (int i = 0; i < groups.Count; i++)
            {
                indexed.Add(new KeyValuePair<int, List<Row>>(i, groups[i]));
            }
            indexed.Sort((a, b) =>
            {
                int cmp = 0;
                for (int c = Math.Min(col1, col2); c <= Math.Max(col1, col2) && cmp == 0; c++)
                {
                    cmp = CompareValues(CellData(a.Value[0], c), CellData(b.Value[0], c));
                }
                if (descending)
                {
                    cmp = -cmp;
                }
                return cmp != 0 ? cmp : a.Key.CompareTo(b.Key);
            });
            List<Row> sorted = new List<Row>();
            foreach (KeyValuePair<int, List<Row>> g in indexed)
            {
                sorted.AddRange(g.Value);
            }
            Rows.Move(sorted, start);
            Changed();
        }

        private object CellData(Row r, int col)
        {
            Dictionary<Column, Cell> cells;
            Cell cell;
            if (_cells.TryGetValue(r, out cells) && cells.TryGetValue(Cols[col], out cell))
            {
                return cell.Data;
            }
            return null;
        }

        private static int CompareValues(object a, object b)
        {
            if (a == null || b == null)
            {
                return (a == null ? 0 : 1) - (b == null ? 0 : 1);
            }
            double da, db;
            if (double.TryParse(Convert.ToString(a, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out da)
                && double.TryParse(Convert.ToString(b, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out db))
            {
                return da.CompareTo(db);
            }
            return string.Compare(a.ToString(), b.ToString(), StringComparison.OrdinalIgnoreCase);
        }

        #endregion

        #region Designer strings

        private void ParseColumnInfo(string info)
        {
            if (string.IsNullOrEmpty(info))
            {
                return;
            }
            int columnsAt = info.IndexOf("Columns:", StringComparison.Ordinal);
            string head = columnsAt < 0 ? info : info.Substring(0, columnsAt);
            string[] numbers = head.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            int count;
            if (numbers.Length > 0 && int.TryParse(numbers[0], out count))
            {
                Cols.Count = count;
            }
            int fixedCols;
            if (numbers.Length > 1 && int.TryParse(numbers[1], out fixedCols))
            {
                Cols.Fixed = fixedCols;
            }
            int defaultWidth;
            if (numbers.Length > 5 && int.TryParse(numbers[5], out defaultWidth))
            {
                Cols.DefaultSize = defaultWidth;
            }
            if (columnsAt < 0)
            {
                return;
            }
            string body = info.Substring(columnsAt + "Columns:".Length);
            foreach (string entry in body.Split('\t'))
            {
                int open = entry.IndexOf('{');
                int close = entry.LastIndexOf('}');
                int index;
                if (open <= 0 || close < open || !int.TryParse(entry.Substring(0, open).Trim(), out index) || index >= Cols.Count)
                {
                    continue;
                }
                Column col = Cols[index];
                foreach (KeyValuePair<string, string> kv in SplitPairs(entry.Substring(open + 1, close - open - 1)))
                {
                    string v = kv.Value;
                    bool flag = string.Equals(v, "True", StringComparison.OrdinalIgnoreCase);
                    switch (kv.Key)
                    {
                        case "Width":
                            int w;
                            if (int.TryParse(v, out w))
                            {
                                col.Width = w;
                            }
                            break;
                        case "Name":
                            col.Name = v;
                            break;
                        case "Caption":
                            col.Caption = v;
                            break;
                        case "Visible":
                            col.Visible = flag;
                            break;
                        case "AllowEditing":
                            col.AllowEditing = flag;
                            break;
                        case "AllowSorting":
                            col.AllowSorting = flag;
                            break;
                        case "AllowDragging":
                            col.AllowDragging = flag;
                            break;
                        case "AllowResizing":
                            col.AllowResizing = flag;
                            break;
                        case "TextAlign":
                            TextAlignEnum ta;
                            if (Enum.TryParse(v, out ta))
                            {
                                col.TextAlign = ta;
                            }
                            break;
                        case "TextAlignFixed":
                            TextAlignEnum taf;
                            if (Enum.TryParse(v, out taf))
                            {
                                col.TextAlignFixed = taf;
                            }
                            break;
                        case "ImageAlign":
                            ImageAlignEnum ia;
                            if (Enum.TryParse(v, out ia))
                            {
                                col.ImageAlign = ia;
                            }
                            break;
                        case "ImageAlignFixed":
                            ImageAlignEnum iaf;
                            if (Enum.TryParse(v, out iaf))
                            {
                                col.ImageAlignFixed = iaf;
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>Splits "Key:Value;Key:"quoted;value";" into pairs.</summary>
        private static IEnumerable<KeyValuePair<string, string>> SplitPairs(string text)
        {
            int i = 0;
            while (i < text.Length)
            {
                int colon = text.IndexOf(':', i);
                if (colon < 0)
                {
                    yield break;
                }
                string key = text.Substring(i, colon - i).Trim();
                int j = colon + 1;
                string value;
                if (j < text.Length && text[j] == '"')
                {
                    int endQuote = text.IndexOf('"', j + 1);
                    if (endQuote < 0)
                    {
                        endQuote = text.Length;
                    }
                    value = text.Substring(j + 1, endQuote - j - 1);
                    j = text.IndexOf(';', Math.Min(endQuote, text.Length));
                    j = j < 0 ? text.Length : j + 1;
                }
                else
                {
                    int semi = text.IndexOf(';', j);
                    if (semi < 0)
                    {
                        semi = text.Length;
                    }
                    value = text.Substring(j, semi - j).Trim();
                    j = semi + 1;
                }
                yield return new KeyValuePair<string, string>(key, value);
                i = j;
            }
        }

        private string BuildColumnInfo()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Only each column's width, name, caption and visibility are written here, with zeros
            // for three of the header numbers. A round trip through ColumnInfo therefore loses
            // alignment, editing and sorting settings, which C1FlexGrid writes as well.
            sb.Append(Cols.Count).Append(',').Append(Cols.Fixed).Append(",0,0,0,").Append(Cols.DefaultSize).Append(",Columns:");
            for (int i = 0; i < Cols.Count; i++)
            {
                Column c = Cols[i];
                sb.Append(i).Append("{Width:").Append(c.Width).Append(";Name:\"").Append(c.Name).Append("\";Caption:\"").Append(c.Caption).Append("\";Visible:").Append(c.Visible).Append(";}\t");
            }
            return sb.ToString();
        }

        private void ParseStyleInfo(string info)
        {
            if (string.IsNullOrEmpty(info))
            {
                return;
            }
            foreach (string entry in info.Split('\t'))
            {
                int open = entry.IndexOf('{');
                int close = entry.LastIndexOf('}');
                if (open <= 0 || close < open)
                {
                    continue;
                }
                CellStyle style = Styles.Add(entry.Substring(0, open).Trim());
                style.Parse(entry.Substring(open + 1, close - open - 1));
            }
            if (Styles.Normal.FontValue != null)
            {
                Font = Styles.Normal.FontValue;
            }
        }

        #endregion

        #region Layout and hit test

        private int FirstScrollableCol()
        {
            for (int c = Cols.Fixed; c < Cols.Count; c++)
            {
                if (Cols[c].Visible)
                {
                    return c;
                }
            }
            return -1;
        }

        /// <summary>The x position (unscrolled) and width of every column; width 0 when hidden.</summary>
        private void ColumnBounds(out int[] left, out int[] width)
        {
            left = new int[Cols.Count];
            width = new int[Cols.Count];
            int x = 0;
            int last = -1;
            for (int c = 0; c < Cols.Count; c++)
            {
                left[c] = x;
                width[c] = Cols[c].Visible ? Math.Max(0, Cols[c].WidthDisplay) : 0;
                x += width[c];
                if (width[c] > 0)
                {
                    last = c;
                }
            }
            if (ExtendLastCol && last >= 0 && x < ClientSize.Width)
            {
                width[last] += ClientSize.Width - x;
            }
        }

        private int FixedHeight()
        {
            int h = 0;
            for (int r = 0; r < Rows.Fixed && r < Rows.Count; r++)
            {
                h += Rows[r].Visible ? Rows[r].HeightDisplay : 0;
            }
            return h;
        }

        private void UpdateScrollSize()
        {
            int w = 0;
            for (int c = 0; c < Cols.Count; c++)
            {
                w += Cols[c].Visible ? Math.Max(0, Cols[c].WidthDisplay) : 0;
            }
            int h = 0;
            for (int r = 0; r < Rows.Count; r++)
            {
                h += Rows[r].Visible ? Rows[r].HeightDisplay : 0;
            }
            Size size = new Size(w, h);
            if (AutoScrollMinSize != size)
            {
                AutoScrollMinSize = size;
            }
        }

        /// <summary>The cell rectangle in client coordinates (empty for a hidden row or column).</summary>
        public Rectangle GetCellRect(int row, int col)
        {
            int[] left, width;
            ColumnBounds(out left, out width);
            int y = RowTop(row);
            if (y == int.MinValue || width[col] == 0)
            {
                return Rectangle.Empty;
            }
            return new Rectangle(left[col] + AutoScrollPosition.X, y, width[col], Rows[row].HeightDisplay);
        }

        /// <summary>The top of the row in client coordinates; int.MinValue when it is hidden.</summary>
        private int RowTop(int row)
        {
            if (!Rows[row].Visible)
            {
                return int.MinValue;
            }
            if (row < Rows.Fixed)
            {
                int y = 0;
                for (int r = 0; r < row; r++)
                {
                    y += Rows[r].Visible ? Rows[r].HeightDisplay : 0;
                }
                return y;
            }
            int top = FixedHeight() + AutoScrollPosition.Y;
            for (int r = Rows.Fixed; r < row; r++)
            {
                top += Rows[r].Visible ? Rows[r].HeightDisplay : 0;
            }
            return top;
        }

        public HitTestInfo HitTest(Point p)
        {
            return HitTest(p.X, p.Y);
        }

        public HitTestInfo HitTest(int x, int y)
        {
            int row = -1;
            int fixedHeight = FixedHeight();
            int top = 0;
            for (int r = 0; r < Rows.Count; r++)
            {
                if (r == Rows.Fixed)
                {
                    top = fixedHeight + AutoScrollPosition.Y;
                    if (y < fixedHeight)
                    {
                        break;
                    }
                }
                if (!Rows[r].Visible)
                {
                    continue;
                }
                int h = Rows[r].HeightDisplay;
                if (y >= top && y < top + h)
                {
                    row = r;
                    break;
                }
                top += h;
            }
            int col = -1;
            int[] left, width;
            ColumnBounds(out left, out width);
            for (int c = 0; c < Cols.Count; c++)
            {
                int l = left[c] + AutoScrollPosition.X;
                if (width[c] > 0 && x >= l && x < l + width[c])
                {
                    col = c;
                    break;
                }
            }
            // Only header, cell, outline and check box hits are told apart here. C1FlexGrid also
            // reports hits on column borders so the user can resize columns. This stub has no
            // resizing by mouse, so a column's AllowResizing is parsed but never used.
            HitTestTypeEnum type = HitTestTypeEnum.None;
            if (row >= 0 && col >= 0)
            {
                type = row < Rows.Fixed ? HitTestTypeEnum.ColumnHeader : HitTestTypeEnum.Cell;
                if (type == HitTestTypeEnum.Cell && col == Tree.Column && Rows[row].Node != null)
                {
                    int nodeLeft = left[col] + AutoScrollPosition.X + LevelOf(row) * Tree.Indent;
                    if (x >= nodeLeft && x < nodeLeft + Tree.Indent)
                    {
                        type = HitTestTypeEnum.OutlineTree;
                    }
                }
                else if (type == HitTestTypeEnum.Cell && GetCellCheck(row, col) != CheckEnum.None)
                {
                    type = HitTestTypeEnum.Checkbox;
                }
            }
            else
            {
                row = row >= 0 && col >= 0 ? row : (col < 0 ? -1 : row);
            }
            return new HitTestInfo(type, row, col, new Point(x, y));
        }

        #endregion

        #region Selection

        /// <summary>Moves the cursor to the cell (and scrolls it into view).</summary>
        public void Select(int row, int col)
        {
            Select(row, col, true);
        }

        public void Select(int row, int col, bool show)
        {
            bool changed = row != _row || col != _col;
            _row = row;
            _col = col;
            _rowSel = row;
            _colSel = col;
            if (changed)
            {
                Invalidate();
                OnRowColChange(EventArgs.Empty);
                OnSelChange(EventArgs.Empty);
                if (EnterCell != null)
                {
                    EnterCell(this, EventArgs.Empty);
                }
            }
            if (show && row >= Rows.Fixed && row < Rows.Count)
            {
                ShowCell(row, Math.Max(0, col));
            }
        }

        public void ShowCell(int row, int col)
        {
            if (row < Rows.Fixed || row >= Rows.Count || !Rows[row].Visible)
            {
                return;
            }
            int top = RowTop(row);
            int h = Rows[row].HeightDisplay;
            int fixedHeight = FixedHeight();
            if (top < fixedHeight)
            {
                // ShowCell only scrolls up or down in this stub. C1FlexGrid also scrolls sideways
                // to bring the column into view.
                AutoScrollPosition = new Point(-AutoScrollPosition.X, -AutoScrollPosition.Y - (fixedHeight - top));
            }
            else if (top + h > ClientSize.Height)
            {
                AutoScrollPosition = new Point(-AutoScrollPosition.X, -AutoScrollPosition.Y + (top + h - ClientSize.Height));
            }
        }

        protected virtual void OnRowColChange(EventArgs e)
        {
            if (RowColChange != null)
            {
                RowColChange(this, e);
            }
        }

        protected virtual void OnSelChange(EventArgs e)
        {
            if (SelChange != null)
            {
                SelChange(this, e);
            }
        }

        #endregion

        #region Mouse and keys

        private void TrackMouse(int x, int y)
        {
            HitTestInfo hit = HitTest(x, y);
            _mouseRow = hit.Row;
            _mouseCol = hit.Column;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            TrackMouse(e.X, e.Y);
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (Editor != null)
            {
                FinishEditing();
            }
            TrackMouse(e.X, e.Y);
            if (CanFocus)
            {
                Focus();
            }
            HitTestInfo hit = HitTest(e.X, e.Y);
            if (e.Button == MouseButtons.Left && hit.Row >= 0 && hit.Column >= 0)
            {
                if (hit.Type == HitTestTypeEnum.ColumnHeader)
                {
                    HeaderClicked(hit.Column);
                }
                else if (hit.Type == HitTestTypeEnum.OutlineTree && HasChildren(hit.Row))
                {
                    ToggleNode(hit.Row);
                }
                else
                {
                    Select(hit.Row, hit.Column, false);
                    if (hit.Type == HitTestTypeEnum.Checkbox && AllowEditing && Cols[hit.Column].AllowEditing && Rows[hit.Row].AllowEditing)
                    {
                        ToggleCheck(hit.Row, hit.Column);
                    }
                }
            }
            base.OnMouseDown(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (_mouseRow >= Rows.Fixed && _mouseCol >= 0)
            {
                StartEditing(_mouseRow, _mouseCol);
            }
        }

        private void HeaderClicked(int col)
        {
            if (AllowSorting == AllowSortingEnum.None || !Cols[col].AllowSorting)
            {
                return;
            }
            SortFlags order = _sortCol == col && _sortOrder == SortFlags.Ascending ? SortFlags.Descending : SortFlags.Ascending;
            SortColEventArgs args = new SortColEventArgs(col, order);
            if (BeforeSort != null)
            {
                BeforeSort(this, args);
            }
            if (args.Cancel)
            {
                return;
            }
            if (!args.Handled)
            {
                Sort(args.Order, col);
            }
            ShowSortAt(args.Order, col);
            if (AfterSort != null)
            {
                AfterSort(this, args);
            }
        }

        private void ToggleNode(int row)
        {
            Node node = Rows[row].Node;
            RowColEventArgs args = new RowColEventArgs(row, Tree.Column);
            if (BeforeCollapse != null)
            {
                BeforeCollapse(this, args);
            }
            if (args.Cancel)
            {
                return;
            }
            node.Expanded = !node.Expanded;
            if (AfterCollapse != null)
            {
                AfterCollapse(this, new RowColEventArgs(row, Tree.Column));
            }
        }

        private void ToggleCheck(int row, int col)
        {
            RowColEventArgs before = new RowColEventArgs(row, col);
            if (BeforeEdit != null)
            {
                BeforeEdit(this, before);
            }
            if (before.Cancel)
            {
                return;
            }
            SetCellCheck(row, col, GetCellCheck(row, col) == CheckEnum.Checked ? CheckEnum.Unchecked : CheckEnum.Checked);
            if (AfterEdit != null)
            {
                AfterEdit(this, new RowColEventArgs(row, col));
            }
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || Editor != null)
            {
                return;
            }
            int row = _row;
            int col = _col;
            switch (e.KeyCode)
            {
                case Keys.Up:
                    row = NextVisibleRow(_row, -1);
                    break;
                case Keys.Down:
                    row = NextVisibleRow(_row, 1);
                    break;
                case Keys.Left:
                    col = NextVisibleCol(_col, -1);
                    break;
                case Keys.Right:
                    col = NextVisibleCol(_col, 1);
                    break;
                case Keys.F2:
                case Keys.Enter:
                    StartEditing();
                    return;
                // Keys other than the arrows, F2 and Enter do nothing here. In C1FlexGrid, PageUp,
                // PageDown, Home and End move the cursor, and typing a character starts editing
                // the cell.
                default:
                    return;
            }
            if (row >= Rows.Fixed && col >= 0)
            {
                Select(row, col);
            }
        }

        private int NextVisibleRow(int from, int step)
        {
            for (int r = from + step; r >= Rows.Fixed && r < Rows.Count; r += step)
            {
                if (Rows[r].Visible)
                {
                    return r;
                }
            }
            return from;
        }

        private int NextVisibleCol(int from, int step)
        {
            for (int c = from + step; c >= 0 && c < Cols.Count; c += step)
            {
                if (Cols[c].Visible)
                {
                    return c;
                }
            }
            return from;
        }

        #endregion

        #region Editing

        /// <summary>Edits the cursor cell.</summary>
        public bool StartEditing()
        {
            return StartEditing(_row, _col);
        }

        /// <summary>
        /// Edits the cell in a text box (or the column's Editor): BeforeEdit (may cancel), then
        /// StartEdit; ChangeEdit at each change; Enter or leaving commits (ValidateEdit, the value,
        /// AfterEdit), Escape cancels. False when the cell may not be edited.
        /// </summary>
        public bool StartEditing(int row, int col)
        {
            if (row < Rows.Fixed || row >= Rows.Count || col < 0 || col >= Cols.Count)
            {
                return false;
            }
            if (!AllowEditing || !Cols[col].AllowEditing || !Rows[row].AllowEditing)
            {
                return false;
            }
            if (Editor != null)
            {
                FinishEditing();
            }
            Select(row, col);
            RowColEventArgs before = new RowColEventArgs(row, col);
            if (BeforeEdit != null)
            {
                BeforeEdit(this, before);
            }
            if (before.Cancel)
            {
                return false;
            }
            Control editor = Rows[row].Editor ?? Cols[col].Editor ?? ComboEditor(row, col) ?? new TextBox { BorderStyle = System.Windows.Forms.BorderStyle.None };
            _editRow = row;
            _editCol = col;
            Editor = editor;
            editor.Text = GetDataDisplay(row, col);
            editor.Bounds = GetCellRect(row, col);
            editor.TextChanged += EditorTextChanged;
            editor.KeyDown += EditorKeyDown;
            editor.Leave += EditorLeave;
            if (!Controls.Contains(editor))
            {
                Controls.Add(editor);
            }
            editor.Visible = true;
            editor.Focus();
            if (StartEdit != null)
            {
                StartEdit(this, new RowColEventArgs(row, col));
            }
            return true;
        }

        /// <summary>A combo box with the column's ComboList choices; null when it has none.</summary>
        private Control ComboEditor(int row, int col)
        {
            string list = Cols[col].ComboList;
            // A ComboList of "..." gives a plain text box here. C1FlexGrid instead shows an
            // ellipsis button in the cell and raises CellButtonClick.
            if (string.IsNullOrEmpty(list) || list == "...")
            {
                return null;
            }
            bool free = list.StartsWith("|");
            ComboBox combo = new ComboBox { DropDownStyle = free ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList };
            foreach (string item in (free ? list.Substring(1) : list).Split('|'))
            {
                combo.Items.Add(item);
            }
            combo.DropDown += delegate
            {
                if (ComboDropDown != null)
                {
                    ComboDropDown(this, new RowColEventArgs(row, col));
                }
            };
            string text = GetDataDisplay(row, col);
            if (!free && !combo.Items.Contains(text))
            {
                combo.DropDownStyle = ComboBoxStyle.DropDown;
            }
            return combo;
        }

        /// <summary>Sets the widths of the columns c1..c2 to their widest text plus extra pixels.</summary>
        public void AutoSizeCols(int c1, int c2, int extra)
        {
            for (int c = Math.Max(0, c1); c <= c2 && c < Cols.Count; c++)
            {
                int width = 0;
                for (int r = 0; r < Rows.Count; r++)
                {
                    string text = r < Rows.Fixed && r == 0 && Cols[c].Caption != null ? Cols[c].Caption : GetDataDisplay(r, c);
                    width = Math.Max(width, TextRenderer.MeasureText(text ?? string.Empty, Font).Width);
                }
                Cols[c].Width = width + extra;
            }
            Invalidate();
        }

        /// <summary>Commits the edit in progress; false when there was none or it was not valid.</summary>
        public bool FinishEditing()
        {
            return FinishEditing(false);
        }

        public bool FinishEditing(bool cancel)
        {
            Control editor = Editor;
            if (editor == null || _committing)
            {
                return false;
            }
            _committing = true;
            try
            {
                int row = _editRow;
                int col = _editCol;
                bool committed = false;
                if (!cancel)
                {
                    RowColEventArgs validate = new RowColEventArgs(row, col);
                    if (ValidateEdit != null)
                    {
                        ValidateEdit(this, validate);
                    }
                    if (validate.Cancel)
                    {
                        return false;
                    }
                    // The editor's text is stored as a string. C1FlexGrid converts it to the
                    // column's DataType when one is set.
                    SetData(row, col, editor.Text);
                    committed = true;
                }
                CloseEditor(editor);
                if (committed && AfterEdit != null)
                {
                    AfterEdit(this, new RowColEventArgs(row, col));
                }
                return committed;
            }
            finally
            {
                _committing = false;
            }
        }

        private void CancelEditing()
        {
            if (Editor != null)
            {
                CloseEditor(Editor);
            }
        }

        private void CloseEditor(Control editor)
        {
            editor.TextChanged -= EditorTextChanged;
            editor.KeyDown -= EditorKeyDown;
            editor.Leave -= EditorLeave;
            editor.Visible = false;
            if (Controls.Contains(editor))
            {
                Controls.Remove(editor);
            }
            Editor = null;
            _editRow = -1;
            _editCol = -1;
            Invalidate();
        }

        private void EditorTextChanged(object sender, EventArgs e)
        {
            if (ChangeEdit != null)
            {
                ChangeEdit(this, EventArgs.Empty);
            }
        }

        private void EditorKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                FinishEditing();
                Focus();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                FinishEditing(true);
                Focus();
            }
        }

        private void EditorLeave(object sender, EventArgs e)
        {
            FinishEditing();
        }

        #endregion

        #region Painting

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(Enabled ? BackColor : SystemColors.Control);
            int[] left, width;
            ColumnBounds(out left, out width);
            int fixedHeight = FixedHeight();
            int dx = AutoScrollPosition.X;

            // Scrollable rows first, then the fixed rows on top of them.
            int y = fixedHeight + AutoScrollPosition.Y;
            for (int r = Rows.Fixed; r < Rows.Count; r++)
            {
                if (!Rows[r].Visible)
                {
                    continue;
                }
                int h = Rows[r].HeightDisplay;
                if (y + h > fixedHeight && y < ClientSize.Height)
                {
                    PaintRow(g, r, y, h, left, width, dx);
                }
                y += h;
                if (y > ClientSize.Height)
                {
                    break;
                }
            }
            y = 0;
            for (int r = 0; r < Rows.Fixed && r < Rows.Count; r++)
            {
                if (!Rows[r].Visible)
                {
                    continue;
                }
                int h = Rows[r].HeightDisplay;
                PaintRow(g, r, y, h, left, width, dx);
                y += h;
            }
            if (_borderStyle != C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.None)
            {
                // Every style other than None draws the same one-pixel solid border here.
                // C1FlexGrid draws each border style with its own look.
                ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            }
            base.OnPaint(e);
        }

        private void PaintRow(Graphics g, int r, int y, int h, int[] left, int[] width, int dx)
        {
            bool isFixed = r < Rows.Fixed;
            bool selectedRow = !isFixed && r == _row && HighLight != HighLightEnum.Never
                && (SelectionMode == SelectionModeEnum.Row || SelectionMode == SelectionModeEnum.RowRange || SelectionMode == SelectionModeEnum.ListBox);
            for (int c = 0; c < Cols.Count; c++)
            {
                if (width[c] == 0)
                {
                    continue;
                }
                // Here dx shifts every column, so fixed columns scroll sideways with the others.
                // C1FlexGrid keeps fixed columns in place while the rest scroll.
                Rectangle rect = new Rectangle(left[c] + dx, y, width[c], h);
                if (rect.Right < 0 || rect.Left > ClientSize.Width)
                {
                    continue;
                }
                bool selected = !isFixed && HighLight != HighLightEnum.Never && (selectedRow || (r == _row && c == _col));
                PaintCell(g, r, c, rect, isFixed, selected);
            }
        }

        private CellStyle EffectiveStyle(int r, int c, bool isFixed, out Color back, out Color fore, out Font font)
        {
            CellStyle baseStyle = isFixed ? Styles.Fixed : Styles.Normal;
            CellStyle cellStyle = GetCellStyle(r, c);
            CellStyle rowStyle = Rows[r].Style;
            CellStyle colStyle = isFixed ? (Cols[c].StyleFixed) : (Cols[c].HasStyle ? Cols[c].Style : null);
            back = FirstColor(b => b.BackColor, cellStyle, rowStyle, colStyle, baseStyle);
            fore = FirstColor(s => s.ForeColor, cellStyle, rowStyle, colStyle, baseStyle);
            font = (cellStyle != null ? cellStyle.FontValue : null) ?? (rowStyle != null ? rowStyle.FontValue : null) ?? baseStyle.FontValue ?? Font;
            return cellStyle ?? rowStyle;
        }

        private static Color FirstColor(Func<CellStyle, Color> get, params CellStyle[] styles)
        {
            foreach (CellStyle s in styles)
            {
                if (s != null && !get(s).IsEmpty && get(s) != Color.Transparent)
                {
                    return get(s);
                }
            }
            return Color.Empty;
        }

        private void PaintCell(Graphics g, int r, int c, Rectangle rect, bool isFixed, bool selected)
        {
            Color back, fore;
            Font font;
            CellStyle own = EffectiveStyle(r, c, isFixed, out back, out fore, out font);
            if (selected)
            {
                back = Styles.Highlight.BackColor;
                fore = Styles.Highlight.ForeColor;
            }
            if (back.IsEmpty)
            {
                back = isFixed ? SystemColors.Control : SystemColors.Window;
            }
            if (fore.IsEmpty || !Enabled)
            {
                fore = Enabled ? SystemColors.WindowText : SystemColors.GrayText;
            }
            using (SolidBrush b = new SolidBrush(back))
            {
                g.FillRectangle(b, rect);
            }
            using (Pen p = new Pen(isFixed ? SystemColors.ControlDark : SystemColors.ControlLight))
            {
                g.DrawLine(p, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1);
                g.DrawLine(p, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
            }
            if (own != null && own.HasBorder)
            {
                using (Pen p = new Pen(own.Border.Color, Math.Max(1, own.Border.Width)))
                {
                    if (own.Border.Direction != BorderDirEnum.Vertical)
                    {
                        g.DrawLine(p, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
                    }
                    if (own.Border.Direction != BorderDirEnum.Horizontal)
                    {
                        g.DrawLine(p, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1);
                    }
                }
            }

            Rectangle content = Rectangle.Inflate(rect, -2, 0);
            // The tree column: indentation and the node's image.
            if (!isFixed && c == Tree.Column)
            {
                int indent = LevelOf(r) * Tree.Indent;
                content.X += indent;
                content.Width -= indent;
                Node node = Rows[r].Node;
                if (node != null && HasChildren(r))
                {
                    Rectangle box = new Rectangle(content.X, rect.Y + (rect.Height - 9) / 2, 9, 9);
                    Image img = node.Expanded ? Tree.NodeImageExpanded : Tree.NodeImageCollapsed;
                    if (img != null)
                    {
                        g.DrawImage(img, content.X, rect.Y + (rect.Height - img.Height) / 2, img.Width, img.Height);
                    }
                    // The box glyph shows the state also when the node images are blank.
                    g.DrawRectangle(SystemPens.ControlDark, box);
                    g.DrawLine(SystemPens.ControlText, box.X + 2, box.Y + 4, box.X + 6, box.Y + 4);
                    if (!node.Expanded)
                    {
                        g.DrawLine(SystemPens.ControlText, box.X + 4, box.Y + 2, box.X + 4, box.Y + 6);
                    }
                }
                if (node != null)
                {
                    content.X += Tree.Indent;
                    content.Width -= Tree.Indent;
                }
            }

            CheckEnum check = isFixed ? CheckEnum.None : GetCellCheck(r, c);
            Image image = GetCellImage(r, c);
            ImageAlignEnum imageAlign = isFixed ? Cols[c].ImageAlignFixed : Cols[c].ImageAlign;
            if (check == CheckEnum.Checked || check == CheckEnum.Unchecked || check == CheckEnum.TSChecked || check == CheckEnum.TSUnchecked)
            {
                Rectangle box = AlignBox(content, CheckSize, CheckSize, imageAlign);
                ControlPaint.DrawCheckBox(g, box, (check == CheckEnum.Checked || check == CheckEnum.TSChecked ? ButtonState.Checked : ButtonState.Normal) | (Enabled ? 0 : ButtonState.Inactive));
            }
            else if (image != null)
            {
                Rectangle box = AlignBox(content, Math.Min(image.Width, content.Width), Math.Min(image.Height, content.Height), imageAlign);
                g.DrawImage(image, box);
                if (imageAlign == ImageAlignEnum.LeftCenter || imageAlign == ImageAlignEnum.LeftTop || imageAlign == ImageAlignEnum.LeftBottom)
                {
                    content.X += box.Width + 2;
                    content.Width -= box.Width + 2;
                }
            }

            string text = isFixed ? (GetData(r, c) as string ?? string.Empty) : (r == _editRow && c == _editCol ? string.Empty : GetDataDisplay(r, c));
            if (text.Length > 0)
            {
                TextAlignEnum align = (own != null && own.TextAlignValue.HasValue) ? own.TextAlign : (isFixed ? Cols[c].TextAlignFixed : Cols[c].TextAlign);
                TextFormatFlags flags = TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFlags(align, GetData(r, c));
                if (own != null && own.WordWrap)
                {
                    flags |= TextFormatFlags.WordBreak;
                    flags &= ~TextFormatFlags.EndEllipsis;
                }
                TextRenderer.DrawText(g, text, font ?? Font, content, fore, flags);
            }
            if (isFixed && r == 0 && c == _sortCol && ShowSort && _sortOrder != SortFlags.None)
            {
                int gx = rect.Right - 10;
                int gy = rect.Y + rect.Height / 2;
                Point[] tri = (_sortOrder & SortFlags.Descending) != 0
                    ? new[] { new Point(gx - 3, gy - 2), new Point(gx + 3, gy - 2), new Point(gx, gy + 2) }
                    : new[] { new Point(gx - 3, gy + 2), new Point(gx + 3, gy + 2), new Point(gx, gy - 2) };
                g.FillPolygon(SystemBrushes.ControlDark, tri);
            }
        }

        private static Rectangle AlignBox(Rectangle area, int w, int h, ImageAlignEnum align)
        {
            int x = area.X;
            int y = area.Y + (area.Height - h) / 2;
            switch (align)
            {
                case ImageAlignEnum.CenterTop:
                case ImageAlignEnum.CenterCenter:
                case ImageAlignEnum.CenterBottom:
                    x = area.X + (area.Width - w) / 2;
                    break;
                case ImageAlignEnum.RightTop:
                case ImageAlignEnum.RightCenter:
                case ImageAlignEnum.RightBottom:
                    x = area.Right - w;
                    break;
            }
            switch (align)
            {
                case ImageAlignEnum.LeftTop:
                case ImageAlignEnum.CenterTop:
                case ImageAlignEnum.RightTop:
                    y = area.Y;
                    break;
                case ImageAlignEnum.LeftBottom:
                case ImageAlignEnum.CenterBottom:
                case ImageAlignEnum.RightBottom:
                    y = area.Bottom - h;
                    break;
            }
            return new Rectangle(x, y, w, h);
        }

        private static TextFormatFlags TextFlags(TextAlignEnum align, object data)
        {
            TextFormatFlags f = TextFormatFlags.VerticalCenter;
            switch (align)
            {
                case TextAlignEnum.LeftTop:
                case TextAlignEnum.CenterTop:
                case TextAlignEnum.RightTop:
                case TextAlignEnum.GeneralTop:
                    f = TextFormatFlags.Top;
                    break;
                case TextAlignEnum.LeftBottom:
                case TextAlignEnum.CenterBottom:
                case TextAlignEnum.RightBottom:
                case TextAlignEnum.GeneralBottom:
                    f = TextFormatFlags.Bottom;
                    break;
            }
            switch (align)
            {
                case TextAlignEnum.CenterTop:
                case TextAlignEnum.CenterCenter:
                case TextAlignEnum.CenterBottom:
                    f |= TextFormatFlags.HorizontalCenter;
                    break;
                case TextAlignEnum.RightTop:
                case TextAlignEnum.RightCenter:
                case TextAlignEnum.RightBottom:
                    f |= TextFormatFlags.Right;
                    break;
                case TextAlignEnum.GeneralTop:
                case TextAlignEnum.GeneralCenter:
                case TextAlignEnum.GeneralBottom:
                    // General: numbers to the right, text to the left.
                    if (data is int || data is uint || data is short || data is ushort || data is byte || data is long || data is float || data is double || data is decimal)
                    {
                        f |= TextFormatFlags.Right;
                    }
                    break;
            }
            return f;
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Invalidate();
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            Invalidate();
        }

        #endregion
    }
}
