/*
 * Grid column whose cells are image buttons. Its three image properties read and write the cell
 * template, so values set here are copied into cells that the grid later clones from that
 * template. The CellTemplate override keeps the template of the button cell type, so the private
 * cast below holds.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Nokia.CareSuite.PlugIns.MultiSoftwareUpdate.Controls
{
    using Nokia.CareSuite.Configuration;

    internal class DataGridViewImageButtonColumn : DataGridViewColumn
    {
        /// <summary>
        /// Installs a fresh button cell as the template, so the image properties work straight
        /// after construction.
        /// </summary>
        public DataGridViewImageButtonColumn()
            : base(new DataGridViewImageButtonCell())
        {

        }

        /// <summary>
        /// Each image property forwards to the template only; setting it does not touch cells
        /// already in the grid's rows.
        /// </summary>
        public Image ButtonImageDisabled
        {
            get
            {
                if (this.ImageButtonCellTemplate == null)
                {
                    throw new InvalidOperationException("CellTemplate has to be set.");
                }

                return this.ImageButtonCellTemplate.ButtonImageDisabled;
            }

            set
            {
                this.ImageButtonCellTemplate.ButtonImageDisabled = value;
            }
        }

        public Image ButtonImageMouseOver
        {
            get
            {
                if (this.ImageButtonCellTemplate == null)
                {
                    throw new InvalidOperationException("CellTemplate has to be set.");
                }

                return this.ImageButtonCellTemplate.ButtonImageMouseOver;
            }

            set
            {
                this.ImageButtonCellTemplate.ButtonImageMouseOver = value;
            }
        }

        public Image ButtonImageNormal
        {
            get
            {
                if (this.ImageButtonCellTemplate == null)
                {
                    throw new InvalidOperationException("CellTemplate has to be set.");
                }

                return this.ImageButtonCellTemplate.ButtonImageNormal;
            }

            set
            {
                this.ImageButtonCellTemplate.ButtonImageNormal = value;
            }
        }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }

            set
            {
                // Rejects any other cell type, and null too, since a null value fails the type
                // test; this keeps the cast in ImageButtonCellTemplate valid.
                if (value is DataGridViewImageButtonCell)
                {
                    base.CellTemplate = value;
                }
                else
                {
                    throw new InvalidCastException("CellTemplate must be type of DataGridViewImageButtonCell");
                }
            }
        }

        /// <summary>
        /// Typed view of the template, used by the image properties.
        /// </summary>
        private DataGridViewImageButtonCell ImageButtonCellTemplate
        {
            get { return (DataGridViewImageButtonCell)this.CellTemplate; }
        }
    }
}
