/*
 * Read-only grid column whose new cells are progress bar cells cloned from its template.
 */
using System.Windows.Forms;

namespace Nokia.CareSuite.PlugIns.MultiSoftwareUpdate.Controls
{
    internal sealed class DataGridViewProgressBarColumn : DataGridViewColumn
    {
        public DataGridViewProgressBarColumn()
        {
            this.CellTemplate = new DataGridViewProgressBarCell();
            this.ReadOnly = true;
        }
    }
}
