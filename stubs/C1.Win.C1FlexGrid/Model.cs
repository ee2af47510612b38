// Stand-in for the grid control library "C1.Win.C1FlexGrid" (outside code, no package is
// served): the grid's model — rows, columns, tree nodes, cell styles, cell ranges, the event
// arguments and enums. Only the members the screens use are declared. The grid control itself
// (drawing, mouse, editing, sorting) is in C1FlexGrid.cs.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    #region Enums

    /// <summary>Sort order (flags as the grid defines them; None keeps the order).</summary>
    [Flags]
    public enum SortFlags
    {
        None = 0,
        Ascending = 1,
        Descending = 2,
        IgnoreCase = 4,
        UseColSort = 8,
    }

    /// <summary>The check box of a cell.</summary>
    public enum CheckEnum
    {
        None = 0,
        Checked = 1,
        Unchecked = 2,
        TSChecked = 3,
        TSUnchecked = 4,
        TSGrayed = 5,
    }

    /// <summary>Where a cell's text sits.</summary>
    public enum TextAlignEnum
    {
        LeftTop, LeftCenter, LeftBottom,
        CenterTop, CenterCenter, CenterBottom,
        RightTop, RightCenter, RightBottom,
        GeneralTop, GeneralCenter, GeneralBottom,
    }

    /// <summary>Where a cell's image sits.</summary>
    public enum ImageAlignEnum
    {
        LeftTop, LeftCenter, LeftBottom,
        CenterTop, CenterCenter, CenterBottom,
        RightTop, RightCenter, RightBottom,
        Scale, Stretch, Tile, Hide,
    }

    /// <summary>Which edges of a cell a border draws.</summary>
    public enum BorderDirEnum
    {
        Both,
        Horizontal,
        Vertical,
    }

    public enum BorderStyleEnum
    {
        None,
        Flat,
        Double,
        Raised,
        Inset,
        Groove,
        Fillet,
        Dotted,
    }

    /// <summary>Which cells with equal texts are shown merged (kept, not drawn merged here).</summary>
    public enum AllowMergingEnum
    {
        None,
        Free,
        RestrictRows,
        RestrictCols,
        RestrictAll,
        FixedOnly,
        Spill,
        Nodes,
    }

    public enum AllowSortingEnum
    {
        None,
        SingleColumn,
        MultiColumn,
    }

    public enum AllowDraggingEnum
    {
        None,
        Columns,
        Rows,
        Both,
    }

    public enum SelectionModeEnum
    {
        Default,
        Cell,
        CellRange,
        Row,
        RowRange,
        Column,
        ColumnRange,
        ListBox,
    }

    public enum FocusRectEnum
    {
        None,
        Light,
        Heavy,
        Solid,
        Raised,
        Inset,
    }

    public enum HighLightEnum
    {
        Always,
        Never,
        WithFocus,
    }

    [Flags]
    public enum EditFlags
    {
        None = 0,
        AutoSearch = 1,
        CycleOnDoubleClick = 2,
        UseMnemonic = 4,
        ExitOnLeftRightKeys = 8,
        DelayedCommit = 16,
        MultiCheck = 32,
    }

    /// <summary>What lies under a point of the grid.</summary>
    public enum HitTestTypeEnum
    {
        None,
        Cell,
        ColumnHeader,
        RowHeader,
        Checkbox,
        OutlineTree,
    }

    #endregion

    #region Events

    public delegate void RowColEventHandler(object sender, RowColEventArgs e);

    public class RowColEventArgs : EventArgs
    {
        public RowColEventArgs(int row, int col)
        {
            Row = row;
            Col = col;
        }

        public int Row { get; private set; }

        public int Col { get; private set; }

        /// <summary>Set by a handler of a Before… event to stop the action.</summary>
        public bool Cancel { get; set; }
    }

    public delegate void SortColEventHandler(object sender, SortColEventArgs e);

    public class SortColEventArgs : EventArgs
    {
        public SortColEventArgs(int col, SortFlags order)
        {
            Col = col;
            Order = order;
        }

        public int Col { get; private set; }

        public SortFlags Order { get; set; }

        /// <summary>Set when the handler sorted itself; the grid then does not sort.</summary>
        public bool Handled { get; set; }

        public bool Cancel { get; set; }
    }

    /// <summary>The cell under a point (HitTest).</summary>
    public class HitTestInfo
    {
        internal HitTestInfo(HitTestTypeEnum type, int row, int column, Point point)
        {
            Type = type;
            Row = row;
            Column = column;
            Point = point;
        }

        public HitTestTypeEnum Type { get; private set; }

        public int Row { get; private set; }

        public int Column { get; private set; }

        public Point Point { get; private set; }
    }

    #endregion

    #region Styles

    /// <summary>A cell border of a style.</summary>
    public class CellBorder
    {
        public CellBorder()
        {
            Style = BorderStyleEnum.Flat;
            Width = 1;
            Color = SystemColors.ControlDark;
            Direction = BorderDirEnum.Both;
        }

        public BorderStyleEnum Style { get; set; }

        public int Width { get; set; }

        public Color Color { get; set; }

        public BorderDirEnum Direction { get; set; }
    }

    /// <summary>
    /// A named style of cells. Unset parts (empty colour, null font, null alignment) are taken
    /// from the style below it (cell, row, column, then the grid's Normal or Fixed style).
    /// </summary>
    public class CellStyle
    {
        private CellBorder _border;

        internal CellStyle(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public Color BackColor { get; set; }

        public Color ForeColor { get; set; }

        /// <summary>The style's font: its own, else (as a style based on Normal) the default font; never null.</summary>
        public Font Font
        {
            get { return FontValue ?? Control.DefaultFont; }
            set { FontValue = value; }
        }

        /// <summary>The font set on this style (null: taken from the style below it).</summary>
        internal Font FontValue { get; private set; }

        public TextAlignEnum? TextAlignValue { get; private set; }

        public TextAlignEnum TextAlign
        {
            get { return TextAlignValue ?? TextAlignEnum.GeneralCenter; }
            set { TextAlignValue = value; }
        }

        public ImageAlignEnum? ImageAlignValue { get; private set; }

        public ImageAlignEnum ImageAlign
        {
            get { return ImageAlignValue ?? ImageAlignEnum.LeftCenter; }
            set { ImageAlignValue = value; }
        }

        public bool WordWrap { get; set; }

        public CellBorder Border
        {
            get
            {
                if (_border == null)
                {
                    _border = new CellBorder();
                }
                return _border;
            }
        }

        internal bool HasBorder
        {
            get { return _border != null; }
        }

        /// <summary>
        /// Reads a style definition such as "BackColor:Window;Font:Microsoft Sans Serif, 8.25pt;
        /// Border:Flat,1,ControlDark,Both;TextAlign:LeftCenter;WordWrap:True;". Unknown keys are
        /// ignored.
        /// </summary>
        internal void Parse(string definition)
        {
            foreach (string part in definition.Split(';'))
            {
                int colon = part.IndexOf(':');
                if (colon <= 0)
                {
                    continue;
                }
                string key = part.Substring(0, colon).Trim();
                string value = part.Substring(colon + 1).Trim();
                switch (key)
                {
                    case "BackColor":
                        BackColor = StyleParser.ParseColor(value);
                        break;
                    case "ForeColor":
                        ForeColor = StyleParser.ParseColor(value);
                        break;
                    case "Font":
                        Font = StyleParser.ParseFont(value);
                        break;
                    case "TextAlign":
                        TextAlignEnum textAlign;
                        if (Enum.TryParse(value, out textAlign))
                        {
                            TextAlign = textAlign;
                        }
                        break;
                    case "ImageAlign":
                        ImageAlignEnum imageAlign;
                        if (Enum.TryParse(value, out imageAlign))
                        {
                            ImageAlign = imageAlign;
                        }
                        break;
                    case "WordWrap":
                        WordWrap = string.Equals(value, "True", StringComparison.OrdinalIgnoreCase);
                        break;
                    case "Border":
                        string[] b = value.Split(',');
                        BorderStyleEnum style;
                        if (b.Length > 0 && Enum.TryParse(b[0].Trim(), out style))
                        {
                            Border.Style = style;
                        }
                        int width;
                        if (b.Length > 1 && int.TryParse(b[1].Trim(), out width))
                        {
                            Border.Width = width;
                        }
                        if (b.Length > 2)
                        {
                            Border.Color = StyleParser.ParseColor(b[2].Trim());
                        }
                        BorderDirEnum dir;
                        if (b.Length > 3 && Enum.TryParse(b[3].Trim(), out dir))
                        {
                            Border.Direction = dir;
                        }
                        break;
                }
            }
        }
    }

    /// <summary>The grid's styles by name; the built-in ones (Normal, Fixed, Highlight, …) always exist.</summary>
    public class CellStyleCollection
    {
        private readonly Dictionary<string, CellStyle> _styles = new Dictionary<string, CellStyle>(StringComparer.OrdinalIgnoreCase);

        internal CellStyleCollection()
        {
            Add("Normal").BackColor = SystemColors.Window;
            Normal.ForeColor = SystemColors.WindowText;
            Add("Fixed").BackColor = SystemColors.Control;
            Fixed.ForeColor = SystemColors.ControlText;
            Add("Highlight").BackColor = SystemColors.Highlight;
            Highlight.ForeColor = SystemColors.HighlightText;
        }

        public CellStyle this[string name]
        {
            get
            {
                CellStyle style;
                return name != null && _styles.TryGetValue(name, out style) ? style : null;
            }
        }

        public CellStyle Normal
        {
            get { return this["Normal"]; }
        }

        public CellStyle Fixed
        {
            get { return this["Fixed"]; }
        }

        public CellStyle Highlight
        {
            get { return this["Highlight"]; }
        }

        public int Count
        {
            get { return _styles.Count; }
        }

        /// <summary>Adds a style of the name (or returns the one that has it).</summary>
        public CellStyle Add(string name)
        {
            CellStyle style = this[name];
            if (style == null)
            {
                style = new CellStyle(name);
                _styles[name] = style;
            }
            return style;
        }

        public bool Contains(string name)
        {
            return this[name] != null;
        }
    }

    internal static class StyleParser
    {
        internal static Color ParseColor(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return Color.Empty;
            }
            Color c = Color.FromName(value);
            if (c.IsKnownColor || c.IsNamedColor && c.A != 0 || value == "Transparent")
            {
                return c;
            }
            string[] rgb = value.Split(',');
            if (rgb.Length >= 3)
            {
                int r, g, b;
                if (int.TryParse(rgb[0], out r) && int.TryParse(rgb[1], out g) && int.TryParse(rgb[2], out b))
                {
                    return Color.FromArgb(r, g, b);
                }
            }
            return Color.Empty;
        }

        internal static Font ParseFont(string value)
        {
            // "Microsoft Sans Serif, 8.25pt" (optionally ", style=Bold").
            string[] parts = value.Split(',');
            float size = 8.25f;
            FontStyle style = FontStyle.Regular;
            if (parts.Length > 1)
            {
                float.TryParse(parts[1].Trim().Replace("pt", ""), NumberStyles.Float, CultureInfo.InvariantCulture, out size);
            }
            for (int i = 2; i < parts.Length; i++)
            {
                string p = parts[i].Trim();
                if (p.StartsWith("style=", StringComparison.OrdinalIgnoreCase) && p.IndexOf("Bold", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    style |= FontStyle.Bold;
                }
            }
            try
            {
                return new Font(parts[0].Trim(), size <= 0 ? 8.25f : size, style);
            }
            catch (ArgumentException)
            {
                return Control.DefaultFont;
            }
        }
    }

    #endregion

    #region Rows and columns

    /// <summary>Base of a row and a column.</summary>
    public abstract class RowCol
    {
        internal RowCol(C1FlexGridBase grid)
        {
            Grid = grid;
            Visible = true;
            AllowEditing = true;
        }

        internal C1FlexGridBase Grid { get; private set; }

        public abstract int Index { get; }

        public bool Visible
        {
            get { return VisibleValue; }
            set
            {
                VisibleValue = value;
                Grid.Changed();
            }
        }

        internal bool VisibleValue;

        public bool AllowEditing { get; set; }

        public object UserData { get; set; }

        /// <summary>Whether equal neighbouring cells of this row or column may merge (see AllowMerging of the grid).</summary>
        public bool AllowMerging { get; set; }

        /// <summary>
        /// The choices of the cells' editor, separated by '|' (a leading '|' lets the user type
        /// other texts too); empty: a text box.
        /// </summary>
        public string ComboList { get; set; }

        public CellStyle Style { get; set; }

        /// <summary>A style of its own for this row or column, created at the first use.</summary>
        public CellStyle StyleNew
        {
            get
            {
                if (Style == null || Style.Name != null)
                {
                    Style = new CellStyle(null);
                }
                return Style;
            }
        }
    }

    /// <summary>One row of the grid.</summary>
    public class Row : RowCol
    {
        /// <summary>The control that edits the cells of this row (before the column's).</summary>
        public Control Editor { get; set; }

        private bool _isNode;
        private Node _node;
        private int _height = -1;

        internal Row(C1FlexGridBase grid) : base(grid)
        {
        }

        public override int Index
        {
            get { return Grid.Rows.IndexOf(this); }
        }

        /// <summary>The height; -1 is the grid's default row size.</summary>
        public int Height
        {
            get { return _height; }
            set
            {
                _height = value;
                Grid.Changed();
            }
        }

        public int HeightDisplay
        {
            get { return _height < 0 ? Grid.Rows.DefaultSize : _height; }
        }

        /// <summary>Whether the row is a node of the outline tree.</summary>
        public bool IsNode
        {
            get { return _isNode; }
            set
            {
                _isNode = value;
                if (value && _node == null)
                {
                    _node = new Node(this);
                }
                Grid.Changed();
            }
        }

        /// <summary>The row's tree node; null when the row is no node.</summary>
        public Node Node
        {
            get { return _isNode ? _node : null; }
        }

        /// <summary>The cell data of a column.</summary>
        public object this[int col]
        {
            get { return Grid[Index, col]; }
            set { Grid[Index, col] = value; }
        }

        public object this[string colName]
        {
            get { return Grid[Index, colName]; }
            set { Grid[Index, colName] = value; }
        }
    }

    /// <summary>One column of the grid.</summary>
    public class Column : RowCol
    {
        private int _width = -1;
        private string _caption;
        private CellStyle _styleFixed;

        internal Column(C1FlexGridBase grid) : base(grid)
        {
            AllowSorting = true;
            AllowDragging = true;
            AllowResizing = true;
            TextAlign = TextAlignEnum.GeneralCenter;
            TextAlignFixed = TextAlignEnum.GeneralCenter;
            ImageAlign = ImageAlignEnum.LeftCenter;
            ImageAlignFixed = ImageAlignEnum.LeftCenter;
        }

        public override int Index
        {
            get { return Grid.Cols.IndexOf(this); }
        }

        public string Name { get; set; }

        /// <summary>The text of the column's first fixed row (the header).</summary>
        public string Caption
        {
            get { return _caption; }
            set
            {
                _caption = value;
                Grid.Changed();
            }
        }

        /// <summary>The width; -1 (or less) is the grid's default column width.</summary>
        public int Width
        {
            get { return _width; }
            set
            {
                _width = value;
                Grid.Changed();
            }
        }

        public int WidthDisplay
        {
            get { return _width < 0 ? Grid.Cols.DefaultSize : _width; }
        }

        public bool AllowSorting { get; set; }

        public bool AllowDragging { get; set; }

        public bool AllowResizing { get; set; }

        public TextAlignEnum TextAlign { get; set; }

        public TextAlignEnum TextAlignFixed { get; set; }

        public ImageAlignEnum ImageAlign { get; set; }

        public ImageAlignEnum ImageAlignFixed { get; set; }

        public Type DataType { get; set; }

        public string Format { get; set; }

        /// <summary>A control the grid uses to edit this column's cells (null: a text box).</summary>
        public Control Editor { get; set; }

        /// <summary>The style of the column's fixed (header) cells.</summary>
        public CellStyle StyleFixed
        {
            get
            {
                if (_styleFixed == null)
                {
                    _styleFixed = new CellStyle(null);
                    _styleFixed.BackColor = Grid.Styles.Fixed.BackColor;
                    _styleFixed.ForeColor = Grid.Styles.Fixed.ForeColor;
                }
                return _styleFixed;
            }
        }

        /// <summary>The column's style (a style of its own, created at the first use).</summary>
        public new CellStyle Style
        {
            get
            {
                if (base.Style == null)
                {
                    base.Style = new CellStyle(null);
                }
                return base.Style;
            }
            set { base.Style = value; }
        }

        internal bool HasStyle
        {
            get { return base.Style != null; }
        }
    }

    /// <summary>The grid's rows; the first Fixed rows are the headers.</summary>
    public class RowCollection
    {
        private readonly C1FlexGridBase _grid;
        private readonly List<Row> _rows = new List<Row>();
        private int _defaultSize = 17;

        internal RowCollection(C1FlexGridBase grid)
        {
            _grid = grid;
            Fixed = 1;
        }

        public int Count
        {
            get { return _rows.Count; }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("value");
                }
                while (_rows.Count < value)
                {
                    _rows.Add(new Row(_grid));
                    _grid.RowInserted(_rows.Count - 1);
                }
                while (_rows.Count > value)
                {
                    _grid.RowRemoved(_rows.Count - 1);
                    _rows.RemoveAt(_rows.Count - 1);
                }
                _grid.Changed();
            }
        }

        public int Fixed { get; set; }

        public int Frozen { get; set; }

        public int DefaultSize
        {
            get { return _defaultSize; }
            set
            {
                _defaultSize = value;
                _grid.Changed();
            }
        }

        public Row this[int index]
        {
            get { return _rows[index]; }
        }

        public int IndexOf(Row row)
        {
            return _rows.IndexOf(row);
        }

        /// <summary>Appends a row.</summary>
        public Row Add()
        {
            Row row = new Row(_grid);
            _rows.Add(row);
            _grid.RowInserted(_rows.Count - 1);
            _grid.Changed();
            return row;
        }

        /// <summary>Inserts a row at the index.</summary>
        public Row Insert(int index)
        {
            if (index < 0 || index > _rows.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            Row row = new Row(_grid);
            _rows.Insert(index, row);
            _grid.RowInserted(index);
            _grid.Changed();
            return row;
        }

        public void Remove(int index)
        {
            _grid.RowRemoved(index);
            _rows.RemoveAt(index);
            _grid.Changed();
        }

        public void RemoveRange(int index, int count)
        {
            for (int i = 0; i < count; i++)
            {
                Remove(index);
            }
        }

        internal void Move(List<Row> newOrder, int start)
        {
            for (int i = 0; i < newOrder.Count; i++)
            {
                _rows[start + i] = newOrder[i];
            }
        }

        internal List<Row> Snapshot()
        {
            return new List<Row>(_rows);
        }
    }

    /// <summary>The grid's columns.</summary>
    public class ColumnCollection
    {
        private readonly C1FlexGridBase _grid;
        private readonly List<Column> _cols = new List<Column>();

        internal ColumnCollection(C1FlexGridBase grid)
        {
            _grid = grid;
            DefaultSize = 85;
        }

        public int Count
        {
            get { return _cols.Count; }
            set
            {
                while (_cols.Count < value)
                {
                    Add();
                }
                while (_cols.Count > value)
                {
                    Remove(_cols.Count - 1);
                }
            }
        }

        public int Fixed { get; set; }

        public int Frozen { get; set; }

        public int DefaultSize { get; set; }

        public Column this[int index]
        {
            get { return _cols[index]; }
        }

        /// <summary>The column of the name; null if there is none.</summary>
        public Column this[string name]
        {
            get
            {
                int i = IndexOf(name);
                return i < 0 ? null : _cols[i];
            }
        }

        public int IndexOf(Column col)
        {
            return _cols.IndexOf(col);
        }

        /// <summary>The index of the column of the name; -1 if there is none.</summary>
        public int IndexOf(string name)
        {
            for (int i = 0; i < _cols.Count; i++)
            {
                if (string.Equals(_cols[i].Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        public bool Contains(string name)
        {
            return IndexOf(name) >= 0;
        }

        public Column Add()
        {
            return Insert(_cols.Count);
        }

        public Column Insert(int index)
        {
            Column col = new Column(_grid);
            _cols.Insert(index, col);
            _grid.ColInserted(index);
            _grid.Changed();
            return col;
        }

        public void Remove(int index)
        {
            _grid.ColRemoved(index);
            _cols.RemoveAt(index);
            _grid.Changed();
        }
    }

    /// <summary>A tree node: a row that is a node, with its level in the outline.</summary>
    public class Node
    {
        private readonly Row _row;
        private int _level;
        private bool _expanded = true;

        internal Node(Row row)
        {
            _row = row;
        }

        public Row Row
        {
            get { return _row; }
        }

        public int Level
        {
            get { return _level; }
            set
            {
                _level = value;
                _row.Grid.Changed();
            }
        }

        /// <summary>
        /// Whether the node's children are shown. Collapsing hides every row below the node down
        /// to the next node of the same or a lower level; expanding shows them again, except the
        /// descendants of child nodes that are collapsed themselves.
        /// </summary>
        public bool Expanded
        {
            get { return _expanded; }
            set
            {
                if (_expanded == value)
                {
                    return;
                }
                _expanded = value;
                _row.Grid.SetChildrenVisible(_row.Index, value);
                _row.Grid.OnNodeToggled(_row.Index);
            }
        }

        public bool Collapsed
        {
            get { return !Expanded; }
            set { Expanded = !value; }
        }

        /// <summary>Sorts the node's children (each with its subtree) by the columns col1 to col2.</summary>
        public void Sort(SortFlags order, int col1, int col2)
        {
            _row.Grid.SortChildren(_row.Index, order, col1, col2);
        }
    }

    /// <summary>The outline tree settings of the grid.</summary>
    public class GridTree
    {
        private readonly C1FlexGridBase _grid;

        internal GridTree(C1FlexGridBase grid)
        {
            _grid = grid;
            Indent = 16;
            Column = -1;
        }

        /// <summary>The column that shows the tree (indentation and node images); -1 none.</summary>
        public int Column { get; set; }

        public int Indent { get; set; }

        public Image NodeImageCollapsed { get; set; }

        public Image NodeImageExpanded { get; set; }
    }

    /// <summary>A rectangle of cells.</summary>
    public struct CellRange
    {
        private readonly C1FlexGridBase _grid;

        internal CellRange(C1FlexGridBase grid, int r1, int c1, int r2, int c2)
        {
            _grid = grid;
            this.r1 = Math.Min(r1, r2);
            this.c1 = Math.Min(c1, c2);
            this.r2 = Math.Max(r1, r2);
            this.c2 = Math.Max(c1, c2);
        }

        public int r1;
        public int c1;
        public int r2;
        public int c2;

        public int TopRow
        {
            get { return r1; }
        }

        public int LeftCol
        {
            get { return c1; }
        }

        public int BottomRow
        {
            get { return r2; }
        }

        public int RightCol
        {
            get { return c2; }
        }

        /// <summary>The data of the first cell; setting it sets every cell of the range.</summary>
        public object Data
        {
            get { return _grid[r1, c1]; }
            set
            {
                for (int r = r1; r <= r2; r++)
                {
                    for (int c = c1; c <= c2; c++)
                    {
                        _grid[r, c] = value;
                    }
                }
            }
        }

        /// <summary>The style of the first cell.</summary>
        public CellStyle Style
        {
            get { return _grid.GetCellStyle(r1, c1); }
            set
            {
                for (int r = r1; r <= r2; r++)
                {
                    for (int c = c1; c <= c2; c++)
                    {
                        _grid.SetCellStyle(r, c, value);
                    }
                }
            }
        }

        /// <summary>A new style given to every cell of the range (changes to it show in all of them).</summary>
        public CellStyle StyleNew
        {
            get
            {
                CellStyle style = new CellStyle(null);
                CellStyle first = _grid.GetCellStyle(r1, c1);
                if (first != null)
                {
                    style.BackColor = first.BackColor;
                    style.ForeColor = first.ForeColor;
                    style.Font = first.FontValue;
                }
                Style = style;
                return style;
            }
        }

        public bool IsValid
        {
            get { return _grid != null && r1 >= 0 && c1 >= 0 && r2 < _grid.Rows.Count && c2 < _grid.Cols.Count; }
        }
    }

    #endregion
}
