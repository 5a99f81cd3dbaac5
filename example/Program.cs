/*
 * Builds one window with one of each desk control, and wires the top button so each click starts
 * or stops both animations together. A click calls ExecuteButtonAction, which raises ButtonAction
 * with the button as sender. That handler flips the circle's running flag, copies the new value to
 * the rings, and swaps the button's right-hand text to match.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DeskControlComponents;

static class Program
{
    [STAThread]
    static void Main()
    {
        // Visual styles have to be switched on before any control is created, or the controls pick
        // up the classic look.
        Application.EnableVisualStyles();
        var form = new Form { Text = "DeskControlComponents", ClientSize = new Size(420, 260), BackColor = Color.FromArgb(32, 48, 80) };

        // An arrow drawn in code, so the example needs no image file.
        var arrow = new Bitmap(12, 12);
        // Only the Graphics is disposed here; the bitmap stays alive because both buttons draw it
        // for as long as the form is open.
        using (var g = Graphics.FromImage(arrow))
        {
            g.FillPolygon(Brushes.DimGray, new[] { new Point(2, 0), new Point(10, 6), new Point(2, 12) });
        }

        var button = new DeskButton
        {
            Location = new Point(20, 20), Size = new Size(220, 40),
            Shape = DeskButton.EnumButtonShape.SoftSquare,
            TextType = DeskButton.EnumTextType.LeftAndRightTexts,
            TextOne = "Animations", TextRight = "start",
            SubMenuImage = arrow,
            HoverEffect = DeskButton.HoverEffects.Highlight,
            ColorButtonUp = Color.FromArgb(156, 195, 242),
        };
        var big = new DeskButtonBig
        {
            Location = new Point(20, 80), Size = new Size(220, 90),
            ButtonColor = Color.FromArgb(45, 90, 160),
            Text1 = "Documents", Text1Location = new Point(70, 14), Text1Size = new Size(150, 30),
            Text2 = "12 files", Text2Location = new Point(70, 48), Text2Size = new Size(150, 30),
            Image1 = arrow, Image1Visible = true, ImageLocation = new Point(20, 29), ImageSize = new Size(32, 32),
            HoverEffect = DeskButtonBig.HoverEffects.Highlight,
            LineTop = DeskButtonBig.EnumLine.Full, LineBottom = DeskButtonBig.EnumLine.TextMargin,
        };
        var shape = new DeskShape
        {
            Location = new Point(20, 190), Size = new Size(220, 20),
            Shape = DeskShape.EnumShape.HorizontalLine, ShapePenColor = Color.Orange,
        };
        var circle = new DeskAnimationCircle
        {
            Location = new Point(270, 20), Size = new Size(120, 120),
            CircleColor = Color.FromArgb(45, 90, 160), PenColor = Color.LightSkyBlue, PenWidth = 6,
            AnimationSpeed = 30,
        };
        // The rings fade toward their BackColor, so giving them the form's colour lets the fading
        // rings blend into the window.
        var rings = new DeskAnimationRings
        {
            Location = new Point(300, 170), Size = new Size(60, 60),
            BackColor = form.BackColor,
        };

        button.Click += (s, e) => button.ExecuteButtonAction();
        button.ButtonAction += (s, e) =>
        {
            // The circle's flag is the only state read here, and the rings just copy it, so the
            // two animations can't drift out of step.
            bool run = !circle.AnimationRunning;
            circle.AnimationRunning = run;
            rings.AnimationRunning = run;
            button.TextRight = run ? "stop" : "start";
        };

        // Controls are added after the handlers are wired, so the first click already toggles the
        // animations.
        form.Controls.AddRange(new Control[] { button, big, shape, circle, rings });
        Application.Run(form);
    }
}
