/*
 * The program's read-only list grid: a DataGridView drawn double-buffered.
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
    }
}
