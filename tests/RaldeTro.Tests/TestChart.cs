using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Cymeren.ZenriNia.Tests
{
    /// <summary>
    /// A RaldeTro configured as the example does it (秒/分/時, 温度 0–100 and 圧力 0–50, one
    /// series on each), shown in a Form so that it has loaded.
    /// </summary>
    public sealed class TestChart : IDisposable
    {
        public readonly Form Form = new Form();
        public readonly RaldeTro Graph = new RaldeTro();

        public TestChart() : this(null) { }

        /// <param name="configure">runs after the set-up, before the form is shown</param>
        public TestChart(Action<RaldeTro> configure)
        {
            Graph.AxisX.SaveAxisConvList.Add(new AxisConvertInfo("秒", 1, 1, 4, 5, 0));
            Graph.AxisX.SaveAxisConvList.Add(new AxisConvertInfo("分", 1, 60, 4, 5, 0));
            Graph.AxisX.SaveAxisConvList.Add(new AxisConvertInfo("時", 1, 3600, 4, 5, 0));
            Graph.AxisYList.Add(Axis("温度", 100, Color.Red));
            Graph.AxisYList.Add(Axis("圧力", 50, Color.Blue));
            Graph.Y_Count = 2;
            Graph.PanelList.Add(Panel("温度", Color.Red));
            Graph.PanelList.Add(Panel("圧力", Color.Blue));
            if (configure != null) configure(Graph);

            Form.StartPosition = FormStartPosition.Manual;
            Form.Location = Point.Empty;
            Form.ClientSize = new Size(900, 600);
            Graph.Dock = DockStyle.Fill;
            Form.Controls.Add(Graph);
            Form.Show();
            Application.DoEvents();
        }

        public static AxisInfoY Axis(string name, float max, Color color)
        {
            AxisInfoY axis = new AxisInfoY(name, 0, max, name + "の説明", color);
            axis.Scale = 1;
            axis.ScaleWidth = 4;
            axis.Tani = name == "温度" ? "℃" : "kPa";
            return axis;
        }

        public static GraphPanel Panel(string axisName, Color color)
        {
            GraphPanel panel = new GraphPanel();
            panel.Name = axisName;
            panel.AxisYName = axisName;
            panel.GraphColor = color;
            panel.Description = axisName + "の系列";
            return panel;
        }

        /// <summary>Feeds one point and grows the axis as the example's timer does.</summary>
        public void Add(string panel, float x, float y)
        {
            Assert.True(Graph.SetData(panel, new PointF(x, y)));
            Graph.AddPoints();
        }

        /// <summary>A copy of an off-screen bitmap whose pixels a test reads.</summary>
        public static Bitmap Snapshot(MemoryGraphics mem)
        {
            Bitmap bmp = new Bitmap(mem.Width, mem.Height);
            using (Graphics g = Graphics.FromImage(bmp)) mem.Render(g);
            return bmp;
        }

        /// <summary>The control as the screen shows it, its child controls included.</summary>
        public Bitmap Screen()
        {
            Form.Refresh();
            Application.DoEvents();
            System.Threading.Thread.Sleep(100);
            Application.DoEvents();
            Rectangle rect = Graph.RectangleToScreen(Graph.ClientRectangle);
            Bitmap bmp = new Bitmap(rect.Width, rect.Height);
            using (Graphics g = Graphics.FromImage(bmp)) g.CopyFromScreen(rect.Location, Point.Empty, rect.Size);
            return bmp;
        }

        /// <summary>Whether any pixel of the colour lies within radius of (x, y).</summary>
        public static bool HasColorNear(Bitmap bmp, int x, int y, Color color, int radius = 2)
        {
            for (int i = x - radius; i <= x + radius; i++)
                for (int j = y - radius; j <= y + radius; j++)
                    if (i >= 0 && j >= 0 && i < bmp.Width && j < bmp.Height && bmp.GetPixel(i, j).ToArgb() == color.ToArgb())
                        return true;
            return false;
        }

        /// <summary>Runs the action, closing each message box that it opens, or pressing the answer's
        /// button; returns their texts.</summary>
        public static List<string> ClosingMessageBoxes(Action action, DialogResult answer = DialogResult.None)
        {
            List<string> texts = new List<string>();
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form form in new List<Form>(Application.OpenForms.Cast<Form>()))
                {
                    if (!form.Modal) continue;
                    foreach (FieldInfo field in form.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    {
                        string text = field.GetValue(form) as string;
                        if (!string.IsNullOrEmpty(text)) { texts.Add(text); break; }
                    }
                    // Mono's Yes button carries no DialogResult, only its text
                    Button button = form.Controls.OfType<Button>().FirstOrDefault(b => answer != DialogResult.None && (b.DialogResult == answer || b.Text == answer.ToString()));
                    if (button != null) { button.PerformClick(); continue; }
                    form.Close();
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return texts;
        }

        /// <summary>Runs the action under a culture, such as one that writes decimals with a comma.</summary>
        public static void InCulture(string name, Action action)
        {
            System.Globalization.CultureInfo saved = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(name);
            try { action(); }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = saved; }
        }

        /// <summary>The bounds of the pixels of a colour, the legend left out.</summary>
        public static Rectangle Bounds(Bitmap bmp, Color color)
        {
            Rectangle bounds = Rectangle.Empty;
            for (int x = 0; x < bmp.Width; x++)
            {
                for (int y = 50; y < bmp.Height; y++)
                {
                    if (bmp.GetPixel(x, y).ToArgb() == color.ToArgb())
                    {
                        Rectangle pixel = new Rectangle(x, y, 1, 1);
                        bounds = bounds.IsEmpty ? pixel : Rectangle.Union(bounds, pixel);
                    }
                }
            }
            return bounds;
        }

        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
        }
    }
}
