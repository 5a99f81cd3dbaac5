/*
 * Draws a filled circle with an optional image and a ring that turns into a spinning 270-degree
 * arc while a timer runs. Each timer tick moves the start angle on by ten degrees and asks for a
 * repaint. OnPaint then rebuilds the gradient pen from that angle, so the shading turns with the
 * arc. Property setters store their value and invalidate, and PenWidth, PenColor and CircleColor
 * also call UpdatePen first. OnPaint needs the pen to exist before the first paint, and the
 * constructor builds it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DeskControlComponents
{
    public partial class DeskAnimationCircle : UserControl
    {
        /// <summary>
        /// Drives the animation: its Enabled state is AnimationRunning and its Interval is
        /// AnimationSpeed.
        /// </summary>
        private Timer AnimationTimer = new Timer();
        /// <summary>
        /// Degrees where the arc starts. Only the tick handler changes it, so it is always a
        /// multiple of 10 from 0 to 350.
        /// </summary>
        private int circleAnimationStartAngle;
        private int penWidth = 4;
        private Color penColor = Color.White;
        /// <summary>
        /// Replaced by UpdatePen, which disposes the old pen first; OnPaint draws both the spinning
        /// arc and the still ring with it.
        /// </summary>
        private Pen circlePen;

        private Image image = null;
        private bool imageVisible = false;
        /// <summary>
        /// Size the image is drawn at in the UseLocationAndSize and Centered modes; setting Image
        /// resets it to the image's own size.
        /// </summary>
        private Size imageSize = new Size();
        private Point imageLocation = new Point();
        private EnumImageDrawing imageDrawing = EnumImageDrawing.UseLocationAndSize;
        private Color circleColor = Color.White;
        /// <summary>
        /// Inset in pixels from each edge to the ring's bounding box; a 100x100 control with margin
        /// 10 gives a ring box at (10,10) of 80x80.
        /// </summary>
        private int circleMargin = 10;

        public bool AnimationRunning
        {
            get
            {
                return AnimationTimer.Enabled;
            }
            set
            {
                AnimationTimer.Enabled = value;
                // The repaint switches OnPaint between the turning arc and the full still ring.
                base.Invalidate();
            }
        }
        /// <summary>
        /// Rebuilds circlePen with a gradient from black to PenColor whose direction follows
        /// circleAnimationStartAngle, so the arc's shading turns with it. The gradient rectangle is
        /// one pixel larger than the control in each direction.
        /// </summary>
        private void UpdatePen()
        {
            using (var brush = new LinearGradientBrush(
                        new Rectangle(0, 0, this.Width + 1, this.Height + 1),
                        Color.Black,
                        penColor,
                        circleAnimationStartAngle))
            {
                // On the first call from the constructor there is no pen yet; later calls release
                // the old pen so only one is alive.
                circlePen?.Dispose();
                circlePen = new Pen(brush, penWidth);
            }

        }
        public int PenWidth
        {
            get
            {
                return penWidth;
            }
            set
            {
                penWidth = value;
                UpdatePen();
                base.Invalidate();
            }
        }

        public Color PenColor
        {
            get
            {
                return penColor;
            }
            set
            {
                penColor = value;
                UpdatePen();
                base.Invalidate();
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
                // A null image gives a 0x0 size. Because this overwrites ImageSize, a custom
                // ImageSize must be set after Image.
                image = value;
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

        public EnumImageDrawing ImageDrawing
        {
            get
            {
                return imageDrawing;
            }
            set
            {
                imageDrawing = value;
                base.Invalidate();
            }
        }

        public Color CircleColor
        {
            get
            {
                return circleColor;
            }
            set
            {
                circleColor = value;
                UpdatePen();
                base.Invalidate();
            }
        }

        public int AnimationSpeed
        {
            get
            {
                // Milliseconds between ticks; 36 ticks make one turn, so 50 ms gives 1.8 s per
                // revolution.
                return AnimationTimer.Interval;
            }
            set
            {
                AnimationTimer.Interval = value;
            }
        }
        public int CircleMargin
        {
            get
            {
                return circleMargin;
            }
            set
            {
                // There is no repaint here; the new margin shows at the next paint.
                circleMargin = value;
            }
        }
        public DeskAnimationCircle()
        {
            InitializeComponent();
            // Double buffering keeps the repaint on every tick from flickering.
            base.DoubleBuffered = true;
            // OnPaint draws with circlePen, so the pen is built here before the control can paint.
            UpdatePen();
            AnimationTimer.Tick += new EventHandler(this.AnimationTimer_Tick);
        }
        ~DeskAnimationCircle()
        {
            AnimationTimer.Enabled = false;
            AnimationTimer.Dispose();
        }
        private void AnimationTimer_Tick(object sender, EventArgs e)
        {
            // Ten degrees a tick; at 360 the angle wraps to 0, so it stays below one full turn.
            circleAnimationStartAngle += 10;
            if (circleAnimationStartAngle == 360)
            {
                circleAnimationStartAngle = 0;
            }
            base.Invalidate();
        }
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            Graphics graphics = pe.Graphics;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            int w = this.Width;
            int h = this.Height;


            using SolidBrush circleBrush = new SolidBrush(circleColor);
            // The disc fills the whole client area, and the image and ring are drawn over it.
            graphics.FillEllipse(circleBrush, 0, 0, w, h);
            if (image != null && imageVisible)
            {
                float x1 = imageLocation.X;
                float y1 = imageLocation.Y;
                float w1 = imageSize.Width;
                float h1 = imageSize.Height;
                // Centered keeps ImageSize but centres the image, e.g. a 40-wide image in a
                // 100-wide control starts at x 30. FillStretched ignores location and size and
                // fills the control. UseLocationAndSize keeps both.
                switch (imageDrawing)
                {
                    case EnumImageDrawing.Centered:
                        x1 = (w - w1) / 2.0f;
                        y1 = (h - h1) / 2.0f;
                        break;
                    case EnumImageDrawing.UseLocationAndSize:

                        break;
                    case EnumImageDrawing.FillStretched:
                        x1 = 0;
                        y1 = 0;
                        w1 = w;
                        h1 = h;
                        break;
                }
                graphics.DrawImage(image, x1, y1, w1, h1);
            }
            try
            {
                // A zero or negative width skips the ring entirely.
                if (this.PenWidth > 0)
                {
                    int X, Y;
                    X = Y = this.circleMargin;
                    Rectangle circle = new Rectangle(X, Y, w - X * 2, h - Y * 2);
                    if (this.AnimationRunning)
                    {
                        // Rebuilt on every running paint so the gradient direction matches the
                        // current start angle.
                        UpdatePen();
                        // Three quarters of a circle; the gap moves round as the start angle
                        // advances.
                        graphics.DrawArc(circlePen, circle, this.circleAnimationStartAngle, 270);
                    }
                    else
                    {
                        // When stopped, the whole ring is drawn with the pen from the last
                        // UpdatePen call.
                        graphics.DrawArc(circlePen, circle, 0, 360);
                    }
                }
            }
            catch (Exception)
            {
            }


        }

        /// <summary>
        /// Image placement modes read by OnPaint.
        /// </summary>
        public enum EnumImageDrawing
        {
            UseLocationAndSize,
            Centered,
            FillStretched,
        }
    }
}
