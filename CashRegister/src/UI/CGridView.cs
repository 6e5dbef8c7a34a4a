/*
 * The program's read-only list grid: a DataGridView drawn double-buffered. ReadOnlyList makes one
 * filling its parent, with whole-row selection and the given read-only columns over the data source.
 */
using System.Windows.Forms;

namespace CashRegister.UI
{
    public class CGridView : DataGridView
    {
        public CGridView()
        {
            DoubleBuffered = true;
        }

        public static CGridView ReadOnlyList(object dataSource, params DataGridViewColumn[] columns)
        {
            var grid = new CGridView
            {
                Dock = DockStyle.Fill, AutoGenerateColumns = false, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                MultiSelect = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            grid.Columns.AddRange(columns);
            grid.DataSource = dataSource;
            return grid;
        }

        public static DataGridViewTextBoxColumn Column(string prop, string header, string format = null)
        {
            var c = new DataGridViewTextBoxColumn { DataPropertyName = prop, HeaderText = header, ReadOnly = true };
            if (format != null) c.DefaultCellStyle.Format = format;
            return c;
        }
    }
}
