// Stand-in for the commercial ComponentOne FlexGrid for WinForms (C1.Win.C1FlexGrid, with the
// enums it takes from C1.Win.C1FlexGrid.Util.BaseControls and C1.Util.Localization), which cannot
// be had here. It is a DataGridView with only the members this program uses, written from its
// callers.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace C1.Util.Localization
{
    /// <summary>Language of the grid's own texts (kept; a DataGridView has none to translate).</summary>
    public enum Language
    {
        Default = 0,
        English = 1,
        Chinese = 2,
        ChineseSimplified = 3,
    }
}

namespace C1.Win.C1FlexGrid.Util.BaseControls
{
    public enum BorderStyleEnum
    {
        None,
        FixedSingle,
        Fixed3D,
        Light3D,
    }
}

namespace C1.Win.C1FlexGrid
{
    using C1.Win.C1FlexGrid.Util.BaseControls;

    public enum DrawModeEnum { Normal, OwnerDraw }

    public enum KeyActionEnum { None, MoveDown, MoveAcross }

    public enum ClipboardCopyModeEnum { None, DataOnly }

    public enum SelectionModeEnum { Default, Cell, Row }

    public delegate void OwnerDrawCellEventHandler(object sender, OwnerDrawCellEventArgs e);

    /// <summary>A cell about to be painted; changes to <see cref="Style"/> are used for the paint.</summary>
    public class OwnerDrawCellEventArgs : EventArgs
    {
        public OwnerDrawCellEventArgs(int row, int col, DataGridViewCellStyle style)
        {
            Row = row;
            Col = col;
            Style = style;
        }

        /// <summary>Grid row index (-1 for the header row).</summary>
        public int Row { get; }
        /// <summary>Grid column index (-1 for the row header).</summary>
        public int Col { get; }
        public DataGridViewCellStyle Style { get; }
    }

    /// <summary>Row settings of the grid: <c>Count</c> and <c>DefaultSize</c>.</summary>
    public class RowCollection
    {
        private readonly C1FlexGrid _grid;

        internal RowCollection(C1FlexGrid grid) { _grid = grid; }

        /// <summary>Number of rows. Only an unbound grid with columns can be given blank rows.</summary>
        public int Count
        {
            get { return ((DataGridView)_grid).Rows.Count; }
            set
            {
                if (_grid.DataSource == null && _grid.ColumnCount > 0) _grid.RowCount = value;
            }
        }

        /// <summary>Height of new rows.</summary>
        public int DefaultSize
        {
            get { return _grid.RowTemplate.Height; }
            set { _grid.RowTemplate.Height = value; }
        }
    }

    public class C1FlexGrid : DataGridView
    {
        private readonly RowCollection _rows;
        private bool _extendLastCol;
        private bool _autoClipboard;
        private ClipboardCopyModeEnum _clipboardCopyMode = ClipboardCopyModeEnum.DataOnly;
        private BorderStyleEnum _borderStyle = BorderStyleEnum.Fixed3D;
        private SelectionModeEnum _selectionMode = SelectionModeEnum.Default;
        private IBindingList _list;
        private DataGridViewColumn _filled;
        private DataGridViewAutoSizeColumnMode _filledMode;
        private int _filledWidth;

        public C1FlexGrid()
        {
            _rows = new RowCollection(this);
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            ApplyClipboard();
        }

        /// <summary>Raised after the bound list changes, is filtered or is rebound.</summary>
        public event ListChangedEventHandler AfterDataRefresh;

        /// <summary>Raised for each cell before it is painted, when <see cref="DrawMode"/> is OwnerDraw.</summary>
        public event OwnerDrawCellEventHandler OwnerDrawCell;

        public new RowCollection Rows => _rows;

        /// <summary>Column layout text from the form designer (kept as given).</summary>
        public string ColumnInfo { get; set; }

        /// <summary>Style text from the form designer (kept as given).</summary>
        public string StyleInfo { get; set; }

        public C1.Util.Localization.Language Language { get; set; }

        public DrawModeEnum DrawMode { get; set; }

        public KeyActionEnum KeyActionEnter { get; set; }

        public KeyActionEnum KeyActionTab { get; set; }

        public bool AllowEditing
        {
            get { return !ReadOnly; }
            set { ReadOnly = !value; }
        }

        /// <summary>The last visible column fills the rest of the grid's width.</summary>
        public bool ExtendLastCol
        {
            get { return _extendLastCol; }
            set { _extendLastCol = value; ApplyExtendLastCol(); }
        }

        /// <summary>Ctrl+C copies the selected cells.</summary>
        public bool AutoClipboard
        {
            get { return _autoClipboard; }
            set { _autoClipboard = value; ApplyClipboard(); }
        }

        public new ClipboardCopyModeEnum ClipboardCopyMode
        {
            get { return _clipboardCopyMode; }
            set { _clipboardCopyMode = value; ApplyClipboard(); }
        }

        public new BorderStyleEnum BorderStyle
        {
            get { return _borderStyle; }
            set
            {
                _borderStyle = value;
                base.BorderStyle = value == BorderStyleEnum.None ? System.Windows.Forms.BorderStyle.None
                    : value == BorderStyleEnum.FixedSingle ? System.Windows.Forms.BorderStyle.FixedSingle
                    : System.Windows.Forms.BorderStyle.Fixed3D;
            }
        }

        public new SelectionModeEnum SelectionMode
        {
            get { return _selectionMode; }
            set
            {
                _selectionMode = value;
                base.SelectionMode = value == SelectionModeEnum.Row ? DataGridViewSelectionMode.FullRowSelect
                    : DataGridViewSelectionMode.CellSelect;
            }
        }

        public void BeginInit() { ((ISupportInitialize)this).BeginInit(); }

        public void EndInit() { ((ISupportInitialize)this).EndInit(); }

        private void ApplyClipboard()
        {
            base.ClipboardCopyMode = _autoClipboard && _clipboardCopyMode != ClipboardCopyModeEnum.None
                ? DataGridViewClipboardCopyMode.EnableWithoutHeaderText
                : DataGridViewClipboardCopyMode.Disable;
        }

        /// <summary>Only the last column fills; the one that filled before gets back its own mode and width.</summary>
        private void ApplyExtendLastCol()
        {
            DataGridViewColumn last = null;
            foreach (DataGridViewColumn c in Columns)
                if (_extendLastCol && c.Visible && (last == null || c.DisplayIndex > last.DisplayIndex)) last = c;
            if (last == _filled) return;
            if (_filled != null && _filled.DataGridView == this)
            {
                _filled.AutoSizeMode = _filledMode;
                _filled.Width = _filledWidth;
            }
            _filled = last;
            if (last == null) return;
            _filledMode = last.AutoSizeMode;
            _filledWidth = last.Width;
            last.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }

        protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
        {
            base.OnColumnAdded(e);
            ApplyExtendLastCol();
        }

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            if (DrawMode == DrawModeEnum.OwnerDraw && OwnerDrawCell != null)
                OwnerDrawCell(this, new OwnerDrawCellEventArgs(e.RowIndex, e.ColumnIndex, e.CellStyle));
            base.OnCellPainting(e);
        }

        protected override void OnDataSourceChanged(EventArgs e)
        {
            base.OnDataSourceChanged(e);
            if (_list != null) _list.ListChanged -= List_ListChanged;
            _list = DataSource == null ? null : ListBindingHelper.GetList(DataSource, DataMember) as IBindingList;
            if (_list != null) _list.ListChanged += List_ListChanged;
            List_ListChanged(_list, new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        private void List_ListChanged(object sender, ListChangedEventArgs e)
        {
            AfterDataRefresh?.Invoke(this, e);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            return KeyMove(keyData) || base.ProcessDialogKey(keyData);
        }

        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            return KeyMove(e.KeyData) || base.ProcessDataGridViewKey(e);
        }

        /// <summary>Moves the current cell as <see cref="KeyActionEnter"/>/<see cref="KeyActionTab"/> say (None: the DataGridView's own move).</summary>
        private bool KeyMove(Keys keyData)
        {
            KeyActionEnum action = keyData == Keys.Enter ? KeyActionEnter : keyData == Keys.Tab ? KeyActionTab : KeyActionEnum.None;
            if (action == KeyActionEnum.None || CurrentCell == null) return false;
            if (IsCurrentCellInEditMode) EndEdit();
            DataGridViewRowCollection rows = ((DataGridView)this).Rows;
            int r = CurrentCell.RowIndex, c = CurrentCell.ColumnIndex;
            if (action == KeyActionEnum.MoveDown)
                r++;
            else
            {
                do { c++; } while (c < ColumnCount && !Columns[c].Visible);
                if (c >= ColumnCount)
                {
                    r++;
                    c = 0;
                    while (c < ColumnCount - 1 && !Columns[c].Visible) c++;
                }
            }
            if (r < rows.Count) CurrentCell = rows[r].Cells[c];
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _list != null)
            {
                _list.ListChanged -= List_ListChanged;
                _list = null;
            }
            base.Dispose(disposing);
        }
    }
}
