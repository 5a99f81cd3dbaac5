/*
 * Draws a single straight line through the centre of the control, vertical or horizontal as Shape
 * selects, using one cached pen. Setting the colour or width disposes the cached pen, builds a new
 * one from both current values and repaints. OnPaint builds the pen itself if no setter has run
 * yet, and the designer's Dispose releases it along with the control.
 */
using System.Drawing.Drawing2D;

namespace DeskControlComponents
{
    public partial class DeskShape : UserControl
    {
        public DeskShape()
        {
            this.InitializeComponent();
            this.DoubleBuffered = true;
        }
        #region Variable
        /// <summary>
        /// Defaults to VerticalLine, the enum's first member.
        /// </summary>
        EnumShape shape;
        Color shapePenColor = Color.Red;
        int shapePenWidth = 2;
        Pen? pen;
        #endregion
        #region Properties
        public EnumShape Shape
        {
            get { return this.shape; }
            set { this.shape = value; this.Invalidate(); }
        }
        public Color ShapePenColor
        {
            get { return this.shapePenColor; }
            set { this.shapePenColor = value; this.pen?.Dispose(); this.pen = new Pen(this.ShapePenColor, this.ShapePenWidth); this.Invalidate(); }
        }
        public int ShapePenWidth
        {
            get { return this.shapePenWidth; }
            set { this.shapePenWidth = value; this.pen?.Dispose(); this.pen = new Pen(this.ShapePenColor, this.ShapePenWidth); this.Invalidate(); }
        }
        #endregion
        #region Method


        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            Graphics g = pe.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;

            // Creating the pen here covers a control whose pen settings were never assigned; it
            // uses the defaults of red and width 2.
            if (this.pen == null) this.pen = new Pen(this.ShapePenColor, this.ShapePenWidth);

            switch (this.Shape)
            {
                case EnumShape.VerticalLine:
                    // Halving uses integer division, so a control 9 pixels wide draws its line at
                    // x=4.
                    g.DrawLine(this.pen, this.Width / 2, 0, this.Width / 2, this.Height);
                    break;
                case EnumShape.HorizontalLine:
                    g.DrawLine(this.pen, 0, this.Height / 2, this.Width, this.Height / 2);
                    break;
                default:
                    break;
            }

        }

        #endregion
        #region Enums
        public enum EnumShape
        {
            VerticalLine,
            HorizontalLine
        }
        #endregion
    }
}
