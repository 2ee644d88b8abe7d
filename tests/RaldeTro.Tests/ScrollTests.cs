/*
 * Checks that moving the scroll bars sets the axes' offsets, and that hiding the bars moves the
 * plot into the space they took.
 */
using System.Drawing;
using Xunit;

namespace Cymeren.ZenriNia.Tests
{
    /// <summary>The scroll bars: what moving them sets, and hiding them.</summary>
    public class ScrollTests
    {
        [Fact]
        public void ScrollBarsSetTheAxisOffsets()
        {
            using (TestChart chart = new TestChart(graph => graph.AxisYList["温度"].RangeMax = 200))
            {
                RaldeTro graph = chart.Graph;
                Assert.True(graph.ScrollX.Enabled);
                // The X bar's Value becomes AxisX.OffsetX directly.
                graph.ScrollX.Value = 40;
                Assert.Equal(40, graph.AxisX.OffsetX);

                // 0–200 at 4 px a step is taller than the view: the bar starts at the bottom
                Assert.True(graph.ScrollY.Enabled);
                // Maximum - LargeChange + 1 is the largest Value a ScrollBar can reach; here it
                // stands for the bottom of the 800 px axis, where OffsetY is 0.
                Assert.Equal(graph.ScrollY.Maximum - graph.ScrollY.LargeChange + 1, graph.ScrollY.Value);
                Assert.Equal(0, graph.AxisYList["温度"].OffsetY);
                // Moving the bar up by 100 raises OffsetY by 100 on both Y axes, so they scroll
                // together.
                graph.ScrollY.Value -= 100;
                Assert.Equal(100, graph.AxisYList["温度"].OffsetY);
                Assert.Equal(100, graph.AxisYList["圧力"].OffsetY);
            }
        }

        [Fact]
        public void HiddenScrollBarsGiveThePlotTheirRoom()
        {
            using (TestChart chart = new TestChart(graph => graph.PanelList["温度"].GraphColor = Color.Lime))
            {
                chart.Add("温度", 20, 20);
                chart.Add("温度", 40, 30);
                Rectangle shown = TestChart.Bounds(chart.Screen(), Color.Lime);
                int height = chart.Graph.ScrollX.Height;
                int width = chart.Graph.ScrollY.Width;

                chart.Graph.ScrollX_Visible = false;
                chart.Graph.ScrollY_Visible = false;
                Assert.False(chart.Graph.ScrollX.Visible);
                Assert.False(chart.Graph.ScrollY.Visible);
                // Without the bars the series must move left by the vertical bar's width and down
                // by the horizontal bar's height.
                shown.Offset(-width, height);
                Assert.Equal(shown, TestChart.Bounds(chart.Screen(), Color.Lime));
            }
        }
    }
}
