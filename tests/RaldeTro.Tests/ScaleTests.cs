/*
 * Checks how the X range grows, how the time unit switches automatically or by hand, and how zoom
 * stretches the axes. The expected numbers are worked from the fixture's 4 px step and 200-step
 * range, and series pixels are searched for in the redrawn bitmaps. Refused changes are checked
 * through the message boxes they raise and the state they leave unchanged.
 */
using System.Drawing;
using Xunit;

namespace Cymeren.ZenriNia.Tests
{
    /// <summary>Growth of the X range, time scale switches and zoom.</summary>
    public class ScaleTests
    {
        [Fact]
        public void PointPastTheFirstRangeIsDrawnAfterTheRangeGrows()
        {
            using (TestChart chart = new TestChart())
            {
                // Points run to 400 s, past the first 200-step range, so the range must grow and
                // the series bitmap must widen with MemoriWidth.
                for (int x = 0; x <= 400; x += 5)
                {
                    chart.Add("温度", x, 50);
                }

                Assert.True(chart.Graph.AxisX.RangeMax > 400);
                Bitmap bmp = TestChart.Snapshot(chart.Graph.PanelList["温度"].MemGraph);
                Assert.Equal(chart.Graph.AxisX.MemoriWidth, bmp.Width);
                // At 4 px a second, the point at 400 s is drawn at x 1600.
                Assert.True(TestChart.HasColorNear(bmp, 400 * 4, bmp.Height - 200, Color.Red));
            }
        }

        [Fact]
        public void AutomaticSwitchToMinutesRedrawsOldPointsAtTheNewScale()
        {
            using (TestChart chart = new TestChart())
            {
                // With ChgAutoScale on, the chart may switch the unit itself as the data outgrow
                // the range.
                chart.Graph.ChgAutoScale = true;
                for (int x = 0; x <= 1005; x += 5)
                {
                    chart.Add("温度", x, x / 20f);
                }

                Assert.Equal("分", chart.Graph.AxisX.Tani);
                // In minutes, X is divided by the Scale of 60 before the 4 px step is applied.
                Assert.Equal(60f, chart.Graph.AxisX.Scale);
                Bitmap bmp = TestChart.Snapshot(chart.Graph.PanelList["温度"].MemGraph);
                // 100 s at 5: the seconds scale put it at 400 px, minutes at 6.7 px
                Assert.False(TestChart.HasColorNear(bmp, 400, bmp.Height - 20, Color.Red));
                Assert.True(TestChart.HasColorNear(bmp, 7, bmp.Height - 20, Color.Red));
                // the newest point, 1005 s at 50.25, is drawn on the same scale
                Assert.True(TestChart.HasColorNear(bmp, 67, bmp.Height - 201, Color.Red));
            }
        }
    
        [Fact]
        public void ZoomStretchesTheAxesAndRedrawsTheSeries()
        {
            using (TestChart chart = new TestChart())
            {
                chart.Add("温度", 5, 40);
                chart.Add("温度", 10, 50);
                int width = chart.Graph.AxisX.Mem_Memori.Width;
                int height = chart.Graph.AxisYList["温度"].Mem_Memori.Height;
                int pressureHeight = chart.Graph.AxisYList["圧力"].Mem_Memori.Height;

                // Zoom(2) sets ConvValue to 2 and doubles every step to 8 px.
                chart.Graph.Zoom(2);

                // 4 px a step becomes 8: 800 + 1 + 40 → 1600 + 1 + 40, 400 + 1 + 20 → 800 + 1 + 20
                Assert.Equal(width + 800, chart.Graph.AxisX.Mem_Memori.Width);
                Assert.Equal(height + 400, chart.Graph.AxisYList["温度"].Mem_Memori.Height);
                Assert.Equal(pressureHeight + 200, chart.Graph.AxisYList["圧力"].Mem_Memori.Height);
                Bitmap bmp = TestChart.Snapshot(chart.Graph.PanelList["温度"].MemGraph);
                Assert.Equal(chart.Graph.AxisX.MemoriWidth, bmp.Width);
                // Redrawn at 8 px, the point (10, 50) sits at x 80, 400 px up.
                Assert.True(TestChart.HasColorNear(bmp, 80, bmp.Height - 400, Color.Red));

                // Both 0.2 and 4 are refused with one message box each, leaving ConvValue and the
                // X bitmap width as Zoom(2) set them.
                foreach (double refused in new[] { 0.2, 4 })
                {
                    Assert.Single(TestChart.ClosingMessageBoxes(() => chart.Graph.Zoom(refused)));
                    Assert.Equal(2, chart.Graph.AxisX.ConvValue);
                    Assert.Equal(width + 800, chart.Graph.AxisX.Mem_Memori.Width);
                }
            }
        }

        [Fact]
        public void ManualScaleStepsThroughTheConversionList()
        {
            using (TestChart chart = new TestChart())
            {
                // before any AddPoints has copied the conversion list
                chart.Graph.SetData("温度", new PointF(300, 40));
                chart.Graph.SetData("温度", new PointF(600, 50));

                // One reduction moves to the next conversion entry: minutes, Scale 60 and RangeMax
                // 200 steps × 60 = 12000.
                chart.Graph.ChangeScaleReduction();
                Assert.Equal("分", chart.Graph.AxisX.Tani);
                Assert.Equal(60f, chart.Graph.AxisX.Scale);
                Assert.Equal(12000f, chart.Graph.AxisX.RangeMax);
                Bitmap bmp = TestChart.Snapshot(chart.Graph.PanelList["温度"].MemGraph);
                // 600 s is 10 minutes, so x 40, and the value 50 is drawn 200 px up.
                Assert.True(TestChart.HasColorNear(bmp, 40, bmp.Height - 200, Color.Red));

                chart.Graph.ChangeScaleReduction();
                Assert.Equal("時", chart.Graph.AxisX.Tani);
                Assert.Equal(3600f, chart.Graph.AxisX.Scale);
                // Hours give 200 × 3600 = 720000.
                Assert.Equal(720000f, chart.Graph.AxisX.RangeMax);

                // Past the last entry a message box refuses the step, and ScaleCount stays 2.
                Assert.Equal(new[] { "これ以上の圧縮はできません" }, TestChart.ClosingMessageBoxes(() => chart.Graph.ChangeScaleReduction()));
                Assert.Equal("時", chart.Graph.AxisX.Tani);
                Assert.Equal(2, chart.Graph.ScaleCount);

                chart.Graph.ChangeScaleExtension();
                Assert.Equal("分", chart.Graph.AxisX.Tani);
                chart.Graph.ChangeScaleExtension();
                Assert.Equal("秒", chart.Graph.AxisX.Tani);
                Assert.Equal(1f, chart.Graph.AxisX.Scale);
                // the data reach 600 s, past 200 steps: 40 steps beyond them
                Assert.Equal(640f, chart.Graph.AxisX.RangeMax);

                // Before the first entry the extension is refused in the same way, and ScaleCount
                // stays 0.
                Assert.Equal(new[] { "これ以上の伸長はできません" }, TestChart.ClosingMessageBoxes(() => chart.Graph.ChangeScaleExtension()));
                Assert.Equal(0, chart.Graph.ScaleCount);
            }
        }

        [Fact]
        public void ScaleChangeWithoutConversionInformationIsRefused()
        {
            // With an empty SaveAxisConvList any scale change shows a message and keeps the
            // seconds unit.
            using (TestChart chart = new TestChart(graph => graph.AxisX.SaveAxisConvList.Clear()))
            {
                Assert.Equal(new[] { "軸変換情報が設定されていません" }, TestChart.ClosingMessageBoxes(() => chart.Graph.ChangeScaleExtension()));
                Assert.Equal("秒", chart.Graph.AxisX.Tani);
            }
        }
    }
}
