/*
 * Draws a button entirely by hand. It shows either a spinning half-circle busy indicator or a
 * shaped background with text, an optional sub-menu image at the right and an optional overlay
 * image. The mouse enter, leave, down and up handlers only set IsMouseOver and IsMouseDown and
 * repaint. OnPaint reads these flags to choose the pressed, hover or normal colours. ButtonAction
 * is raised only through ExecuteButtonAction, and no mouse handler here raises it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DeskControlComponents
{
    public partial class DeskButton : UserControl
    {
        /// <summary>
        /// While enabled, OnPaint draws only the spinning arc instead of the button, and each tick
        /// turns it by ten degrees.
        /// </summary>
        private Timer CircleAnimationTimer = new Timer();
        /// <summary>
        /// Set by mouse down and cleared by mouse up and mouse leave; it selects the pressed
        /// colours only when ColorButtonDownEffect is on.
        /// </summary>
        private bool IsMouseDown = false;
        private bool IsMouseOver = false;
        /// <summary>
        /// Start of the spinning arc, always a multiple of 10 from 0 to 350.
        /// </summary>
        private int CircleAnimationStartAngle = 0;

        #region 
        private EnumTextType textType = EnumTextType.OneText;

        private ContentAlignment textOneAlign = ContentAlignment.MiddleCenter;
        private string textOne = "";
        private Point textOneMargin = new Point();

        private string textRight = "";
        /// <summary>
        /// Horizontal inset used for the left text, the sub-menu image, the right text and the
        /// TextMargin style of top and bottom lines.
        /// </summary>
        private int textMargin = 16;
        private Image subMenuImage = null;

        private EnumButtonShape shape = EnumButtonShape.Square;
        private HoverEffects hoverEffect = HoverEffects.None;
        /// <summary>
        /// Each brush here is paired with the colour next to it, and the colour setters replace
        /// both together so OnPaint can fill without building a brush.
        /// </summary>
        private Brush hoverBrush = new SolidBrush(Color.FromArgb(156, 195, 242));
        private Color hoverColor = Color.FromArgb(156, 195, 242);
        private Brush brushButtonUp = Brushes.White;
        private Color colorButtonUp = Color.White;
        private Brush brushButtonUpText = Brushes.Black;
        private Color colorButtonUpText = Color.Black;
        /// <summary>
        /// When false, pressing the button does not change its colours.
        /// </summary>
        private bool colorButtonDownEffect = false;
        private Brush brushButtonDown = Brushes.LightGray;
        private Color colorButtonDown = Color.LightGray;
        private Brush brushButtonDownText = Brushes.Black;
        private Color colorButtonDownText = Color.Black;
        private Image image = null;
        private bool imageVisible = false;
        /// <summary>
        /// Shared by the overlay image and the sub-menu image. The sub-menu image uses it when both
        /// sides are positive, and setting Image resets it to that image's size.
        /// </summary>
        private Size imageSize = new Size();
        private Point imageLocation = new Point();
        /// <summary>
        /// When true, ImageLocation is ignored and the overlay image is centred using ImageSize.
        /// </summary>
        private bool imageInCenter = false;
        private int circleAnimationLineWidth = 5;
        private int circleAnimationMargin = 10;
        private bool border = false;
        private int borderWidth = 2;
        private Color borderColor = Color.Black;
        /// <summary>
        /// Top and bottom separator lines, drawn only for the Square shape.
        /// </summary>
        private EnumLine lineTop = EnumLine.None;
        private EnumLine lineBottom = EnumLine.None;

        #endregion
        public EnumTextType TextType
        {
            get
            {
                return textType;
            }
            set
            {
                textType = value;
                base.Invalidate();
            }
        }
        public ContentAlignment TextOneAlign
        {
            get
            {
                return textOneAlign;
            }
            set
            {
                textOneAlign = value;
                base.Invalidate();
            }
        }
        public Point TextOneMargin
        {
            get
            {
                return textOneMargin;
            }
            set
            {
                textOneMargin = value;
                base.Invalidate();
            }
        }
        public string TextOne
        {
            get
            {
                return textOne;
            }
            set
            {
                textOne = value;
                base.Invalidate();
            }
        }
        public string TextRight
        {
            get
            {
                return textRight;
            }
            set
            {
                textRight = value;
                base.Invalidate();
            }
        }

        public int TextMargin
        {
            get
            {
                return textMargin;
            }
            set
            {
                textMargin = value;
                base.Invalidate();
            }
        }

        public Image SubMenuImage
        {
            get
            {
                return subMenuImage;
            }
            set
            {
                subMenuImage = value;
                base.Invalidate();
            }
        }

        public EnumButtonShape Shape
        {
            get
            {
                return shape;
            }
            set
            {
                shape = value;
                base.Invalidate();
            }
        }
        public HoverEffects HoverEffect
        {
            get
            {
                return hoverEffect;
            }
            set
            {
                // There is no repaint here; the new effect shows on the next paint.
                hoverEffect = value;
            }
        }
        public Color HoverColor
        {
            get
            {
                return hoverColor;
            }
            set
            {
                hoverColor = value;
                // The hover brush follows the colour. There is no repaint, so the change appears
                // on the next paint.
                hoverBrush = new SolidBrush(value);
            }
        }

        public Color ColorButtonUp
        {
            get
            {
                return colorButtonUp;
            }
            set
            {
                colorButtonUp = value;
                brushButtonUp = new SolidBrush(value);
                base.Invalidate();
            }
        }
        public Color ColorButtonUpText
        {
            get
            {
                return colorButtonUpText;
            }
            set
            {
                colorButtonUpText = value;
                brushButtonUpText = new SolidBrush(value);
                base.Invalidate();
            }
        }


        public bool ColorButtonDownEffect
        {
            get
            {
                return colorButtonDownEffect;
            }
            set
            {
                colorButtonDownEffect = value;
                base.Invalidate();
            }
        }
        public Color ColorButtonDown
        {
            get
            {
                return colorButtonDown;
            }
            set
            {
                colorButtonDown = value;
                // There is no repaint, but the pressed colour is only seen while the mouse is
                // down, and mouse down repaints anyway.
                brushButtonDown = new SolidBrush(value);
            }
        }
        public Color ColorButtonDownText
        {
            get
            {
                return colorButtonDownText;
            }
            set
            {
                colorButtonDownText = value;
                brushButtonDownText = new SolidBrush(value);
            }
        }
        public Image Image
        {
            get
            {
                return image;
            }
            set
            {
                image = value;
                // This also overwrites ImageSize, which the sub-menu image reads too, so set
                // ImageSize after Image.
                imageSize.Width = value == null ? 0 : value.Width;
                imageSize.Height = value == null ? 0 : value.Height;
                base.Invalidate();
            }
        }

        public bool ImageVisible
        {
            get
            {
                return imageVisible;
            }
            set
            {
                imageVisible = value;
                base.Invalidate();
            }
        }

        public Size ImageSize
        {
            get
            {
                return imageSize;
            }
            set
            {
                imageSize = value;
                base.Invalidate();
            }
        }

        public Point ImageLocation
        {
            get
            {
                return imageLocation;
            }
            set
            {
                imageLocation = value;
                base.Invalidate();
            }
        }

        public bool ImageInCenter
        {
            get
            {
                return imageInCenter;
            }
            set
            {
                imageInCenter = value;
                base.Invalidate();
            }
        }

        public bool CircleAnimationOn
        {
            get
            {
                return CircleAnimationTimer.Enabled;
            }
            set
            {
                CircleAnimationTimer.Enabled = value;
                // Starting or stopping switches OnPaint between the spinner and the normal button,
                // so a repaint is needed.
                base.Invalidate();
            }
        }

        public int CircleAnimationLineWidth
        {
            get
            {
                return circleAnimationLineWidth;
            }
            set
            {
                circleAnimationLineWidth = value;
                base.Invalidate();
            }
        }
        public int CircleAnimationMargin
        {
            get
            {
                return circleAnimationMargin;
            }
            set
            {
                circleAnimationMargin = value;
                base.Invalidate();
            }
        }


        public int CircleAnimationSpeed
        {
            get
            {
                return CircleAnimationTimer.Interval;
            }
            set
            {
                // Milliseconds per ten-degree step; 36 ticks make one full turn.
                CircleAnimationTimer.Interval = value;
            }
        }


        public bool Border
        {
            get
            {
                return border;
            }
            set
            {
                border = value;
                base.Invalidate();
            }
        }

        public int BorderWidth
        {
            get
            {
                return borderWidth;
            }
            set
            {
                borderWidth = value;
                base.Invalidate();
            }
        }

        public Color BorderColor
        {
            get
            {
                return borderColor;
            }
            set
            {
                borderColor = value;
                base.Invalidate();
            }
        }

        public EnumLine LineTop
        {
            get
            {
                return lineTop;
            }
            set
            {
                lineTop = value;
                base.Invalidate();
            }
        }

        public EnumLine LineBottom
        {
            get
            {
                return lineBottom;
            }
            set
            {
                lineBottom = value;
                base.Invalidate();
            }
        }
        public event EventHandler ButtonAction;

        public void ExecuteButtonAction()
        {
            // Passes null event data, so handlers must not read e; nothing in this control calls
            // it on a click.
            ButtonAction?.Invoke(this, null);
        }

        public DeskButton()
        {
            InitializeComponent();
            this.DoubleBuffered = true;
            CircleAnimationTimer.Tick += new System.EventHandler(this.CircleAnimationTimer_Tick);
            // These handlers only keep the hover and press flags; painting does the rest.
            this.MouseDown += DeskButton_MouseDown;
            this.MouseUp += DeskButton_MouseUp;
            this.MouseEnter += DeskButton_MouseEnter;
            this.MouseLeave += DeskButton_MouseLeave;
        }

        private void DeskButton_MouseLeave(object sender, EventArgs e)
        {
            IsMouseOver = false;
            // Clearing the press flag here drops the pressed look when the pointer leaves, even if
            // the button is still held.
            IsMouseDown = false;
            base.Invalidate();
        }
        private void DeskButton_MouseEnter(object? sender, EventArgs e)
        {
            IsMouseOver = true;
            base.Invalidate();
        }

        private void DeskButton_MouseUp(object sender, MouseEventArgs e)
        {
            IsMouseDown = false;
            base.Invalidate();
        }

        private void DeskButton_MouseDown(object sender, MouseEventArgs e)
        {
            IsMouseDown = true;
            base.Invalidate();
        }

        private void CircleAnimationTimer_Tick(object? sender, EventArgs e)
        {
            CircleAnimationStartAngle += 10;
            if (CircleAnimationStartAngle == 360)
            {
                CircleAnimationStartAngle = 0;
            }
            base.Invalidate();
            // Update paints the invalidated area at once instead of waiting for the next paint
            // message.
            base.Update();
        }
        /// <summary>
        /// Soft shapes round one or both ends with half circles; the suffix names the rounded end,
        /// and SoftSquare rounds both ends.
        /// </summary>
        public enum EnumButtonShape
        {
            Square,
            SoftSquare,
            SoftLeft,
            SoftRight,
            SoftUp,
            SoftDown,
        }
        /// <summary>
        /// None draws no line, Full spans the whole width, and TextMargin starts the line at
        /// TextMargin.
        /// </summary>
        public enum EnumLine
        {
            None,
            Full,
            TextMargin,
        }
        public enum EnumTextType
        {
            OneText,
            LeftAndRightTexts,

        }
        /// <summary>
        /// Color fills with HoverColor; Highlight brightens or darkens ColorButtonUp by a tenth.
        /// </summary>
        public enum HoverEffects
        {
            None,
            Color,
            Highlight,
        }
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            Graphics graphics = pe.Graphics;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;

            int w = this.Width;
            int h = this.Height;

           
            // The spinner replaces the whole button: a white disc with a black 180-degree arc
            // inset by CircleAnimationMargin on each side. Shape, texts and images are not drawn.
            if (CircleAnimationOn)
            {
                graphics.FillPie(Brushes.White, 0, 0, w - 1, h - 1, 0, 360);
                using Pen circlePen = new Pen(Color.Black, circleAnimationLineWidth);
                int X, Y;
                X = Y = this.circleAnimationMargin;
                Rectangle circle = new Rectangle(X, Y, w - X * 2, h - Y * 2);
                graphics.DrawArc(circlePen, circle, this.CircleAnimationStartAngle, 180);
            }
            else
            {
                Brush buttonBackground = Brushes.White;
                Brush buttonTextBrush = Brushes.Black;

                // The pressed colours take priority over hover; without ColorButtonDownEffect, a
                // press looks the same as hover or normal.
                if (IsMouseDown && colorButtonDownEffect)
                {
                    buttonBackground = brushButtonDown;
                    buttonTextBrush = brushButtonDownText;
                }
                else
                {

                    buttonBackground = brushButtonUp;

                    if (IsMouseOver)
                    {
                        switch (hoverEffect)
                        {
                            case HoverEffects.None:
                                break;
                            case HoverEffects.Color:
                                buttonBackground = hoverBrush;
                                break;
                            case HoverEffects.Highlight:
                                // Highlight adds a tenth of each channel, e.g. (200,100,50)
                                // becomes (220,110,55). If any channel would pass 255, as white's
                                // 255 + 25 does, all three are reduced by a tenth instead, so
                                // white becomes (230,230,230).
                                if (colorButtonUp.R + (colorButtonUp.R / 10) > 255 ||
                                    colorButtonUp.G + (colorButtonUp.G / 10) > 255 ||
                                    colorButtonUp.B + (colorButtonUp.B / 10) > 255)
                                {
                                    buttonBackground = new SolidBrush(Color.FromArgb(colorButtonUp.R - (colorButtonUp.R / 10),
                                        colorButtonUp.G - (colorButtonUp.G / 10),
                                        colorButtonUp.B - (colorButtonUp.B / 10)));

                                }
                                else
                                {
                                    buttonBackground = new SolidBrush(Color.FromArgb(colorButtonUp.R + (colorButtonUp.R / 10),
                                        colorButtonUp.G + (colorButtonUp.G / 10),
                                        colorButtonUp.B + (colorButtonUp.B / 10)));
                                }
                                break;
                        }
                    }
                    buttonTextBrush = brushButtonUpText;
                }

                // GDI+ angles start at the right and run clockwise. A pie from 90 sweeping 180 is
                // the left half, from 270 the right half, from 180 the top half and from 0 the
                // bottom half.
                switch (shape)
                {

                    case EnumButtonShape.Square:
                        // HighQuality stays in force for the text and images drawn later in this
                        // paint.
                        graphics.SmoothingMode = SmoothingMode.HighQuality;
                        graphics.FillRectangle(buttonBackground, 0, 0, w, h);
                        if (border)
                        {
                            using Pen borderPen = new Pen(borderColor, borderWidth);
                            // Width and height shrink by the pen width so the border stays inside
                            // the client area.
                            graphics.DrawRectangle(borderPen, 0, 0, w - borderWidth, h - borderWidth);
                        }
                        // Separator lines use a lighter shade of ColorButtonUp so they show
                        // against the background.
                        Pen p1 = new Pen(ControlPaint.Light(colorButtonUp));
                        if (lineTop != EnumLine.None)
                        {
                            graphics.DrawLine(p1, lineTop == EnumLine.Full ? 0 : textMargin, 0, base.Width - 1, 0);
                        }
                        if (lineBottom != EnumLine.None)
                        {
                            graphics.DrawLine(p1, lineBottom == EnumLine.Full ? 0 : textMargin, base.Height - 1, base.Width - 1, base.Height - 1);
                        }
                        p1.Dispose();
                        break;


                    case EnumButtonShape.SoftSquare:
                        // A wide button becomes a stadium: half circles of diameter h at both
                        // ends, joined by a rectangle starting at h/2. A tall button is the same
                        // shape turned upright. A square one is a circle, the only Soft shape that
                        // gets a border.
                        if (w > h)
                        {
                            graphics.FillPie(buttonBackground, 0, 0, h, h - 1, 90, 180);
                            graphics.FillRectangle(buttonBackground, (h / 2) - 1, 0, w - h + 1, h - 1);
                            graphics.FillPie(buttonBackground, w - h - 1, 0, h, h - 1, 270, 180);
                        }
                        else if (h > w)
                        {
                            graphics.FillPie(buttonBackground, 0, 0, w - 1, w - 1, 180, 180);
                            graphics.FillRectangle(buttonBackground, 0, (w / 2) - 1, w - 1, h - w + 1);
                            graphics.FillPie(buttonBackground, 0, h - w - 1, w - 1, w, 0, 180);
                        }
                        else
                        {

                            graphics.FillEllipse(buttonBackground, 0, 0, w - 1, h - 1);
                            if (border)
                            {
                                using Pen borderPen = new Pen(borderColor, borderWidth);
                                graphics.DrawEllipse(borderPen, 0, 0, w - 1, h - 1);
                            }
                        }
                        break;

                    case EnumButtonShape.SoftUp:
                        // Only the top is rounded: a half circle as wide as the button, then a
                        // rectangle down from its middle.
                        graphics.FillPie(buttonBackground, 0, 0, w - 1, w - 1, 180, 180);
                        graphics.FillRectangle(buttonBackground, 0, (w / 2) - 1, w - 1, h);
                        break;


                    case EnumButtonShape.SoftDown:
                        // Mirror of SoftUp, with a square top and a half circle at the bottom.
                        graphics.FillPie(buttonBackground, 0, h - w - 1, w - 1, w, 0, 180);
                        graphics.FillRectangle(buttonBackground, 0, 0, w - 1, h - (w / 2));
                        break;


                    case EnumButtonShape.SoftLeft:
                        // The left end is a half circle of diameter h, and the rectangle runs from
                        // h/2 to the right edge.
                        graphics.FillPie(buttonBackground, 0, 0, h - 1, h - 1, 90, 180);
                        graphics.FillRectangle(buttonBackground, (h / 2) - 1, 0, w, h - 1);
                        break;


                    case EnumButtonShape.SoftRight:
                        // Mirror of SoftLeft, with the rounded end on the right.
                        graphics.FillPie(buttonBackground, w - h - 1, 0, h, h - 1, 270, 180);
                        graphics.FillRectangle(buttonBackground, 0, 0, w - (h / 2), h - 1);
                        break;
                }
                // Only the Highlight brush is made for this paint; the colour setters keep the
                // others.
                if (buttonBackground != brushButtonUp && buttonBackground != brushButtonDown && buttonBackground != hoverBrush)
                {
                    buttonBackground.Dispose();
                }


                if (textType == EnumTextType.OneText)
                {
                    //it will paint the text according to the location on the button
                    if (textOne.Length > 0)
                    {
                        // The measured size is truncated to whole pixels before alignment.
                        var textSize = graphics.MeasureString(textOne, this.Font);
                        int w1 = (int)textSize.Width;
                        int h1 = (int)textSize.Height;
                        int X = 0;
                        int Y = 0;
                        // Each alignment places the measured text inside the control, e.g. width
                        // 100 and text width 40 give X 30 for the Center cases and 60 for the
                        // Right cases. TextOneMargin is then added as an offset.
                        switch (textOneAlign)
                        {
                            case ContentAlignment.TopLeft:
                                break;
                            case ContentAlignment.TopCenter:
                                X = (base.Width - w1) / 2;
                                break;
                            case ContentAlignment.TopRight:
                                X = base.Width - w1;
                                break;
                            case ContentAlignment.MiddleLeft:
                                Y = (base.Height - h1) / 2;
                                break;
                            case ContentAlignment.MiddleCenter:
                                X = (base.Width - w1) / 2;
                                Y = (base.Height - h1) / 2;
                                break;
                            case ContentAlignment.MiddleRight:
                                X = base.Width - w1;
                                Y = (base.Height - h1) / 2;
                                break;
                            case ContentAlignment.BottomLeft:
                                Y = base.Height - h1;
                                break;
                            case ContentAlignment.BottomCenter:
                                X = (base.Width - w1) / 2;
                                Y = base.Height - h1;
                                break;
                            case ContentAlignment.BottomRight:
                                X = base.Width - w1;
                                Y = base.Height - h1;

                                break;
                            default:
                                break;
                        }
                        X += textOneMargin.X;
                        Y += textOneMargin.Y;
                        graphics.DrawString(textOne, this.Font, buttonTextBrush, X, Y);

                    }


                }


                else  //Left for the button title, Right for the ">" 

                {

                    if (textOne.Length > 0)
                    {
                        // The left text starts at TextMargin and is centred vertically.
                        graphics.DrawString(textOne, this.Font, buttonTextBrush, textMargin, TextYCenter(graphics, this.Font, textOne, base.Height));
                    }
                    // x is the space kept free at the right edge; it grows by the image width plus
                    // another margin when there is a sub-menu image.
                    int x = textMargin;
                    if (subMenuImage != null)
                    {
                        int imageWidth = subMenuImage.Width;
                        int imageHeight = subMenuImage.Height;
                        if (imageSize.Width > 0 && imageSize.Height > 0)
                        {
                            imageWidth = imageSize.Width;
                            imageHeight = imageSize.Height;
                        }
                        x += imageWidth + textMargin;
                        // The image sits TextMargin from the right edge and is centred vertically.
                        // For width 200, margin 16 and a 16-wide image, it is drawn at 168 and x
                        // becomes 48.
                        graphics.DrawImage(subMenuImage, base.Width - (imageWidth + textMargin), (base.Height - imageHeight) / 2, imageWidth, imageHeight);
                    }

                    if (textRight.Length > 0)
                    {

                        // The right text ends x pixels from the right edge. With x 48 and a
                        // 30-wide text it starts at 200 - 78 = 122 and ends 16 pixels before the
                        // image.
                        graphics.DrawString(textRight, this.Font, buttonTextBrush, base.Width - (TextWidth(graphics, this.Font, textRight) + x), TextYCenter(graphics, this.Font, textRight, base.Height));

                    }
                }


                //background image
                if (image != null && imageVisible)
                {
                    // Drawn last, so it lies over the background and the text.
                    float imageActualX = imageLocation.X;
                    float imageActualY = imageLocation.Y;
                    float imageActualWidth = imageSize.Width;
                    float imageActualHeight = imageSize.Height;
                    if (ImageInCenter)
                    {
                        imageActualX = (w - imageActualWidth) / 2;
                        imageActualY = (h - imageActualHeight) / 2;
                    }
                    graphics.DrawImage(image, imageActualX, imageActualY, imageActualWidth, imageActualHeight);
                }
            }
        }

        public int TextWidth(Graphics g, Font font, string text)
        {
            // Width of the text in whole pixels, truncated.
            return (int)(g.MeasureString(text, font).Width);
        }
        public int TextHeight(Graphics g, Font font, string text)
        {
            return (int)(g.MeasureString(text, font).Height);
        }
        public int TextYCenter(Graphics g, Font font, string text, int rectHeight)
        {
            int yText = (int)(g.MeasureString(text, font).Height);
            // Top offset that centres one line of text, e.g. height 40 and text height 15 give (40
            // - 15) / 2 = 12.
            return (rectHeight - yText) / 2;
        }

    }

}
