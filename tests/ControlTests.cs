/*
 * Checks how the desk controls draw by rendering each one off screen with DrawToBitmap, then
 * testing single pixel colours or the bounds of everything drawn over a known background. Hover
 * and press states are simulated by calling Control's protected mouse handlers through reflection.
 * Animations are checked by showing the control on a real form and pumping messages so its timer
 * ticks, then comparing against an earlier snapshot. Expected positions are worked out from
 * control sizes, margins and the text measurements the button reports itself.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DeskControlComponents;
using Xunit;

public class ControlTests
{
    /// <summary>
    /// Static drawing needs no form: the control paints at its current size into a bitmap of that
    /// size.
    /// </summary>
    static Bitmap Paint(Control c)
    {
        var bitmap = new Bitmap(c.Width, c.Height);
        c.DrawToBitmap(bitmap, new Rectangle(0, 0, c.Width, c.Height));
        return bitmap;
    }

    /// <summary>
    /// Only R, G and B are compared, because Color equality also compares names, so Color.Blue
    /// would not equal a pixel read back as 0,0,255.
    /// </summary>
    static void AssertColor(Color expected, Color actual) => Assert.Equal(Color.FromArgb(expected.R, expected.G, expected.B), Color.FromArgb(actual.R, actual.G, actual.B));

    // Raises a protected mouse handler, as Windows Forms does when the pointer moves or clicks.
    static void Raise(Control c, string method, EventArgs e) =>
        typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });

    /// <summary>
    /// A single left click at (5,5), shared by every test that presses the button.
    /// </summary>
    static readonly MouseEventArgs Left = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);

    // Bounds of every pixel that differs from the background.
    static Rectangle Ink(Bitmap b, Color background)
    {
        // Bounds start inverted so the first differing pixel sets them. If nothing differs, the
        // result has negative width, which the tests catch with their Width > 0 checks.
        int left = b.Width, top = b.Height, right = -1, bottom = -1;
        for (int y = 0; y < b.Height; y++)
            for (int x = 0; x < b.Width; x++)
                if (b.GetPixel(x, y).ToArgb() != background.ToArgb())
                {
                    left = Math.Min(left, x); top = Math.Min(top, y);
                    right = Math.Max(right, x); bottom = Math.Max(bottom, y);
                }
        // The right and bottom edges are exclusive, hence the +1: one differing pixel at (3,4)
        // gives the rectangle 3,4,1,1.
        return Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
    }

    /// <summary>
    /// b must be at least as large as a, because every pixel of a is looked up in b.
    /// </summary>
    static bool Same(Bitmap a, Bitmap b)
    {
        for (int y = 0; y < a.Height; y++)
            for (int x = 0; x < a.Width; x++)
                if (a.GetPixel(x, y) != b.GetPixel(x, y)) return false;
        return true;
    }

    // Shows the control on a form and lets its timer tick for a while.
    static Bitmap PaintAfterTicks(Control c, int milliseconds)
    {
        using (var form = new Form())
        {
            form.Controls.Add(c);
            form.Show();
            // A wall-clock loop is used because DoEvents lets the control's timer messages run,
            // and the short sleep keeps the loop from spinning. The control is disposed together
            // with the form, so it can't be used again after this call.
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            return Paint(c);
        }
    }

    /// <summary>
    /// A single-colour image lets a test find where it was drawn just by colour, even after it has
    /// been scaled to ImageSize.
    /// </summary>
    static Bitmap Solid(Color color)
    {
        var bitmap = new Bitmap(10, 10);
        using (var g = Graphics.FromImage(bitmap)) g.Clear(color);
        return bitmap;
    }

    [Fact]
    public void ButtonSquareFillsBordersAndDrawsSeparatorLines()
    {
        var up = Color.FromArgb(100, 0, 0);
        var button = new DeskButton { Width = 60, Height = 30, ColorButtonUp = up, Border = true, BorderColor = Color.Blue };
        var b = Paint(button);
        AssertColor(up, b.GetPixel(30, 15));
        AssertColor(Color.Blue, b.GetPixel(0, 15));
        AssertColor(Color.Blue, b.GetPixel(58, 15));

        // The top line spans the full width, while the bottom line starts at TextMargin 10. So x=8
        // still shows the fill and x=11 shows the lightened line.
        button = new DeskButton { Width = 60, Height = 30, ColorButtonUp = up, TextMargin = 10, LineTop = DeskButton.EnumLine.Full, LineBottom = DeskButton.EnumLine.TextMargin };
        b = Paint(button);
        var light = ControlPaint.Light(up);
        AssertColor(light, b.GetPixel(0, 0));
        AssertColor(up, b.GetPixel(8, 29));
        AssertColor(light, b.GetPixel(11, 29));
    }

    [Fact]
    public void ButtonSoftSquareRoundsItsEnds()
    {
        // With SoftSquare the corners show the black BackColor, but mid-height the red fill still
        // reaches x=2 and x=96.
        var button = new DeskButton { Width = 100, Height = 40, BackColor = Color.Black, ColorButtonUp = Color.Red, Shape = DeskButton.EnumButtonShape.SoftSquare };
        var b = Paint(button);
        AssertColor(Color.Black, b.GetPixel(1, 1));
        AssertColor(Color.Black, b.GetPixel(98, 38));
        AssertColor(Color.Red, b.GetPixel(2, 20));
        AssertColor(Color.Red, b.GetPixel(96, 20));
        AssertColor(Color.Red, b.GetPixel(50, 2));
    }

    [Fact]
    public void ButtonOneTextIsAlignedThenShiftedByItsMargin()
    {
        var button = new DeskButton { Width = 120, Height = 40, TextOne = "Open", TextOneAlign = ContentAlignment.TopLeft };
        var topLeft = Ink(Paint(button), Color.White);
        Assert.True(topLeft.Width > 0);

        // A margin moves the drawn text by exactly its own offset, here 5 right and 3 down.
        button.TextOneMargin = new Point(5, 3);
        var shifted = topLeft;
        shifted.Offset(5, 3);
        Assert.Equal(shifted, Ink(Paint(button), Color.White));

        button.TextOneMargin = new Point();
        button.TextOneAlign = ContentAlignment.BottomCenter;
        int w, h;
        using (var g = Graphics.FromImage(new Bitmap(1, 1)))
        {
            w = button.TextWidth(g, button.Font, "Open");
            h = button.TextHeight(g, button.Font, "Open");
        }
        var bottomCenter = topLeft;
        // BottomCenter moves the text by half the spare width and all the spare height. For
        // example, with w=30 the offset is (120-30)/2 = 45.
        bottomCenter.Offset((120 - w) / 2, 40 - h);
        Assert.Equal(bottomCenter, Ink(Paint(button), Color.White));
    }

    [Fact]
    public void ButtonLeftAndRightTextsKeepTheirMargins()
    {
        var button = new DeskButton { Width = 200, Height = 40, TextType = DeskButton.EnumTextType.LeftAndRightTexts, TextOne = "Right" };
        var left = Ink(Paint(button), Color.White);
        // The range allows for the gap between where the text is placed and its first inked pixel.
        Assert.InRange(left.Left, 16, 20);

        // The right text ends TextMargin before the right edge.
        button.TextOne = "";
        button.TextRight = "Right";
        int width;
        using (var g = Graphics.FromImage(new Bitmap(1, 1))) width = button.TextWidth(g, button.Font, "Right");
        var right = Ink(Paint(button), Color.White);
        // The 32 is twice a margin of 16. The left text starts 16 in and the right text ends 16
        // before the edge, so the glyph's own offset cancels out.
        Assert.Equal(left.Left + 200 - width - 32, right.Left);
        Assert.Equal(left.Top, right.Top);

        // The sub-menu image sits TextMargin from the right edge and the text moves left of it.
        button.SubMenuImage = Solid(Color.Red);
        var b = Paint(button);
        // The 10-pixel image covers x=174..183 and ends 16 from the right edge. The text then
        // moves 26 further left, the image width plus the margin.
        AssertColor(Color.Red, b.GetPixel(200 - 26, 20));
        AssertColor(Color.Red, b.GetPixel(200 - 17, 20));
        AssertColor(Color.White, b.GetPixel(200 - 15, 20));
        var withImage = Ink(b, Color.White);
        Assert.Equal(right.Left - 26, withImage.Left);
    }

    [Fact]
    public void ButtonHighlightLightensOrDarkensByATenth()
    {
        var button = new DeskButton { Width = 20, Height = 20, ColorButtonUp = Color.FromArgb(100, 120, 140), HoverEffect = DeskButton.HoverEffects.Highlight };
        Raise(button, "OnMouseEnter", EventArgs.Empty);
        // This darker colour is lightened by a tenth: 100,120,140 becomes 110,132,154.
        AssertColor(Color.FromArgb(110, 132, 154), Paint(button).GetPixel(10, 10));

        button.ColorButtonUp = Color.FromArgb(156, 195, 242);
        // This light colour is darkened by about a tenth instead, to 141,176,218.
        AssertColor(Color.FromArgb(141, 176, 218), Paint(button).GetPixel(10, 10));
    }

    [Fact]
    public void ButtonMouseStatesPickTheirColours()
    {
        var button = new DeskButton { Width = 20, Height = 20, HoverEffect = DeskButton.HoverEffects.Color, HoverColor = Color.Green, ColorButtonDown = Color.Blue };
        Raise(button, "OnMouseEnter", EventArgs.Empty);
        AssertColor(Color.Green, Paint(button).GetPixel(10, 10));

        Raise(button, "OnMouseDown", Left);
        // Pressing alone keeps the hover colour; ColorButtonDown only shows once
        // ColorButtonDownEffect is set.
        AssertColor(Color.Green, Paint(button).GetPixel(10, 10));
        button.ColorButtonDownEffect = true;
        AssertColor(Color.Blue, Paint(button).GetPixel(10, 10));
        Raise(button, "OnMouseUp", Left);
        AssertColor(Color.Green, Paint(button).GetPixel(10, 10));

        Raise(button, "OnMouseDown", Left);
        Raise(button, "OnMouseLeave", EventArgs.Empty);
        // Leaving while pressed drops both hover and press, back to the default white up colour.
        AssertColor(Color.White, Paint(button).GetPixel(10, 10));
    }

    [Fact]
    public void ButtonImageIsPlacedSizedCentredOrHidden()
    {
        var button = new DeskButton { Width = 100, Height = 40, Image = Solid(Color.Blue), ImageVisible = true, ImageLocation = new Point(5, 5), ImageSize = new Size(20, 20) };
        var b = Paint(button);
        // The image is scaled to 20x20 at (5,5), so it covers 5..24 and x=27 is outside it.
        AssertColor(Color.Blue, b.GetPixel(7, 7));
        AssertColor(Color.Blue, b.GetPixel(23, 23));
        AssertColor(Color.White, b.GetPixel(27, 27));

        button.ImageInCenter = true;
        b = Paint(button);
        AssertColor(Color.White, b.GetPixel(7, 7));
        // When centred, the 20x20 image starts at ((100-20)/2, (40-20)/2) = (40,10) and covers
        // 40..59 by 10..29.
        AssertColor(Color.Blue, b.GetPixel(42, 12));
        AssertColor(Color.Blue, b.GetPixel(58, 28));

        button.ImageVisible = false;
        AssertColor(Color.White, Paint(button).GetPixel(50, 20));
    }

    [Fact]
    public void ButtonBusySpinnerReplacesTheButtonAndTurns()
    {
        var button = new DeskButton { Width = 60, Height = 60, BackColor = Color.Black, ColorButtonUp = Color.Red, TextOne = "Busy", CircleAnimationSpeed = 20 };
        button.CircleAnimationOn = true;
        var before = Paint(button);
        // While busy, the fill and text are gone: white shows at the centre and the top of the
        // arc, and black at the bottom and the corner.
        AssertColor(Color.White, before.GetPixel(30, 30));
        AssertColor(Color.White, before.GetPixel(30, 12));
        AssertColor(Color.Black, before.GetPixel(30, 48));
        AssertColor(Color.Black, before.GetPixel(1, 1));

        // The spinner only moves while its timer runs, so it is painted on a live form.
        Assert.False(Same(before, PaintAfterTicks(button, 200)));
    }

    [Fact]
    public void ButtonActionReachesItsHandlerWithTheButton()
    {
        var button = new DeskButton();
        object sender = null;
        button.ButtonAction += (s, e) => sender = s;
        button.ExecuteButtonAction();
        Assert.Same(button, sender);
    }

    [Fact]
    public void ButtonBigDrawsTextsLinesImagesAndHighlight()
    {
        // Each text wraps inside its own rectangle.
        var big = new DeskButtonBig { Width = 100, Height = 110, ButtonColor = Color.FromArgb(0, 0, 120), Text1 = "Wrapped words", Text1Location = new Point(10, 5), Text1Size = new Size(80, 50) };
        var ink = Ink(Paint(big), Color.FromArgb(0, 0, 120));
        // Text1 wraps inside its own 80x50 rectangle and no ink falls outside it.
        Assert.True(ink.Width > 0 && new Rectangle(10, 5, 80, 50).Contains(ink), ink.ToString());

        big.Text1 = "";
        big.Text2 = "Wrapped words";
        big.Text2Location = new Point(10, 55);
        big.Text2Size = new Size(80, 50);
        ink = Ink(Paint(big), Color.FromArgb(0, 0, 120));
        Assert.True(ink.Width > 0 && new Rectangle(10, 55, 80, 50).Contains(ink), ink.ToString());

        big.Text2 = "";
        big.LineTop = DeskButtonBig.EnumLine.TextMargin;
        big.LineBottom = DeskButtonBig.EnumLine.Full;
        big.Image1 = Solid(Color.Red);
        big.Image1Visible = true;
        big.Image2 = Solid(Color.Green);
        big.Image2Visible = true;
        big.ImageLocation = new Point(40, 30);
        big.ImageSize = new Size(20, 20);
        var b = Paint(big);
        var light = ControlPaint.Light(Color.FromArgb(0, 0, 120));
        // With LineTop set to TextMargin, the top row is still the fill at x=14 but lightened at
        // x=17. LineBottom Full lightens the bottom row from x=0.
        AssertColor(Color.FromArgb(0, 0, 120), b.GetPixel(14, 0));
        AssertColor(light, b.GetPixel(17, 0));
        AssertColor(light, b.GetPixel(0, 109));
        // Both images share one location and size, and Image2 is drawn over Image1; hiding Image2
        // shows the red Image1 again.
        AssertColor(Color.Green, b.GetPixel(50, 40));
        big.Image2Visible = false;
        AssertColor(Color.Red, Paint(big).GetPixel(50, 40));

        big = new DeskButtonBig { Width = 20, Height = 20, HoverEffect = DeskButtonBig.HoverEffects.Highlight };
        Raise(big, "OnMouseEnter", EventArgs.Empty);
        // Highlight on the white default darkens it to 230 in each channel.
        AssertColor(Color.FromArgb(230, 230, 230), Paint(big).GetPixel(10, 10));
        Raise(big, "OnMouseLeave", EventArgs.Empty);
        AssertColor(Color.White, Paint(big).GetPixel(10, 10));
    }

    [Fact]
    public void ShapeDrawsAVerticalOrHorizontalLineThroughTheMiddle()
    {
        var shape = new DeskShape { Width = 41, Height = 31, BackColor = Color.White, ShapePenColor = Color.Blue };
        var b = Paint(shape);
        // The default shape is a vertical line down the middle column, x=20 of 41.
        AssertColor(Color.Blue, b.GetPixel(20, 15));
        AssertColor(Color.White, b.GetPixel(10, 15));

        shape.Shape = DeskShape.EnumShape.HorizontalLine;
        b = Paint(shape);
        // The horizontal line runs along the middle row, y=15 of 31.
        AssertColor(Color.Blue, b.GetPixel(10, 15));
        AssertColor(Color.White, b.GetPixel(20, 5));
    }

    [Fact]
    public void CircleFillsAndDrawsItsImageThreeWays()
    {
        var circle = new DeskAnimationCircle { Width = 100, Height = 100, CircleColor = Color.Gray, PenWidth = 0, Image = Solid(Color.Blue), ImageVisible = true, ImageLocation = new Point(10, 10), ImageSize = new Size(20, 20) };
        var b = Paint(circle);
        AssertColor(Color.Gray, b.GetPixel(50, 50));
        // By default the image is scaled into ImageLocation and ImageSize, here 10..29.
        AssertColor(Color.Blue, b.GetPixel(20, 20));

        circle.ImageDrawing = DeskAnimationCircle.EnumImageDrawing.Centered;
        b = Paint(circle);
        AssertColor(Color.Gray, b.GetPixel(30, 30));
        AssertColor(Color.Blue, b.GetPixel(50, 50));
        AssertColor(Color.Blue, b.GetPixel(55, 55));

        circle.ImageDrawing = DeskAnimationCircle.EnumImageDrawing.FillStretched;
        // FillStretched stretches the image over the circle, so blue reaches x=15 at mid-height.
        AssertColor(Color.Blue, Paint(circle).GetPixel(15, 50));
    }

    static bool HasRed(Bitmap b)
    {
        for (int y = 0; y < b.Height; y++)
            for (int x = 0; x < b.Width; x++)
            {
                var p = b.GetPixel(x, y);
                // Loose thresholds still count red pen pixels that antialiasing has blended with
                // the grey fill.
                if (p.R > 150 && p.G < 60 && p.B < 60) return true;
            }
        return false;
    }

    [Fact]
    public void CircleRingIsFullWhenStoppedAndATurningArcWhileRunning()
    {
        var circle = new DeskAnimationCircle { Width = 100, Height = 100, CircleColor = Color.Gray, PenColor = Color.Red, PenWidth = 4, AnimationSpeed = 20 };
        // On the ring at 315°, in the quarter that the running arc leaves open at its start.
        var stopped = Paint(circle);
        Assert.NotEqual(Color.Gray.ToArgb(), stopped.GetPixel(78, 22).ToArgb());
        Assert.True(HasRed(stopped));

        circle.AnimationRunning = true;
        var running = Paint(circle);
        // While running, the arc starts with this quarter open, so the pixel shows the grey fill.
        AssertColor(Color.Gray, running.GetPixel(78, 22));
        var later = PaintAfterTicks(circle, 200);
        Assert.False(Same(running, later));
        Assert.True(HasRed(later));
    }

    [Fact]
    public void RingsFadeFromWhiteTowardBackColorAndMove()
    {
        var rings = new DeskAnimationRings { BackColor = Color.Black, AnimationSpeed = 20 };
        var b = Paint(rings);
        // Takes the brightest red value within two pixels either side on row 24, so small shifts
        // in ring position don't matter.
        int Brightest(int x0) { int max = 0; for (int x = x0 - 2; x <= x0 + 2; x++) max = Math.Max(max, b.GetPixel(x, 24).R); return max; }
        Assert.True(Brightest(24) > 200);
        int inner = Brightest(13), outer = Brightest(4);
        // The centre is near white, and each ring further out is dimmer but not yet the black
        // BackColor.
        Assert.True(inner > outer && outer > 0 && inner < 200, $"inner {inner}, outer {outer}");

        rings.AnimationRunning = true;
        Assert.False(Same(b, PaintAfterTicks(rings, 200)));
    }
}
