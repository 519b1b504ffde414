/*
 * Image cell that acts as a button by swapping between normal, mouse-over and disabled images. The
 * Enabled flag and a hover flag, set on mouse enter and leave, decide which image
 * GetFormattedValue returns. Changes to either flag trigger a repaint of the cell through its
 * grid.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Nokia.CareSuite.PlugIns.MultiSoftwareUpdate.Controls
{
    using Nokia.CareSuite.MultiTools.Primitives;

    internal class DataGridViewImageButtonCell : DataGridViewImageCell
    {
        private bool enabled;
        private bool mouseOverCell;
        private Image disabled;
        private Image normal;

        /// <summary>
        /// The field starts false, so this assignment goes through the setter; the grid is not
        /// attached yet, so no repaint happens.
        /// </summary>
        public DataGridViewImageButtonCell()
        {
            this.Enabled = true;
        }

        public Image ButtonImageDisabled
        {
            get
            {
                return this.disabled;
            }

            set
            {
                // Repaints only when the cell is disabled, since only then is this image on
                // screen.
                if (this.disabled != value)
                {
                    this.disabled = value;

                    if (!this.enabled && this.DataGridView != null)
                    {
                        this.DataGridView.InvalidateCell(this);
                    }
                }
            }
        }

        /// <summary>
        /// Changing this image does not repaint the cell; it takes effect the next time the cell is
        /// painted while hovered.
        /// </summary>
        public Image ButtonImageMouseOver { get; set; }

        public Image ButtonImageNormal
        {
            get
            {
                return this.normal;
            }

            set
            {
                if (this.normal != value)
                {
                    this.normal = value;

                    // Repaints only when enabled, the state in which this image is shown.
                    if (this.enabled && this.DataGridView != null)
                    {
                        this.DataGridView.InvalidateCell(this);
                    }
                }
            }
        }

        public StatusEntry AdditionalInfo { get; set; }

        public bool Enabled
        {
            get
            {
                return this.enabled;
            }
            set
            {
                if (this.enabled != value)
                {
                    this.enabled = value;

                    if (this.DataGridView != null)
                    {
                        this.DataGridView.InvalidateCell(this);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the button images and the Enabled flag onto the clone, which the grid uses when
        /// it creates cells from a column template.
        /// </summary>
        public override object Clone()
        {
            DataGridViewImageButtonCell cell = (DataGridViewImageButtonCell)base.Clone();
            cell.ButtonImageDisabled = this.ButtonImageDisabled;
            cell.ButtonImageMouseOver = this.ButtonImageMouseOver;
            cell.ButtonImageNormal = this.ButtonImageNormal;
            cell.Enabled = this.Enabled;

            return cell;
        }

        protected override void OnMouseEnter(int rowIndex)
        {
            this.mouseOverCell = true;
            this.DataGridView.InvalidateCell(this);
        }

        protected override void OnMouseLeave(int rowIndex)
        {
            this.mouseOverCell = false;
            this.DataGridView.InvalidateCell(this);
        }

        /// <summary>
        /// Ignores the stored value: enabled cells show the mouse-over image while hovered and the
        /// normal image otherwise, disabled cells show the disabled image, and a null choice falls
        /// back to DefaultNewRowValue.
        /// </summary>
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            Image image;
            if (this.Enabled)
            {
                image = this.mouseOverCell ? this.ButtonImageMouseOver : this.ButtonImageNormal;
            }
            else
            {
                image = this.ButtonImageDisabled;
            }

            return image ?? this.DefaultNewRowValue;
        }
    }
}
