// Stand-in for the Janus GridEX grid, not the product: a Windows Forms DataGridView inside a control, with
// only the members the add-in calls. Bound, it shows the objects of its DataSource; unbound, it keeps its
// rows in a DataTable. It holds one selected row of its own, which the user changes by clicking a row or
// moving to one with the keys.
// GridEXLayout.LayoutString is a plain format of this stand-in's own, one line each, in column order:
//   Key|Caption|Kind[|Format]   Kind: Text (editable), Label (read-only), Hidden, CheckBox or DropDown:<name>
//   DropDown|<name>|<value column>|<display column>   declares a drop-down list for DropDown columns
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Janus.Windows.GridEX
{
    public enum InheritableBoolean { Default, False }

    public enum FilterMode { None, Automatic }

    public enum FocusCellDisplayMode { UseSelectedFormatStyle }

    public enum HideSelection { Highlight, HighlightInactive }

    public enum BoundMode { Bound, Unbound }

    public enum SelectionMode { SingleSelection }

    public delegate void ColumnActionEventHandler(object sender, ColumnActionEventArgs e);

    public class GridEXLayout
    {
        public string LayoutString { get; set; }
    }

    public class GridEXColumn
    {
        internal GridEXColumn(int position, string key)
        {
            Position = position;
            Key = key;
        }

        public int Position { get; }
        public string Key { get; }
    }

    public class ColumnActionEventArgs : EventArgs
    {
        internal ColumnActionEventArgs(GridEXColumn column)
        {
            Column = column;
        }

        public GridEXColumn Column { get; }
    }

    public class GridEXCell
    {
        private readonly DataRow row;
        private readonly int index;

        internal GridEXCell(DataRow row, int index)
        {
            this.row = row;
            this.index = index;
        }

        public object Value
        {
            get { return row[index] == DBNull.Value ? null : row[index]; }
            set { row[index] = value ?? DBNull.Value; }
        }
    }

    public class GridEXCellCollection
    {
        private readonly DataRow row;

        internal GridEXCellCollection(DataRow row)
        {
            this.row = row;
        }

        public GridEXCell this[int index] => new GridEXCell(row, index);

        public GridEXCell this[string key] => new GridEXCell(row, row.Table.Columns.IndexOf(key));
    }

    /// <summary>A row: DataRow is the bound object, or the DataRow of an unbound grid or drop-down.</summary>
    public class GridEXRow
    {
        internal GridEXRow(object dataRow, int rowIndex)
        {
            DataRow = dataRow;
            RowIndex = rowIndex;
        }

        public object DataRow { get; }
        public int RowIndex { get; }
        /// <summary>
        /// Cells, BeginEdit and EndEdit cast DataRow to System.Data.DataRow. On a bound grid whose
        /// items are other objects they throw InvalidCastException, whereas Janus gives cells for
        /// any bound row.
        /// </summary>
        public GridEXCellCollection Cells => new GridEXCellCollection((System.Data.DataRow)DataRow);

        public void BeginEdit()
        {
            ((System.Data.DataRow)DataRow).BeginEdit();
        }

        public void EndEdit()
        {
            ((System.Data.DataRow)DataRow).EndEdit();
        }
    }

    public class GridEXSelectedItem
    {
        private readonly GridEXRow row;

        internal GridEXSelectedItem(GridEXRow row)
        {
            this.row = row;
        }

        public GridEXRow GetRow()
        {
            return row;
        }
    }

    public class GridEXSelectedItemCollection
    {
        private readonly GridEX grid;

        internal GridEXSelectedItemCollection(GridEX grid)
        {
            this.grid = grid;
        }

        /// <summary>
        /// Count is 0 or 1, and the indexer ignores its index. Any index, even when nothing is
        /// selected, gives an item whose GetRow returns the selected row or null, whereas Janus
        /// indexes its selected items by position.
        /// </summary>
        public int Count => grid.SelectedRow == null ? 0 : 1;

        public GridEXSelectedItem this[int index] => new GridEXSelectedItem(grid.SelectedRow);

        public void Add(int rowIndex)
        {
            grid.Select(rowIndex);
        }

        public void Clear()
        {
            grid.Select(-1);
        }
    }

    public class GridEXDropDown
    {
        internal GridEXDropDown(DataTable table)
        {
            Table = table;
        }

        internal DataTable Table { get; }

        public int RowCount => Table.Rows.Count;

        public void ClearItems()
        {
            Table.Rows.Clear();
        }

        public GridEXRow AddItem()
        {
            return GridEX.AddRow(Table);
        }

        public GridEXRow[] GetDataRows()
        {
            return GridEX.RowsOf(Table);
        }
    }

    public class GridEX : UserControl, ISupportInitialize
    {
        private readonly DataGridView grid = new DataGridView
        {
            Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
            MultiSelect = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect
        };
        private readonly DataTable items = new DataTable();
        private int selectedIndex = -1;

        public GridEX()
        {
            Controls.Add(grid);
            SelectedItems = new GridEXSelectedItemCollection(this);
            // Only the row that the user clicks or moves to with the keys becomes the selected row; the rows
            // the grid selects by itself when its data is reset are put back to the grid's selection.
            grid.CellMouseDown += (s, e) =>
            {
                if (e.RowIndex >= 0)
                    Select(e.RowIndex);
            };
            grid.KeyUp += (s, e) =>
            {
                if (grid.CurrentRow != null)
                    Select(grid.CurrentRow.Index);
            };
            grid.DataBindingComplete += (s, e) => ShowSelection();
            grid.CellEndEdit += (s, e) => CellEdited?.Invoke(this, new ColumnActionEventArgs(new GridEXColumn(e.ColumnIndex, grid.Columns[e.ColumnIndex].Name)));
            grid.DataError += (s, e) => { };
            // A drop-down column stores the item's value and shows its display column.
            grid.CellFormatting += (s, e) =>
            {
                DataRow item = DropDownItem(e.ColumnIndex, row => Equals(row[0], e.Value));
                if (item != null)
                {
                    e.Value = item[1];
                    e.FormattingApplied = true;
                }
            };
            // Mono's drop-down editor keeps the item picked in another cell: it starts on the cell's own item.
            grid.EditingControlShowing += (s, e) =>
            {
                if (e.Control is ComboBox list)
                    list.SelectedIndex = list.FindStringExact(grid.CurrentCell.FormattedValue?.ToString());
            };
            // Mono's grid stores the picked item's text (it raises no CellParsing): the item's value takes its place.
            grid.CellValueChanged += (s, e) =>
            {
                DataGridViewCell cell = grid.Rows[e.RowIndex].Cells[e.ColumnIndex];
                DataRow item = DropDownItem(e.ColumnIndex, row => Equals(row[1]?.ToString(), cell.Value?.ToString()));
                if (item != null)
                    cell.Value = item[0];
            };
        }

        public event EventHandler SelectionChanged;
        public event ColumnActionEventHandler CellEdited;

        public object DataSource { get; set; }
        public GridEXLayout DesignTimeLayout { get; set; }
        public InheritableBoolean AllowEdit { get; set; }
        public bool ColumnAutoResize { get; set; }
        /// <summary>
        /// FilterMode, FocusCellDisplayMode, GroupByBoxVisible, HideSelection and SelectionMode are
        /// only stored, so no filter row or group-by box appears as it would in Janus. Of these
        /// settings, EndInit reads only AllowEdit, ColumnAutoResize and BoundMode.
        /// </summary>
        public FilterMode FilterMode { get; set; }
        public FocusCellDisplayMode FocusCellDisplayMode { get; set; }
        public bool GroupByBoxVisible { get; set; }
        public HideSelection HideSelection { get; set; }
        public BoundMode BoundMode { get; set; }
        public SelectionMode SelectionMode { get; set; }
        public GridEXSelectedItemCollection SelectedItems { get; }
        public Dictionary<string, GridEXDropDown> DropDowns { get; } = new Dictionary<string, GridEXDropDown>();

        public GridEXRow CurrentRow => grid.CurrentRow == null ? null : GetDataRows()[grid.CurrentRow.Index];

        internal GridEXRow SelectedRow => selectedIndex < 0 ? null : GetDataRows().ElementAtOrDefault(selectedIndex);

        public void BeginInit()
        {
        }

        /// <summary>Builds the columns and drop-downs of the layout and binds the grid.</summary>
        public void EndInit()
        {
            foreach (string[] field in DesignTimeLayout.LayoutString.Split('\n').Select(line => line.Trim().Split('|')).Where(f => f.Length > 2))
            {
                if (field[0] == "DropDown")
                {
                    var table = new DataTable();
                    table.Columns.Add(field[2], typeof(object));
                    table.Columns.Add(field[3], typeof(object));
                    DropDowns.Add(field[1], new GridEXDropDown(table));
                    continue;
                }
                DataGridViewColumn column;
                if (field[2] == "CheckBox")
                    column = new DataGridViewCheckBoxColumn();
                else if (field[2].StartsWith("DropDown:"))
                {
                    DataTable list = DropDowns[field[2].Substring("DropDown:".Length)].Table;
                    column = new DataGridViewComboBoxColumn { DataSource = list, ValueMember = list.Columns[0].ColumnName, DisplayMember = list.Columns[1].ColumnName };
                }
                else
                    column = new DataGridViewTextBoxColumn();
                column.Name = column.DataPropertyName = field[0];
                column.HeaderText = field[1];
                column.Visible = field[2] != "Hidden";
                column.ReadOnly = field[2] == "Label";
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
                if (field.Length > 3)
                    column.DefaultCellStyle.Format = field[3];
                grid.Columns.Add(column);
                items.Columns.Add(field[0], field[2] == "CheckBox" ? typeof(bool) : typeof(object));
            }
            grid.ReadOnly = AllowEdit == InheritableBoolean.False;
            if (ColumnAutoResize)
                grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.DataSource = BoundMode == BoundMode.Unbound ? items : DataSource;
        }

        public GridEXRow[] GetDataRows()
        {
            if (BoundMode == BoundMode.Unbound)
                return RowsOf(items);
            return ((IEnumerable)DataSource).Cast<object>().Select((item, index) => new GridEXRow(item, index)).ToArray();
        }

        public void Refetch()
        {
            (DataSource as BindingSource)?.ResetBindings(false);
            ShowSelection();
        }

        public void MoveTo(GridEXRow row)
        {
            Select(row.RowIndex);
        }

        public void ClearItems()
        {
            items.Rows.Clear();
        }

        public GridEXRow AddItem()
        {
            return AddRow(items);
        }

        internal void Select(int index)
        {
            bool changed = index != selectedIndex;
            selectedIndex = index;
            ShowSelection();
            if (changed)
                SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        private void ShowSelection()
        {
            grid.ClearSelection();
            if (selectedIndex >= 0 && selectedIndex < grid.Rows.Count)
                grid.Rows[selectedIndex].Selected = true;
        }

        private DataRow DropDownItem(int column, Func<DataRow, bool> match)
        {
            var list = (grid.Columns[column] as DataGridViewComboBoxColumn)?.DataSource as DataTable;
            return list?.Rows.Cast<DataRow>().FirstOrDefault(match);
        }

        internal static GridEXRow AddRow(DataTable table)
        {
            table.Rows.Add(table.NewRow());
            return new GridEXRow(table.Rows[table.Rows.Count - 1], table.Rows.Count - 1);
        }

        internal static GridEXRow[] RowsOf(DataTable table)
        {
            return table.Rows.Cast<DataRow>().Select((row, index) => new GridEXRow(row, index)).ToArray();
        }
    }
}
