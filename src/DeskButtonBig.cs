/*
 * Draws a flat, owner-painted button tile: a filled background, optional top and bottom separator
 * lines, two text blocks and up to two images, each placed by explicit location and size
 * properties rather than by layout. Most property setters store the value and call Invalidate, so
 * the next OnPaint redraws everything from the stored fields. Mouse enter and leave events toggle
 * a hover flag that OnPaint reads, together with the hover effect setting, to choose the
 * background brush. Each colour setter also builds a matching brush, so painting reuses it instead
 * of creating one on every paint.
 */
using System.Drawing.Drawing2D;

namespace DeskControlComponents
{
    public partial class DeskButtonBig : UserControl
    {
        /// <summary>
        /// Double buffering keeps the full-area fill and the layered text and images from
        /// flickering on repaint; the two mouse handlers are the only code that writes the hover
        /// flag.
        /// </summary>
        public DeskButtonBig()
        {
            this.InitializeComponent();
            this.DoubleBuffered = true;
            this.MouseEnter += new EventHandler(this.DeskButtonBig_MouseEnter);
            this.MouseLeave += new EventHandler(this.DeskButtonBig_MouseLeave);
        }
        #region Variables
        /// <summary>
        /// Read only by OnPaint; it is true between MouseEnter and MouseLeave.
        /// </summary>
        bool IsMouseOver = false;
        string text1 = "";
        Font text1Font = new Font(FontFamily.GenericSansSerif, 14);
        /// <summary>
        /// The text and image boxes start at the origin with zero size until their properties are
        /// set.
        /// </summary>
        Size text1Size;
        Point text1Location;
        /// <summary>
        /// Each colour field has a paired brush, and the colour setters update both so the two stay
        /// in step.
        /// </summary>
        Brush text1Brush = Brushes.White;
        Color text1Color = Color.White;
        string text2 = "";
        Font text2Font = new Font(FontFamily.GenericSansSerif, 13);
        Size text2Size;
        Point text2Location;
        Brush text2Brush = new SolidBrush(Color.FromArgb(185, 209, 234));
        Color text2Color = Color.FromArgb(185, 209, 234);
        Image? image1 = null;
        bool image1Visible = false;
        Image? image2 = null;
        bool image2Visible = false;
        Size imageSize;
        Point imageLocation;
        /// <summary>
        /// Defaults to None, the first enum member, so a new button shows no hover change.
        /// </summary>
        HoverEffects hoverEffect;
        Brush hoverBrush = new SolidBrush(Color.FromArgb(156, 195, 242));
        Color hoverColor = Color.FromArgb(156, 195, 242);
        Brush buttonBrush = Brushes.White;
        Color buttonColor = Color.White;
        EnumLine lineTop;
        EnumLine lineBottom;
        #endregion
        #region Properties
        public string Text1
        {
            get { return this.text1; }
            set { this.text1 = value; this.Invalidate(); }
        }
        public Font Text1Font
        {
            get { return this.text1Font; }
            set { this.text1Font = value; this.Invalidate(); }
        }
        public Size Text1Size
        {
            get { return this.text1Size; }
            set { this.text1Size = value; this.Invalidate(); }
        }
        public Point Text1Location
        {
            get { return this.text1Location; }
            set { this.text1Location = value; this.Invalidate(); }
        }
        public Color Text1Color
        {
            get { return this.text1Color; }
            set
            {
                this.text1Color = value;
                this.text1Brush = new SolidBrush(value);
                this.Invalidate();
            }
        }
        public string Text2
        {
            get { return this.text2; }
            set { this.text2 = value; this.Invalidate(); }
        }
        public Font Text2Font
        {
            get { return this.text2Font; }
            set { this.text2Font = value; this.Invalidate(); }
        }
        public Size Text2Size
        {
            get { return this.text2Size; }
            set { this.text2Size = value; this.Invalidate(); }
        }
        public Point Text2Location
        {
            get { return this.text2Location; }
            set { this.text2Location = value; this.Invalidate(); }
        }
        public Color Text2Color
        {
            get { return this.text2Color; }
            set
            {
                this.text2Color = value;
                this.text2Brush = new SolidBrush(value);
                this.Invalidate();
            }
        }
        public Image? Image1
        {
            get { return this.image1; }
            set { this.image1 = value; this.Invalidate(); }
        }
        public bool Image1Visible
        {
            get { return this.image1Visible; }
            set { this.image1Visible = value; this.Invalidate(); }
        }
        public Image? Image2
        {
            get { return this.image2; }
            set { this.image2 = value; this.Invalidate(); }
        }
        public bool Image2Visible
        {
            get { return this.image2Visible; }
            set { this.image2Visible = value; this.Invalidate(); }
        }
        public Size ImageSize
        {
            get { return this.imageSize; }
            set { this.imageSize = value; this.Invalidate(); }
        }
        public Point ImageLocation
        {
            get { return this.imageLocation; }
            set { this.imageLocation = value; this.Invalidate(); }
        }
        /// <summary>
        /// This setter does not call Invalidate; the value is read at the next paint, which
        /// MouseEnter and MouseLeave trigger.
        /// </summary>
        public HoverEffects HoverEffect
        {
            get { return this.hoverEffect; }
            set { this.hoverEffect = value; }
        }
        /// <summary>
        /// Also does not call Invalidate; the new hover brush is used from the next paint onward.
        /// </summary>
        public Color HoverColor
        {
            get { return this.hoverColor; }
            set
            {
                this.hoverColor = value;
                this.hoverBrush = new SolidBrush(value);
            }
        }
        public Color ButtonColor
        {
            get { return this.buttonColor; }
            set
            {
                this.buttonColor = value;
                this.buttonBrush = new SolidBrush(value);
                this.Invalidate();
            }
        }
        public EnumLine LineTop
        {
            get { return this.lineTop; }
            set { this.lineTop = value; this.Invalidate(); }
        }
        public EnumLine LineBottom
        {
            get { return this.lineBottom; }
            set { this.lineBottom = value; this.Invalidate(); }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Clears the hover flag and repaints, so the background goes back to ButtonColor.
        /// </summary>
        private void DeskButtonBig_MouseLeave(object? sender, EventArgs e)
        {
            this.IsMouseOver = false;
            this.Invalidate();
        }

        private void DeskButtonBig_MouseEnter(object? sender, EventArgs e)
        {
            this.IsMouseOver = true;
            this.Invalidate();
        }

        /// <summary>
        /// Paints in a fixed order (background, separator lines, Text1, Text2, Image1, Image2), so
        /// later items cover earlier ones where they overlap. Both images share ImageLocation and
        /// ImageSize, so when both are visible, Image2 covers Image1 wherever Image2 is opaque.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            Graphics g = pe.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;

            // Starts from the normal button brush; only a hover with Color or Highlight replaces
            // it, and HoverEffects.None keeps it.
            Brush backColorBrush = buttonBrush;

            if (IsMouseOver)
            {
                switch (hoverEffect)
                {
                    case HoverEffects.Color:
                        backColorBrush = hoverBrush;
                        break;
                    case HoverEffects.Highlight:
                        // Highlight brightens each channel by a tenth (integer division), but if
                        // any single channel would pass 255, all three are darkened by a tenth
                        // instead. Example: white (255,255,255) gives 255+25=280, so it becomes
                        // (230,230,230); (100,150,200) never overflows and becomes (110,165,220).
                        // The three-argument FromArgb makes the result fully opaque.
                        if (buttonColor.R + (buttonColor.R / 10) > 255 || buttonColor.G + (buttonColor.G / 10) > 255 || buttonColor.B + (buttonColor.B / 10) > 255)
                        {
                            backColorBrush = new SolidBrush(Color.FromArgb(buttonColor.R - (buttonColor.R / 10), buttonColor.G - (buttonColor.G / 10), buttonColor.B - (buttonColor.B / 10)));
                        }
                        else
                        {
                            backColorBrush = new SolidBrush(Color.FromArgb(buttonColor.R + (buttonColor.R / 10), buttonColor.G + (buttonColor.G / 10), buttonColor.B + (buttonColor.B / 10)));
                        }
                        break;
                }
            }

            // Fills the whole client area, so the control paints its own background every time.
            g.FillRectangle(backColorBrush, 0, 0, this.Width, this.Height);
            // Only the Highlight brush is made for this paint; the colour setters keep the
            // others.
            if (backColorBrush != buttonBrush && backColorBrush != hoverBrush) backColorBrush.Dispose();
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // The separator pen is a lighter shade of ButtonColor rather than of the hover brush,
            // so the lines keep the same colour while hovered; the using block disposes it after
            // both lines are drawn.
            using (Pen p = new Pen(ControlPaint.Light(this.buttonColor)))
            {
                if (lineTop != EnumLine.None)
                {
                    // TextMargin starts the line at x=16 and Full at x=0; both end at Width-1, the
                    // last pixel column.
                    int startX = lineTop == EnumLine.Full ? 0 : 16;
                    g.DrawLine(p, startX, 0, this.Width - 1, 0);
                }
                if (lineBottom != EnumLine.None)
                {
                    int startX = lineBottom == EnumLine.Full ? 0 : 16;
                    // Height-1 keeps the bottom line inside the client area.
                    g.DrawLine(p, startX, this.Height - 1, this.Width - 1, this.Height - 1);
                }
            }
            // Empty strings are skipped; each text is laid out inside the rectangle built from its
            // own location and size.
            if (this.text1.Length > 0)
            {
                g.DrawString(this.text1, this.text1Font, this.text1Brush, new Rectangle(this.text1Location, this.text1Size));
            }
            if (this.text2.Length > 0)
            {
                g.DrawString(this.text2, this.text2Font, this.text2Brush, new Rectangle(this.text2Location, this.text2Size));
            }
            // An image is drawn only when it is non-null and its visible flag is set, so clearing
            // the flag hides it without clearing the image.
            if (this.image1 != null && this.image1Visible)
            {
                g.DrawImage(this.image1, this.imageLocation.X, this.imageLocation.Y, this.imageSize.Width, this.imageSize.Height);
            }
            if (this.image2 != null && this.image2Visible)
            {
                g.DrawImage(this.image2, this.imageLocation.X, this.imageLocation.Y, this.imageSize.Width, this.imageSize.Height);
            }
        }

        #endregion
        #region Enums
        /// <summary>
        /// Selects whether LineTop and LineBottom draw nothing, a full-width line, or a line
        /// starting 16 pixels in.
        /// </summary>
        public enum EnumLine
        {
            None,
            Full,//full line
            TextMargin//only line with text left margin
        }
        public enum HoverEffects
        {
            None,
            Color,
            Highlight
        }
        #endregion
    }
}
