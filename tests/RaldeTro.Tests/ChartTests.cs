/*
 * Checks that a yes/no message box returns the answer it was closed with. Also checks that points
 * land in each series's own bitmap where their axes put them, including a series that joins the
 * chart after its first points were set.
 */
using System.Drawing;
using Xunit;

namespace Cymeren.ZenriNia.Tests
{
    public class ChartTests
    {
        [Fact]
        public void YesNoQuestionGivesTheAnswer()
        {
            bool answer = false;
            // The box is closed with Yes, so YesNoMsgBox must return true.
            Assert.Equal(new[] { "続けますか" }, TestChart.ClosingMessageBoxes(() => answer = Utils.YesNoMsgBox("続けますか"), System.Windows.Forms.DialogResult.Yes));
            Assert.True(answer);
        }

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
                // At 4 px a unit, temperature's (10, 50) lands at x 40, 200 px up, and pressure's
                // (20, 25) lands at x 80, 100 px up, where the temperature bitmap must stay empty.
                Assert.True(TestChart.HasColorNear(temperature, 40, temperature.Height - 200, Color.Red));
                Assert.True(TestChart.HasColorNear(pressure, 80, pressure.Height - 100, Color.Blue));
                Assert.False(TestChart.HasColorNear(temperature, 80, temperature.Height - 100, Color.Red));

                // points given to a series before it joins the chart are drawn with the next one
                GraphPanel late = TestChart.Panel("温度", Color.Green);
                late.Name = "流量";
                late.SetData(new PointF(5, 10));
                late.SetData(new PointF(10, 20));
                chart.Graph.PanelList.Add(late);
                // The earlier points (5, 10) and (10, 20) are drawn together with (15, 30): at 4
                // px a step, x 20 at 40 px up and x 60 at 120 px up.
                chart.Add("流量", 15, 30);
                Bitmap flow = TestChart.Snapshot(late.MemGraph);
                Assert.True(TestChart.HasColorNear(flow, 20, flow.Height - 40, Color.Green));
                Assert.True(TestChart.HasColorNear(flow, 60, flow.Height - 120, Color.Green));
            }
        }
    }
}
