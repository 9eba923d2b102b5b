using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Jaltetor.TechWriter.Common
{
    /// <summary>
    /// Busy spinner: NumberSpoke spokes from InnerCircleRadius to OuterCircleRadius, the lead
    /// spoke in Color and the ones behind it fading; while Active it steps every RotationSpeed ms.
    /// </summary>
    public class LoadingCircle : Control
    {
        public enum StylePresets { MacOSX }

        private Timer mTimer = new Timer();
        private int mLead;
        private int mNumberSpoke = 12;
        private Color mColor = Color.DarkGray;
        private StylePresets mStylePreset;

        public LoadingCircle()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint, true);
            // The Windows Forms timer ticks on the UI thread, so the handler can change mLead and
            // call Invalidate directly; the modulo keeps mLead between 0 and mNumberSpoke - 1.
            mTimer.Tick += (s, e) => { mLead = (mLead + 1) % mNumberSpoke; Invalidate(); };
            StylePreset = StylePresets.MacOSX;
        }

        public bool Active
        {
            get { return mTimer.Enabled; }
            set { mTimer.Enabled = value; Invalidate(); }
        }
        public Color Color
        {
            get { return mColor; }
            set { mColor = value; Invalidate(); }
        }
        public int OuterCircleRadius { get; set; }
        public int InnerCircleRadius { get; set; }
        public int SpokeThickness { get; set; }
        public int NumberSpoke
        {
            get { return mNumberSpoke; }
            // The floor of 1 keeps the modulo here, in the tick and in OnPaint from dividing by
            // zero. Reducing mLead keeps the lead spoke in range when the count shrinks: lead 10
            // with a new count of 8 becomes 2.
            set { mNumberSpoke = Math.Max(1, value); mLead %= mNumberSpoke; Invalidate(); }
        }
        public int RotationSpeed
        {
            get { return mTimer.Interval; }
            // Timer.Interval must be positive, so a zero or negative speed becomes 1 ms.
            set { mTimer.Interval = Math.Max(1, value); }
        }

        /// <summary>Sets the spoke count, radii, thickness and speed of a known look.</summary>
        public StylePresets StylePreset
        {
            get { return mStylePreset; }
            set
            {
                // The sizes do not depend on value: the enum holds only MacOSX, and these are its
                // numbers.
                mStylePreset = value;
                NumberSpoke = 12;
                SpokeThickness = 2;
                InnerCircleRadius = 5;
                OuterCircleRadius = 11;
                RotationSpeed = 80;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            PointF center = new PointF(Width / 2f, Height / 2f);
            for (int i = 0; i < mNumberSpoke; i++)
            {
                // The lead spoke is solid; each spoke behind it is fainter.
                int age = (mLead - i + mNumberSpoke) % mNumberSpoke;
                // Adding mNumberSpoke before the modulo keeps age from going negative. With 12
                // spokes and lead 3: spoke 3 has age 0 and alpha 255, spoke 2 has age 1 and alpha
                // 255 - 200/12 = 239, and spoke 4 has age 11 and alpha 255 - 183 = 72. The
                // greatest age gives less than 200 off, so alpha stays above 55.
                int alpha = Active ? 255 - age * 200 / mNumberSpoke : 80;
                // Spoke 0 points along +X, and later spokes run clockwise on screen because the Y
                // axis points down.
                double angle = 2 * Math.PI * i / mNumberSpoke;
                float cos = (float)Math.Cos(angle), sin = (float)Math.Sin(angle);
                using (Pen pen = new Pen(Color.FromArgb(alpha, mColor), SpokeThickness) { StartCap = LineCap.Round, EndCap = LineCap.Round })
                {
                    e.Graphics.DrawLine(pen, center.X + InnerCircleRadius * cos, center.Y + InnerCircleRadius * sin,
                        center.X + OuterCircleRadius * cos, center.Y + OuterCircleRadius * sin);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposing the timer stops its ticks, so it no longer calls Invalidate after the
                // control is gone.
                mTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
