/*
 * Text cell that paints a horizontal progress bar with a centered message instead of its text.
 * Paint lets the base class draw the background and border, then RenderProgressBar draws a
 * three-part empty track and a fill scaled from the cell value on a 0 to 100 range, each part cut
 * from bitmap resources. The fill image depends on ProgressBarState, and setting that state or
 * Message repaints the cell when it belongs to a grid.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Nokia.CareSuite.PlugIns.MultiSoftwareUpdate.Controls
{
    internal sealed class DataGridViewProgressBarCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// Height in pixels of the track image; the fill is two pixels shorter because of the
        /// one-pixel padding.
        /// </summary>
        private const int ProgressBarHeight = 10;
        private const int ProgressMaxValue = 100;
        private const int HorizontalOffset = 3;

        /// <summary>
        /// Left and right track ends are 5 pixels wide; fill ends are 4 by 8 pixels, cut from the
        /// edges of the state image.
        /// </summary>
        private static readonly Size ProgressBarBackgroundCapSize = new Size(5, ProgressBarHeight);
        private static readonly Size ProgressBarCapSize = new Size(4, 8);
        /// <summary>
        /// One pixel on each side between track and fill; the track is drawn one pixel higher than
        /// the fill, so it surrounds the fill vertically.
        /// </summary>
        private static readonly Padding ProgressBarPadding = new Padding(1);

        private ProgressBarState state;
        private string message;

        /// <summary>
        /// Setting the state repaints even when the value is unchanged.
        /// </summary>
        public ProgressBarState ProgressBarState
        {
            get { return this.state; }
            set
            {
                this.state = value;

                if (this.DataGridView != null)
                {
                    this.DataGridView.InvalidateCell(this);
                }
            }
        }

        public string Message
        {
            get { return this.message; }
            set
            {
                this.message = value;

                if (this.DataGridView != null)
                {
                    this.DataGridView.InvalidateCell(this);
                }
            }
        }

        /// <summary>
        /// Chooses the bitmap for the fill by state; any value outside Completed, Faulted and
        /// Normal throws.
        /// </summary>
        private Image ProgressBarImage
        {
            get
            {
                switch (this.ProgressBarState)
                {
                    case ProgressBarState.Completed:
                        return Properties.Resources.ProgressBarItemCompleted;

                    case ProgressBarState.Faulted:
                        return Properties.Resources.ProgressBarItemFaulted;

                    case ProgressBarState.Normal:
                        return Properties.Resources.ProgressBarItemNormal;

                    default:
                        throw new InvalidOperationException("Invalid ProgressBar state value.");
                }
            }
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object orginalValue, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // Passes an empty formatted value so the base draws the background and border but no
            // text under the bar.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, orginalValue, string.Empty, errorText, cellStyle, advancedBorderStyle, paintParts);

            // The cell's inherited style carries the column's font from the grid; under Mono the
            // column's own InheritedStyle has no font.
            Font font = cellStyle.Font;
            using (Font smallFont = new Font(font.FontFamily, font.Size - 1f))
            {
                // Measured with the smaller font so the centering below matches what is drawn.
                Size messageSize = TextRenderer.MeasureText(graphics, this.Message, smallFont);

                // The cell value is read as a percentage; a null value converts to zero, which
                // draws the empty track only.
                RenderProgressBar(graphics, cellBounds, Convert.ToInt32(orginalValue, System.Globalization.CultureInfo.InvariantCulture));

                // Centers the text in the cell: for a 106 by 22 cell and a 40 by 12 text, it
                // starts 33 pixels right and 5 pixels down.
                PointF messageLocation = new PointF(cellBounds.X + (cellBounds.Width - messageSize.Width) / 2, cellBounds.Y + (cellBounds.Height - messageSize.Height) / 2);
                TextRenderer.DrawText(graphics, this.Message, smallFont, Point.Round(messageLocation), cellStyle.ForeColor);
            }
        }

        /// <summary>
        /// The vertical position here and in the other track parts is the fill top minus the top
        /// padding; for a cell 22 pixels high, the track starts 6 pixels down and the fill 7.
        /// </summary>
        private static void RenderProgressBarBackgroundLeftCap(Graphics graphics, Rectangle bounds)
        {
            Rectangle srcRectLeftProgressBarBackgroundCap = new Rectangle(0, 0, ProgressBarBackgroundCapSize.Width, ProgressBarBackgroundCapSize.Height);
            Rectangle destRectLeftProgressBarBackgroundCap = new Rectangle(
                bounds.Left + HorizontalOffset,
                (int)(bounds.Top + bounds.Height / 2.0 - ProgressBarCapSize.Height / 2.0 - ProgressBarPadding.Top),
                srcRectLeftProgressBarBackgroundCap.Width,
                srcRectLeftProgressBarBackgroundCap.Height);

            graphics.DrawImage(Properties.Resources.ProgressBarItemEmpty, destRectLeftProgressBarBackgroundCap, srcRectLeftProgressBarBackgroundCap, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// Stretches a one-pixel-wide column of the track image between the two ends; a 106-pixel
        /// cell gives a 90-pixel middle starting 8 pixels in.
        /// </summary>
        private static void RenderProgressBarBackgroundMiddle(Graphics graphics, Rectangle bounds)
        {
            Rectangle srcRectMiddleProgressBarBackground = new Rectangle(ProgressBarBackgroundCapSize.Width, 0, 1, ProgressBarHeight);
            Rectangle destRectMiddleProgressBarBackground = new Rectangle(
                bounds.Left + HorizontalOffset + ProgressBarBackgroundCapSize.Width,
                (int)(bounds.Top + bounds.Height / 2.0 - ProgressBarCapSize.Height / 2.0 - ProgressBarPadding.Top),
                bounds.Width - 2 * ProgressBarBackgroundCapSize.Width - (2 * HorizontalOffset),
                srcRectMiddleProgressBarBackground.Height);

            graphics.DrawImage(Properties.Resources.ProgressBarItemEmpty, destRectMiddleProgressBarBackground, srcRectMiddleProgressBarBackground, GraphicsUnit.Pixel);
        }

        private static void RenderProgressBarBackgroundRightCap(Graphics graphics, Rectangle bounds)
        {
            Rectangle srcRectRightProgressBarBackgroundCap = new Rectangle(
                Properties.Resources.ProgressBarItemNormal.Width - ProgressBarBackgroundCapSize.Width + 2,
                0,
                ProgressBarBackgroundCapSize.Width + 2,
                ProgressBarBackgroundCapSize.Height);

            Rectangle destRectRightProgressBarBackgroundCap = new Rectangle(
                bounds.Right - ProgressBarBackgroundCapSize.Width - (2 * HorizontalOffset),
                (int)(bounds.Top + bounds.Height / 2.0 - ProgressBarCapSize.Height / 2.0 - ProgressBarPadding.Top),
                srcRectRightProgressBarBackgroundCap.Width,
                srcRectRightProgressBarBackgroundCap.Height);

            graphics.DrawImage(Properties.Resources.ProgressBarItemEmpty, destRectRightProgressBarBackgroundCap, srcRectRightProgressBarBackgroundCap, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// Draws the whole track first and the fill on top; the fill length scales the value over
        /// the usable width, for example 50 in a 106-pixel cell gives (50/100)*99 = 49 pixels.
        /// </summary>
        private void RenderProgressBar(Graphics graphics, Rectangle cellBounds, int value)
        {
            RenderProgressBarBackgroundLeftCap(graphics, cellBounds);
            RenderProgressBarBackgroundMiddle(graphics, cellBounds);
            RenderProgressBarBackgroundRightCap(graphics, cellBounds);

            float width = cellBounds.Width - (2 * HorizontalOffset) - 1;
            value = (int)((value / (float)ProgressMaxValue) * width);

            RenderProgressBarLeftCap(graphics, cellBounds, value);
            RenderProgressBarMiddle(graphics, cellBounds, value);
            RenderProgressBarRightCap(graphics, cellBounds, value);
        }

        /// <summary>
        /// Draws nothing for a zero-length fill and clips the cap when the fill is shorter than its
        /// 4 pixels.
        /// </summary>
        private void RenderProgressBarLeftCap(Graphics graphics, Rectangle bounds, int width)
        {
            if (width <= 0)
            {
                return;
            }

            Rectangle srcRectLeftProgressBar = new Rectangle(0, 0, Math.Min(ProgressBarCapSize.Width, width), ProgressBarCapSize.Height);
            Rectangle destRectLeftProgressBar = new Rectangle(
                bounds.Left + ProgressBarPadding.Left + HorizontalOffset,
                (int)(bounds.Top + bounds.Height / 2.0 - ProgressBarCapSize.Height / 2.0),
                srcRectLeftProgressBar.Width,
                srcRectLeftProgressBar.Height);

            graphics.DrawImage(this.ProgressBarImage, destRectLeftProgressBar, srcRectLeftProgressBar, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// The middle covers what is left after the left cap and padding: 49 pixels leave 44,
        /// stretched from a one-pixel column of the state image.
        /// </summary>
        private void RenderProgressBarMiddle(Graphics graphics, Rectangle bounds, int width)
        {
            width = width - ProgressBarCapSize.Width - ProgressBarPadding.Left;

            if (width <= 0)
            {
                return;
            }

            Rectangle srcRectMiddleProgressBar = new Rectangle(ProgressBarCapSize.Width, 0, 1, ProgressBarHeight - ProgressBarPadding.Vertical);
            Rectangle destRectMiddleProgressBar = new Rectangle(
                bounds.Left + ProgressBarCapSize.Width + ProgressBarPadding.Left,
                (int)(bounds.Top + bounds.Height / 2.0 - ProgressBarCapSize.Height / 2.0),
                Math.Min(bounds.Width - ProgressBarPadding.Vertical - (2 * ProgressBarCapSize.Width), width),
                srcRectMiddleProgressBar.Height);

            graphics.DrawImage(this.ProgressBarImage, destRectMiddleProgressBar, srcRectMiddleProgressBar, GraphicsUnit.Pixel);
        }

        private void RenderProgressBarRightCap(Graphics graphics, Rectangle bounds, int width)
        {
            // The right cap appears only once the fill reaches within the cap width of the end of
            // the usable width, so a full bar draws the whole cap.
            width -= bounds.Width - (2 * HorizontalOffset) - 1 - ProgressBarCapSize.Width;

            // With a 106-pixel cell the threshold is 95, so a full fill of 99 draws the full
            // 4-pixel cap and 50 percent draws none.
            if (width <= 0)
            {
                return;
            }

            // Takes the cap from the right edge of the state image, clipped to how far the fill
            // passes the threshold.
            Rectangle srcRectRightProgressBar = new Rectangle(this.ProgressBarImage.Width - ProgressBarCapSize.Width, 0, Math.Min(ProgressBarCapSize.Width, width), ProgressBarCapSize.Height);
            Rectangle destRectRightProgressBar = new Rectangle(
                bounds.Right - ProgressBarPadding.Right - ProgressBarCapSize.Width,
                (int)(bounds.Top + bounds.Height / 2.0 - ProgressBarCapSize.Height / 2.0),
                srcRectRightProgressBar.Width,
                srcRectRightProgressBar.Height);

            graphics.DrawImage(this.ProgressBarImage, destRectRightProgressBar, srcRectRightProgressBar, GraphicsUnit.Pixel);
        }
    }
}
