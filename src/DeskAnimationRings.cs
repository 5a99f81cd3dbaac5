/*
 * Draws a spinner of concentric rings that spread out from a centre dot and fade from white toward
 * the control's back colour. A timer tick moves the gap before the innermost ring and repaints, so
 * the rings seem to travel outward. On every paint, OnPaint rebuilds all rings from that gap and
 * from AnimationRings. The defaults are a 48x48 control ticking every 50 ms.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DeskControlComponents
{
    public partial class DeskAnimationRings : UserControl
    {
        
        private Timer AnimationTimer = new Timer();
        
        /// <summary>
        /// Used as a divisor: the spacing between rings is Width / AnimationRings.
        /// </summary>
        private int animationRings = 5;

        /// <summary>
        /// Distance from the centre dot to the first ring; the tick handler cycles it.
        /// </summary>
        int firstRingGap = 0;
        public DeskAnimationRings()
        {
            InitializeComponent();
            this.DoubleBuffered = true;
            this.Width = 48;
            this.Height = 48;
            this.AnimationTimer.Interval = 50;
            this.AnimationTimer.Tick += new System.EventHandler(AnimationTimer_Tick);
        }
        public bool AnimationRunning
        {
            get
            {
                return AnimationTimer.Enabled;
            }
            set
            {
                AnimationTimer.Enabled = value;
                base.Invalidate();
            }
        }
        
        public int AnimationSpeed
        {
            get
            {
                return this.AnimationTimer.Interval;
            }
            set
            {
                this.AnimationTimer.Interval = value;
                base.Invalidate();
            }
        }

        
        public int AnimationRings
        {
            get
            {
                return animationRings;
            }
            set
            {
                animationRings = value;
                base.Invalidate();
            }
        }
        private void AnimationTimer_Tick(object sender, EventArgs e)
        {
            firstRingGap += 1;
            // The gap before the first ring cycles from 1 to Width / AnimationRings, e.g. 48 / 5 = 9
            // gives 1 to 9. This makes the rings appear to move outward.
            if (firstRingGap > (base.Width / this.animationRings))
            {
                firstRingGap = 1;
            }
            this.Invalidate();
        }
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            Graphics graphics = pe.Graphics;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            int width = base.Width;
            int height = base.Height;
            using Pen centerPen = new Pen(Color.White);
            // A 2x2 dot at the centre; the rings grow outward from this same rectangle.
            Rectangle rectangle = new Rectangle((width / 2) - 1, (height / 2) - 1, 2, 2);
            graphics.DrawEllipse(centerPen, rectangle);
            // Change per pixel from white toward BackColor, so a ring as wide as the control gets
            // BackColor and smaller rings are lighter. With a black background and width 48, a
            // 26-wide ring has red 255 - 138 = 117.
            float redStep = (float)(Color.White.R - base.BackColor.R) / width;
            float greenStep = (float)(Color.White.G - base.BackColor.G) / width;
            float blueStep = (float)(Color.White.B - base.BackColor.B) / width;
            int step = firstRingGap;
            // With width 48, 5 rings and a gap of 3, the box goes from X 23 to X 20 (width 8).
            // Steps of 9 then give X 11 (width 26) and X 2 (width 44), and X -7 ends the loop
            // without drawing.
            while (rectangle.X > 0)
            {
                rectangle.X -= step;
                rectangle.Y -= step;
                if ((rectangle.X > 0) && (rectangle.Y > 0))
                {
                    rectangle.Width += step * 2;
                    rectangle.Height += step * 2;
                    int ringWidth = rectangle.Width;
                    using Pen ringPen = new Pen(Color.FromArgb(255 - ((int)(redStep * ringWidth)), 255 - ((int)(greenStep * ringWidth)), 255 - ((int)(blueStep * ringWidth))));
                    graphics.DrawEllipse(ringPen, rectangle);
                    // After the first ring, every further ring uses the fixed spacing.
                    step = width / this.animationRings;
                }
            }
        }
    }
}
