using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Strings = Localization.LocalizedStrings;
namespace Mail.Views
{
    /// <summary>
    /// Represents a Windows progress bar control whose color can be changed.
    /// </summary>
    [Description("Color Progress Bar")]
    [ToolboxBitmap(typeof (ProgressBar))]
    public class ColorProgressBar : Control
    {
        // Fields...
        int currentValue;
        int minimum;
        int maximum = 100;
        int step = 10;
        Color barColor = Color.FromArgb(0, 192, 192);
        FillStyleType fillStyle;
        Color borderColor = Color.Black;
        // Constructor...
        public ColorProgressBar()
        {
            // Default size, used until the designer or caller sets another.
            Size = new Size(150, 15);
            // ResizeRedraw repaints on every resize, because the fill width is derived from Width.
            // AllPaintingInWmPaint with DoubleBuffer paints in one off-screen pass to avoid
            // flicker.
            SetStyle(ControlStyles.ResizeRedraw |
                     ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.DoubleBuffer, true);
        }
        // Properties...
        [Category("ColorProgressBar")]
        [Description("ColorProgressBar color")]
        public Color BarColor
        {
            get { return barColor; }
            set
            {
                barColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the fill style of the control.
        /// </summary>
        [Description("ColorProgressBar fill style")]
        [Category("ColorProgressBar")]
        public FillStyleType FillStyle
        {
            get { return fillStyle; }
            set
            {
                fillStyle = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The current value for the ColorProgressBar, 
        /// in the range specified by the Minimum and Maximum properties.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [Category("ColorProgressBar")]
        [Description("The current value for the ColorProgressBar, " +
                     "in the range specified by the Minimum and Maximum properties.")]
        public int Value
        {
            // Setting Value outside Minimum..Maximum throws, while Minimum and Maximum clamp the
            // other values instead. Set the range before the value.
            get { return currentValue; }
            set
            {
                if (value < minimum)
                {
                    throw new ArgumentException(Strings.A() + value + Strings.a());
                }

                if (value > maximum)
                {
                    throw new ArgumentException(Strings.A() + value + Strings.a());
                }

                currentValue = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The lower bound of the range this ColorProgressbar is working with.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [Category("ColorProgressBar")]
        [Description("The lower bound of the range this ColorProgressbar is working with.")]
        public int Minimum
        {
            get { return minimum; }
            set
            {
                // Raising the minimum drags the maximum and then the value along. Example: range
                // 0..100 with value 5, set Minimum to 120, and the result is maximum 120 and value
                // 120.
                minimum = value;

                if (minimum > maximum)
                {
                    maximum = minimum;
                }

                if (minimum > currentValue)
                {
                    currentValue = minimum;
                }

                Invalidate();
            }
        }

        /// <summary>
        /// The uppper bound of the range this ColorProgressbar is working with.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [Category("ColorProgressBar")]
        [Description("The uppper bound of the range this ColorProgressbar is working with.")]
        public int Maximum
        {
            get { return maximum; }
            set
            {
                // Lowering the maximum pulls the value and then the minimum down. Example: range
                // 50..100 with value 70, set Maximum to 40, and the result is value 40 and minimum
                // 40.
                maximum = value;

                if (maximum < currentValue)
                {
                    currentValue = maximum;
                }

                if (maximum < minimum)
                {
                    minimum = maximum;
                }

                Invalidate();
            }
        }

        /// <summary>
        /// The amount to jump the current value of the control by when 
        /// the Step() method is called.
        /// </summary>
        [Category("ColorProgressBar")]
        [Description("The amount to jump the current value of the control by when " +
                     "the Step() method is called.")]
        public int Step
        {
            // Used by PerformStep and StepBackward. IncrementBy and DecrementBy take their own
            // amount.
            get { return step; }
            set
            {
                step = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Border的颜色
        /// </summary>
        [Description("The border color of ColorProgressBar")]
        [Category("ColorProgressBar")]
        public Color BorderColor
        {
            get { return borderColor; }
            set
            {
                borderColor = value;
                Invalidate();
            }
        }

        // Public method...
        // Increments the progress bar
        public void PerformStep()
        {
            // Adds the step only while the value is below the maximum, and never past it. At or
            // above the maximum it is pinned to the maximum.
            if (currentValue < maximum)
            {
                currentValue = Math.Min(currentValue + step, maximum);
            }
            else
            {
                currentValue = maximum;
            }

            Invalidate();
        }

        // Decrements the progress bar
        public void StepBackward()
        {
            // Subtracts the step only while the value is above the minimum, and never past it. At
            // or below the minimum it is pinned to the minimum.
            if (currentValue > minimum)
            {
                currentValue = Math.Max(currentValue - step, minimum);
            }
            else
            {
                currentValue = minimum;
            }

            Invalidate();
        }

        // Increment to the progress bar
        public void IncrementBy(int amount)
        {
            if (currentValue < maximum)
            {
                currentValue = Math.Min(currentValue + amount, maximum);
            }
            else
            {
                currentValue = maximum;
            }

            Invalidate();
        }

        // Decrement to the progress bar
        public void DecrementBy(int amount)
        {
            if (currentValue > minimum)
            {
                currentValue = Math.Max(currentValue - amount, minimum);
            }
            else
            {
                currentValue = minimum;
            }

            Invalidate();
        }

        // Paint...
        protected override void OnPaint(PaintEventArgs e)
        {
            // Every paint first clears the whole client area, so a shrinking value leaves no old
            // fill behind.
            Color lightColor = Color.FromArgb(230, 230, 230);
            SolidBrush backgroundBrush = new SolidBrush(lightColor);
            e.Graphics.FillRectangle(backgroundBrush, ClientRectangle);
            backgroundBrush.Dispose();
            // A zero-width range would divide by zero below, and a value at the minimum has nothing
            // to fill, so only the border is drawn.
            if ((maximum == minimum || currentValue == minimum))
            {
                PaintBorder(e.Graphics);
                return;
            }

            // Integer division. Example: Width 150, value 40, range 0..100 gives 150*40/100 = 60
            // pixels; value 70 in range 50..100 gives 150*20/50 = 60 pixels.
            int fillWidth = (Width * (currentValue - minimum)) / (maximum - minimum);
            if (fillWidth == 0)
            {
                PaintBorder(e.Graphics);
                return;
            }

            // The bar is drawn as two halves with mirrored gradients, light to bar colour on top
            // and bar colour to light below, so the bar looks shaded.
            Rectangle upperRect = new Rectangle(0, 0, fillWidth, Height / 2);
            Rectangle lowerRect = new Rectangle(0, Height / 2, fillWidth, Height / 2);
            System.Drawing.Drawing2D.LinearGradientBrush gradientBrush =
                new System.Drawing.Drawing2D.LinearGradientBrush(
                    new Point(0, 0),
                    new Point(0, Height / 2),
                    lightColor,
                    barColor);
            e.Graphics.FillRectangle(gradientBrush, upperRect);
            gradientBrush.Dispose();
            gradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush(
                new Point(0, Height / 2 - 1),
                new Point(0, Height),
                barColor,
                lightColor);
            e.Graphics.FillRectangle(gradientBrush, lowerRect);
            gradientBrush.Dispose();
            // Example: Height 15 gives segments 10 pixels wide. A 60-pixel fill then gets divider
            // lines at 10, 20 and so on up to 60.
            int segmentWidth = (int)(Height * 0.67);
            int segmentCount = fillWidth / segmentWidth;
            Color dividerColor = ControlPaint.LightLight(barColor);
            // Only Segmented adds divider lines. Solid keeps the plain gradient fill.
            switch (fillStyle)
            {
                case (FillStyleType.Segmented):
                    // Paint in the divider lines.
                    using (Pen dividerPen = new Pen(dividerColor, 1))
                    {
                        for (int index = 1; index <= segmentCount; index++)
                        {
                            e.Graphics.DrawLine(dividerPen, segmentWidth * index, 0, segmentWidth * index, Height);
                        }
                    }

                    break;
            }

            // The border is drawn last so that it sits on top of the fill.
            PaintBorder(e.Graphics);
        }

        protected void PaintBorder(Graphics graphics)
        {
            // DrawRectangle covers width+1 by height+1 pixels, so one is taken off each size to
            // keep the right and bottom edges inside the control.
            Rectangle borderRect = new Rectangle(0, 0, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
            using (Pen borderPen = new Pen(borderColor, 1))
            {
                graphics.DrawRectangle(borderPen, borderRect);
            }
        }

        public enum FillStyleType
        {
            Solid,
            Segmented
        }
    }
}
