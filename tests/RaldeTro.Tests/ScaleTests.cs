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
                for (int x = 0; x <= 400; x += 5)
                {
                    chart.Add("温度", x, 50);
                }

                Assert.True(chart.Graph.AxisX.RangeMax > 400);
                Bitmap bmp = TestChart.Snapshot(chart.Graph.PanelList["温度"].MemGraph);
                Assert.Equal(chart.Graph.AxisX.MemoriWidth, bmp.Width);
                Assert.True(TestChart.HasColorNear(bmp, 400 * 4, bmp.Height - 200, Color.Red));
            }
        }

        [Fact]
        public void AutomaticSwitchToMinutesRedrawsOldPointsAtTheNewScale()
        {
            using (TestChart chart = new TestChart())
            {
                chart.Graph.ChgAutoScale = true;
                for (int x = 0; x <= 1005; x += 5)
                {
                    chart.Add("温度", x, x / 20f);
                }

                Assert.Equal("分", chart.Graph.AxisX.Tani);
                Assert.Equal(60f, chart.Graph.AxisX.Scale);
                Bitmap bmp = TestChart.Snapshot(chart.Graph.PanelList["温度"].MemGraph);
                // 100 s at 5: the seconds scale put it at 400 px, minutes at 6.7 px
                Assert.False(TestChart.HasColorNear(bmp, 400, bmp.Height - 20, Color.Red));
                Assert.True(TestChart.HasColorNear(bmp, 7, bmp.Height - 20, Color.Red));
                // the newest point, 1005 s at 50.25, is drawn on the same scale
                Assert.True(TestChart.HasColorNear(bmp, 67, bmp.Height - 201, Color.Red));
            }
        }
    }
}
