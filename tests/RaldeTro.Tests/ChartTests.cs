using System.Drawing;
using Xunit;

namespace Cymeren.ZenriNia.Tests
{
    public class ChartTests
    {
        [Fact]
        public void PointsLandInTheirSeriesBitmapWhereTheirAxesPutThem()
        {
            using (TestChart chart = new TestChart())
            {
                chart.Graph.SetData("温度", new PointF(5, 40));
                chart.Graph.SetData("温度", new PointF(10, 50));
                chart.Graph.SetData("圧力", new PointF(5, 40));
                chart.Add("圧力", 20, 25);

                // x: 4 px a second; y: 4 px a unit up from the bitmap's bottom
                Bitmap temperature = TestChart.Snapshot(chart.Graph.PanelList["温度"].MemGraph);
                Bitmap pressure = TestChart.Snapshot(chart.Graph.PanelList["圧力"].MemGraph);
                Assert.True(TestChart.HasColorNear(temperature, 40, temperature.Height - 200, Color.Red));
                Assert.True(TestChart.HasColorNear(pressure, 80, pressure.Height - 100, Color.Blue));
                Assert.False(TestChart.HasColorNear(temperature, 80, temperature.Height - 100, Color.Red));
            }
        }
    }
}
