// Plain stand-in for the commercial Dundas gauge control (Dundas.Gauges.WinControl), which no package
// registry serves. It has only the members MonoblockX's form uses. GaugeContainer draws each numeric
// indicator's value (with one decimal unless the designer sets Decimals), each label's text, each state
// indicator's colour for its current state and the thermometer's value, so a person can read the screen;
// it takes focus on a click and passes keys on.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dundas.Gauges.WinControl
{
    public enum GradientType { None, LeftRight }
    public enum BackFrameShape { Rectangular }
    public enum BackFrameStyle { None, Edged }
    public enum GaugeOrientation { Horizontal }
    public enum Placement { Outside }
    public enum LinearPointerType { Thermometer }
    public enum NumericIndicatorStyle { Digital14Segment }

    /// <summary>A position or size in percent of the container.</summary>
    public class GaugeLocation
    {
        public float X;
        public float Y;
    }

    public class GaugeSize
    {
        public float Width;
        public float Height;
    }

    public class BackFrame
    {
        public Color BackColor = Color.Empty;
        public Color BackGradientEndColor;
        public GradientType BackGradientType;
        public Color BorderColor = Color.Empty;
        public int BorderWidth;
        public Color FrameColor;
        public GradientType FrameGradientType;
        public BackFrameShape FrameShape;
        public BackFrameStyle FrameStyle;
        public float FrameWidth;
    }

    /// <summary>Base of every named gauge element; a change of value repaints its container.</summary>
    public abstract class GaugeItem
    {
        internal GaugeContainer Owner;
        public string Name = "";
        public string Parent = "";
        public GaugeLocation Location = new GaugeLocation();
        public GaugeSize Size = new GaugeSize();

        protected void Changed()
        {
            if (Owner != null)
                Owner.Invalidate();
        }

        internal RectangleF Bounds(Rectangle area)
        {
            return new RectangleF(area.X + Location.X * area.Width / 100f, area.Y + Location.Y * area.Height / 100f,
                Size.Width * area.Width / 100f, Size.Height * area.Height / 100f);
        }
    }

    /// <summary>
    /// Items in drawing order, also found by name. A name stays known after its item is removed,
    /// so the form can still write to it; a removed item is simply not drawn.
    /// </summary>
    public class NamedCollection<T> : Collection<T> where T : GaugeItem
    {
        private readonly GaugeContainer owner;
        private readonly Dictionary<string, T> known = new Dictionary<string, T>();

        internal NamedCollection(GaugeContainer owner)
        {
            this.owner = owner;
        }

        public T this[string name]
        {
            get { return known[name]; }
        }

        protected override void InsertItem(int index, T item)
        {
            item.Owner = owner;
            known[item.Name] = item;
            base.InsertItem(index, item);
            if (owner != null)
                owner.Invalidate();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            if (owner != null)
                owner.Invalidate();
        }
    }

    public class GaugeLabel : GaugeItem
    {
        public Color BackColor;
        public Color BackGradientEndColor;
        public string Text = "";
        public ContentAlignment TextAlignment = ContentAlignment.MiddleLeft;
    }

    public class InputValue : GaugeItem
    {
    }

    public class NumericIndicator : GaugeItem
    {
        private double value;
        private Color backColor = Color.Empty;

        public Color BackGradientEndColor;
        public GradientType BackGradientType;
        public Color BorderColor;
        public Color DecimalColor;
        public int Decimals = 1;
        public Color DigitColor = Color.Black;
        public int Digits;
        public NumericIndicatorStyle IndicatorStyle;
        public Color LedDimColor;
        public bool ShowDecimalPoint;
        public bool ShowLeadingZeros;

        public double Value
        {
            get { return value; }
            set { this.value = value; Changed(); }
        }

        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; Changed(); }
        }
    }

    public class State : GaugeItem
    {
        public double StartValue;
        public double EndValue;
        public Color FillColor = Color.Empty;
        public Color FillGradientEndColor;
    }

    public class StateIndicator : GaugeItem
    {
        private double value;

        public Color FillColor;
        public Color FillGradientEndColor;
        public NamedCollection<State> States = new NamedCollection<State>(null);

        public double Value
        {
            get { return value; }
            set { this.value = value; Changed(); }
        }

        /// <summary>The colour of the first state whose range holds the value, else the indicator's own.</summary>
        internal Color CurrentColor()
        {
            foreach (State s in States)
            {
                if (value >= s.StartValue && value <= s.EndValue)
                    return s.FillColor.IsEmpty ? FillColor : s.FillColor;
            }
            return FillColor;
        }
    }

    public class LinearPointer : GaugeItem
    {
        private double value;

        public Color FillColor = Color.OliveDrab;
        public Color FillGradientEndColor;
        public Placement Placement;
        public Color ThermometerBackColor;
        public Color ThermometerBackGradientEndColor;
        public LinearPointerType Type;

        public double Value
        {
            get { return value; }
            set { this.value = value; Changed(); }
        }
    }

    public class LinearScale : GaugeItem
    {
        public bool TickMarksOnTop;
        public float Width;
    }

    public class LinearGauge : GaugeItem
    {
        public BackFrame BackFrame = new BackFrame();
        public GaugeOrientation Orientation;
        public NamedCollection<LinearPointer> Pointers;
        public NamedCollection<LinearScale> Scales;

        public LinearGauge()
        {
            Pointers = new NamedCollection<LinearPointer>(null);
            Scales = new NamedCollection<LinearScale>(null);
        }
    }

    public class GaugeContainer : Control, ISupportInitialize
    {
        private Point lastMouse;

        public bool AutoLayout;
        public bool InternalBackgroundPaint;
        public BackFrame BackFrame = new BackFrame();
        public NamedCollection<GaugeLabel> Labels;
        public NamedCollection<LinearGauge> LinearGauges;
        public NamedCollection<NumericIndicator> NumericIndicators;
        public NamedCollection<StateIndicator> StateIndicators;
        public NamedCollection<InputValue> Values;

        public GaugeContainer()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.Selectable | ControlStyles.UserPaint
                | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            TabStop = true;
            Labels = new NamedCollection<GaugeLabel>(this);
            LinearGauges = new NamedCollection<LinearGauge>(this);
            NumericIndicators = new NamedCollection<NumericIndicator>(this);
            StateIndicators = new NamedCollection<StateIndicator>(this);
            Values = new NamedCollection<InputValue>(this);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            // Pointers added to a gauge before the gauge joined this container repaint it too.
            foreach (LinearGauge gauge in LinearGauges)
                foreach (LinearPointer pointer in gauge.Pointers)
                    pointer.Owner = this;
            Invalidate();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return true;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            lastMouse = e.Location;
            Focus();
            base.OnMouseDown(e);
        }

        /// <summary>Click always carries the mouse position, which the form reads.</summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e as MouseEventArgs ?? new MouseEventArgs(MouseButtons.Left, 1, lastMouse.X, lastMouse.Y, 0));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle area = ClientRectangle;
            if (!BackFrame.BackColor.IsEmpty)
                using (Brush b = new SolidBrush(BackFrame.BackColor))
                    g.FillRectangle(b, area);
            if (BackFrame.BorderWidth > 0 && !BackFrame.BorderColor.IsEmpty)
                using (Pen p = new Pen(BackFrame.BorderColor, BackFrame.BorderWidth))
                    g.DrawRectangle(p, 0, 0, area.Width - 1, area.Height - 1);

            foreach (GaugeLabel label in Labels)
                TextRenderer.DrawText(g, label.Text, Font, Rectangle.Round(label.Bounds(area)), ForeColor, Flags(label.TextAlignment));

            foreach (NumericIndicator ind in NumericIndicators)
            {
                Rectangle r = Rectangle.Round(ind.Bounds(area));
                r.Inflate(-2, -2);
                using (Brush b = new SolidBrush(ind.BackColor.IsEmpty ? Color.White : ind.BackColor))
                    g.FillRectangle(b, r);
                using (Font f = new Font(FontFamily.GenericMonospace, Math.Max(6f, r.Height * 0.5f), FontStyle.Bold, GraphicsUnit.Pixel))
                    TextRenderer.DrawText(g, ind.Value.ToString("F" + ind.Decimals), f, r, ind.DigitColor,
                        TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
            }

            foreach (StateIndicator ind in StateIndicators)
            {
                RectangleF r = ind.Bounds(area);
                float d = Math.Min(r.Width, r.Height);
                using (Brush b = new SolidBrush(ind.CurrentColor()))
                    g.FillEllipse(b, r.X + 2, r.Y + (r.Height - d) / 2, d, d);
            }

            foreach (LinearGauge gauge in LinearGauges)
            {
                Rectangle r = Rectangle.Round(gauge.Bounds(area));
                r.Inflate(-10, -20);
                foreach (LinearPointer pointer in gauge.Pointers)
                {
                    // A thermometer from 0 to 100 along the longer side, with its value written below.
                    float share = (float)Math.Max(0, Math.Min(100, pointer.Value)) / 100f;
                    Rectangle tube = new Rectangle(r.X + r.Width / 2 - 8, r.Y, 16, r.Height);
                    int fill = (int)(tube.Height * share);
                    g.DrawRectangle(Pens.DimGray, tube);
                    using (Brush b = new SolidBrush(pointer.FillColor))
                        g.FillRectangle(b, tube.X + 1, tube.Bottom - fill, tube.Width - 1, fill);
                    TextRenderer.DrawText(g, pointer.Value.ToString("F1"), Font, new Rectangle(r.X, r.Bottom + 2, r.Width, 16), ForeColor,
                        TextFormatFlags.HorizontalCenter);
                }
            }
        }

        private static TextFormatFlags Flags(ContentAlignment a)
        {
            TextFormatFlags f = TextFormatFlags.VerticalCenter;
            if (a == ContentAlignment.MiddleCenter || a == ContentAlignment.TopCenter || a == ContentAlignment.BottomCenter)
                f |= TextFormatFlags.HorizontalCenter;
            else if (a == ContentAlignment.MiddleRight || a == ContentAlignment.TopRight || a == ContentAlignment.BottomRight)
                f |= TextFormatFlags.Right;
            return f;
        }
    }
}
