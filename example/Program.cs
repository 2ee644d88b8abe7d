/*
 * Builds a window filled by a RaldeTro chart and sets it up in a fixed order: the X axis's unit
 * conversions, two Y axes, then one series tied to each axis by name. A timer then feeds both
 * series one point a second. On each tick, every series is given its point with SetData, and a
 * single AddPoints call then draws them together.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Cymeren.ZenriNia;

namespace Example
{
    /// <summary>
    /// RaldeTro の使用例：温度と圧力の２系列を１秒ごとに描画します。
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Windows Forms runs its message loop and dialogs on a single-threaded apartment thread,
        /// so Main needs this attribute.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();

            Form form = new Form();
            form.Text = "RaldeTro";
            form.Size = new Size(900, 600);

            // デザイナが生成するのと同じ順で軸と系列を設定する
            RaldeTro graph = new RaldeTro();
            graph.Dock = DockStyle.Fill;
            // Each entry reads as Tani, ConvValue, Scale, ScaleWidth and the two digit counts, so
            // Scale factors of 1, 60 and 3600 give the seconds, minutes and hours steps.
            graph.AxisX.SaveAxisConvList.Add(new AxisConvertInfo("秒", 1, 1, 4, 5, 0));
            graph.AxisX.SaveAxisConvList.Add(new AxisConvertInfo("分", 1, 60, 4, 5, 0));
            graph.AxisX.SaveAxisConvList.Add(new AxisConvertInfo("時", 1, 3600, 4, 5, 0));

            AxisInfoY temperature = new AxisInfoY("温度", 0, 100, "温度", Color.Red);
            temperature.Scale = 1;
            temperature.ScaleWidth = 4;
            temperature.Tani = "℃";
            AxisInfoY pressure = new AxisInfoY("圧力", 0, 50, "圧力", Color.Blue);
            pressure.Scale = 1;
            pressure.ScaleWidth = 4;
            pressure.Tani = "kPa";
            graph.AxisYList.Add(temperature);
            graph.AxisYList.Add(pressure);
            graph.Y_Count = 2;

            GraphPanel panelTemperature = new GraphPanel();
            panelTemperature.Name = "温度";
            // AxisYName must equal the Name of an AxisInfoY in AxisYList, here the one added
            // above, so the series is scaled by that axis.
            panelTemperature.AxisYName = "温度";
            panelTemperature.GraphColor = Color.Red;
            panelTemperature.Description = "温度 (℃)";
            GraphPanel panelPressure = new GraphPanel();
            panelPressure.Name = "圧力";
            panelPressure.AxisYName = "圧力";
            panelPressure.GraphColor = Color.Blue;
            panelPressure.Description = "圧力 (kPa)";
            graph.PanelList.Add(panelTemperature);
            graph.PanelList.Add(panelPressure);

            form.Controls.Add(graph);

            // 計測の代わりに１秒ごとに１点ずつ追加する
            int second = 0;
            Random random = new Random();
            Timer timer = new Timer();
            timer.Interval = 1000;
            // The Forms Timer raises Tick on the UI thread, so the chart is only touched from the
            // thread that owns it.
            timer.Tick += delegate
            {
                // The sine keeps temperature between 20 and 80, inside its 0–100 axis, and
                // pressure stays between 20 and 30, inside 0–50; both series share the running
                // second count as X.
                graph.SetData("温度", new PointF(second, (float)(50 + 30 * Math.Sin(second / 10.0))));
                graph.SetData("圧力", new PointF(second, (float)(20 + 10 * random.NextDouble())));
                graph.AddPoints();
                second++;
            };
            timer.Start();

            Application.Run(form);
        }
    }
}
