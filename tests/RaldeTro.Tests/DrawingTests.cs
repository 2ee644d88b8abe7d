/*
 * Checks how the chart paints its legend, its grid background and its series by reading pixels
 * from the whole control or from the bitmaps behind the legend, the grid and each series. Some of
 * those bitmaps are reached through reflection on non-public members. Each test builds a
 * TestChart, sometimes with a setup callback, adds points, and compares pixel colors or a series
 * color's bounds before and after a change.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Cymeren.ZenriNia.Tests
{
    /// <summary>The legend, the grid's background and how the series are laid over the grid.</summary>
    public class DrawingTests
    {
        static bool IsColor(Bitmap bmp, int x, int y, Color color)
        {
            // Compares through ToArgb so a pixel read back from a bitmap matches a named color of
            // the same value.
            return bmp.GetPixel(x, y).ToArgb() == color.ToArgb();
        }

        [Fact]
        public void LegendHidesAndShowsWithItsProperty()
        {
            using (TestChart chart = new TestChart())
            {
                // The pixel at (200, 5) lies in the legend, which shows LightYellow only while
                // Description_Visible is true.
                Assert.True(IsColor(chart.Screen(), 200, 5, Color.LightYellow));
                chart.Graph.Description_Visible = false;
                Assert.False(IsColor(chart.Screen(), 200, 5, Color.LightYellow));
                chart.Graph.Description_Visible = true;
                Assert.True(IsColor(chart.Screen(), 200, 5, Color.LightYellow));
            }
        }

        [Fact]
        public void LegendRowBelowTheControlIsClearedBeforeEachRedraw()
        {
            // Three extra series make five, more rows than the legend shows at once, so its scroll
            // bar has somewhere to go.
            using (TestChart chart = new TestChart(graph =>
            {
                graph.PanelList.Add(TestChart.Panel("温度", Color.Green));
                graph.PanelList.Add(TestChart.Panel("温度", Color.Orange));
                graph.PanelList.Add(TestChart.Panel("温度", Color.Purple));
            }))
            {
                Control legend = chart.Graph.Controls["Description"];
                ScrollBar scroll = (ScrollBar)legend.Controls[0];
                scroll.Value = 1;
                Bitmap first = chart.Screen();
                // Scrolling back and forth repeats the redraw many times; anything left over from
                // earlier redraws would make the pixels differ from the first picture.
                for (int i = 0; i < 5; i++)
                {
                    scroll.Value = 0;
                    scroll.Value = 1;
                }
                Bitmap again = chart.Screen();

                // the third row now shows at y 20–40 of the legend
                int dark = 0;
                for (int x = 0; x < 300; x++)
                {
                    for (int y = 20; y < 40; y++)
                    {
                        Assert.Equal(first.GetPixel(x, y), again.GetPixel(x, y));
                        if (first.GetPixel(x, y).GetBrightness() < 0.3f) dark++;
                    }
                }
                // Dark pixels show the row really holds drawn marks or text, so the equality is
                // not just two blank areas.
                Assert.True(dark > 0);
            }
        }

        [Fact]
        public void LegendBufferAndScrollFollowTheRowCount()
        {
            using (TestChart chart = new TestChart())
            {
                Control legend = chart.Graph.Controls["Description"];
                ScrollBar scroll = (ScrollBar)legend.Controls[0];
                Func<MemoryGraphics> drawn = () => (MemoryGraphics)legend.GetType().GetProperty("MemGraph").GetValue(legend);
                Assert.Equal(20, drawn().Height);
                chart.Graph.PanelList.Add(TestChart.Panel("温度", Color.Green));
                chart.Graph.PanelList.Add(TestChart.Panel("温度", Color.Orange));
                chart.Graph.PanelList.Add(TestChart.Panel("温度", Color.Purple));
                scroll.Value = 1;

                // five series take three rows; the fifth is the third row's first
                Assert.Equal(60, drawn().Height);
                Assert.True(TestChart.HasColorNear(TestChart.Snapshot(drawn()), 30, 50, Color.Purple));

                // back to one row: the disabled bar shows the top again
                for (int i = 2; i < 5; i++) chart.Graph.PanelList[i].UserVisible = false;
                // The height change triggers the relayout under test: with only two series visible
                // the buffer must shrink to one row, and the scroll value returns to 0.
                legend.Height += 1;
                Assert.Equal(20, drawn().Height);
                Assert.Equal(0, scroll.Value);
            }
        }

        [Fact]
        public void AxisWithoutSizeLeavesItsBitmapsEmpty()
        {
            // With RangeMax 0 the temperature axis has no size, so neither the grid nor the series
            // may get a Graphics, even after points arrive and the grid is moved to this axis.
            using (TestChart chart = new TestChart(graph => graph.AxisYList["温度"].RangeMax = 0))
            {
                chart.Add("温度", 5, 0);
                chart.Add("温度", 10, 0);
                chart.Graph.GridAxisYName = "温度";
                GridLine grid = (GridLine)typeof(RaldeTro).GetField("m_gridLine", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(chart.Graph);
                Assert.Null(grid.MemGraph.Graphics);
                Assert.Null(chart.Graph.PanelList["温度"].MemGraph.Graphics);
            }
            // CreateDoubleBuffer returns false for a zero height.
            Assert.False(new MemoryGraphics().CreateDoubleBuffer(100, 0));
        }

        [Fact]
        public void BackgroundImageTilesTheWholeGrid()
        {
            Bitmap tile = new Bitmap(300, 300);
            using (Graphics g = Graphics.FromImage(tile)) g.Clear(Color.LightBlue);
            using (TestChart chart = new TestChart(graph => graph.BackgroundImage = tile))
            {
                GridLine grid = (GridLine)typeof(RaldeTro).GetField("m_gridLine", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(chart.Graph);
                Bitmap bmp = TestChart.Snapshot(grid.MemGraph);
                Assert.True(IsColor(bmp, 10, 10, Color.LightBlue));
                // A pixel near the top-left and one near the bottom-right of the grid bitmap must
                // both show the 300 by 300 tile's color.
                Assert.True(IsColor(bmp, bmp.Width - 3, bmp.Height - 3, Color.LightBlue));
            }
        }

        [Fact]
        public void SeriesTallerThanTheGridAxisKeepsTheBottomOrigin()
        {
            using (TestChart chart = new TestChart(graph => graph.PanelList["温度"].GraphColor = Color.Lime))
            {
                for (int x = 0; x <= 40; x += 5)
                {
                    // The series climbs from (0, 10) to (40, 30), about 160 px wide and 80 px tall
                    // at 4 px a step.
                    chart.Add("温度", x, 10 + x / 2f);
                }
                Rectangle before = TestChart.Bounds(chart.Screen(), Color.Lime);
                chart.Graph.GridAxisYName = "圧力";
                Assert.Equal("圧力", chart.Graph.GridAxisYName);
                // An unknown axis name is ignored, and the grid keeps 圧力.
                chart.Graph.GridAxisYName = "風速";
                Assert.Equal("圧力", chart.Graph.GridAxisYName);
                Rectangle after = TestChart.Bounds(chart.Screen(), Color.Lime);

                Assert.False(before.IsEmpty);
                // Gridding on the shorter pressure axis must not move the series on screen, so its
                // bounds stay the same from the bottom origin.
                Assert.Equal(before, after);
            }
        }

        [Fact]
        public void PointInsertedOutOfOrderReplacesTheOldSegment()
        {
            using (TestChart chart = new TestChart())
            {
                chart.Add("温度", 45, 14);
                chart.Add("温度", 50, 15);
                chart.Add("温度", 55, 17.5f);
                // X 52 lies between 50 and 55, so this point goes between them, and the 50–55 line
                // is replaced by 50–52 and 52–55.
                chart.Add("温度", 52, 90);

                Bitmap bmp = TestChart.Snapshot(chart.Graph.PanelList["温度"].MemGraph);
                // the old 50–55 segment passed (52.5, 16.25); the spike reaches (52, 90)
                Assert.False(TestChart.HasColorNear(bmp, 210, bmp.Height - 65, Color.Red));
                Assert.True(TestChart.HasColorNear(bmp, 208, bmp.Height - 360, Color.Red));
                Assert.Equal(55f, chart.Graph.PanelList["温度"].MaxAxisX);

                // a second point before the first is sorted too: no line from 45 on to 55
                chart.Add("圧力", 50, 40);
                chart.Add("圧力", 45, 10);
                chart.Add("圧力", 55, 10);
                bmp = TestChart.Snapshot(chart.Graph.PanelList["圧力"].MemGraph);
                // Sorted, the line runs 45–50–55 through values 10, 40 and 10: (47.5, 25) at x
                // 190, 100 px up, is on it, while (50, 10) at x 200, 40 px up, would only be on a
                // straight 45–55 line.
                Assert.True(TestChart.HasColorNear(bmp, 190, bmp.Height - 100, Color.Blue));
                Assert.False(TestChart.HasColorNear(bmp, 200, bmp.Height - 40, Color.Blue));
            }
        }
    
        [Fact]
        public void ClearEmptiesEverySeries()
        {
            using (TestChart chart = new TestChart())
            {
                foreach (GraphPanel panel in chart.Graph.PanelList)
                {
                    chart.Add(panel.Name, 5, 20);
                    chart.Add(panel.Name, 10, 25);
                }

                // Clear must leave every series with no points, MaxAxisX back at 0 and no pixel of
                // its color in its bitmap.
                chart.Graph.Clear();

                foreach (GraphPanel panel in chart.Graph.PanelList)
                {
                    Assert.Equal(0, panel.CountData);
                    Assert.Equal(0f, panel.MaxAxisX);
                    Assert.True(TestChart.Bounds(TestChart.Snapshot(panel.MemGraph), panel.GraphColor).IsEmpty);
                }
            }
        }

        [Fact]
        public void SeriesStyleAndUserVisibility()
        {
            using (TestChart chart = new TestChart(graph =>
            {
                // WriteLine false draws only the points, and UserVisible false hides the lime
                // pressure series.
                graph.PanelList["温度"].WriteLine = false;
                graph.PanelList["圧力"].GraphColor = Color.Lime;
                graph.PanelList["圧力"].UserVisible = false;
            }))
            {
                chart.Add("温度", 5, 50);
                chart.Add("温度", 20, 50);
                chart.Add("圧力", 5, 20);
                chart.Add("圧力", 20, 25);

                // points at 20 and 80 px, and no line between them
                Bitmap bmp = TestChart.Snapshot(chart.Graph.PanelList["温度"].MemGraph);
                // X 5 and 20 map to x 20 and 80, both 200 px up for the value 50; x 50 lies
                // between them and must stay empty.
                Assert.True(TestChart.HasColorNear(bmp, 20, bmp.Height - 200, Color.Red));
                Assert.True(TestChart.HasColorNear(bmp, 80, bmp.Height - 200, Color.Red));
                Assert.False(TestChart.HasColorNear(bmp, 50, bmp.Height - 200, Color.Red));

                // neither the series nor its legend row is on the screen
                Bitmap screen = chart.Screen();
                Assert.True(TestChart.Bounds(screen, Color.Lime).IsEmpty);
                for (int x = 0; x < screen.Width; x++)
                    for (int y = 0; y < 40; y++)
                        Assert.NotEqual(Color.Lime.ToArgb(), screen.GetPixel(x, y).ToArgb());
            }
        }
    }
}
