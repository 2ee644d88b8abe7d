/*
 * Checks the Y axis list's rules and how the axis types convert. It covers reordering axes for
 * display, the limits on how many Y axes are shown and kept, the text and constructor forms of a
 * conversion entry, and BinaryFormatter round trips of both axis types, also under a comma-decimal
 * culture. ThreeAxes builds a fresh three-axis list for each test, and Order flattens a list to
 * text that one assertion can compare.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

namespace Cymeren.ZenriNia.Tests
{
    /// <summary>The Y axis list's order rules and the axes' serialization.</summary>
    public class AxisTests
    {
        static AxisInfoYList ThreeAxes()
        {
            AxisInfoYList list = new AxisInfoYList();
            list.Add(TestChart.Axis("温度", 100, Color.Red));
            list.Add(TestChart.Axis("圧力", 50, Color.Blue));
            list.Add(TestChart.Axis("流量", 20, Color.Green));
            return list;
        }

        /// <summary>
        /// Writes each axis as name, DispIndex and L or R for LeftMemori, so "流量0L 温度1R" means 流量
        /// is shown first with its scale on the left.
        /// </summary>
        static string Order(AxisInfoYList list)
        {
            string order = "";
            foreach (AxisInfoY axis in list)
            {
                order += axis.Name + axis.DispIndex + (axis.LeftMemori ? "L" : "R") + " ";
            }
            return order.Trim();
        }

        [Fact]
        public void SetDispAxisYPutsTheNamedAxesFirstInTheirOrder()
        {
            AxisInfoYList list = ThreeAxes();
            // The named axes move to the front in the given order, only the first gets the left
            // scale, and the remaining axis follows with the next index; an unknown name returns
            // false.
            Assert.True(list.SetDispAxisY("流量", "温度"));
            Assert.Equal("流量0L 温度1R 圧力2R", Order(list));

            Assert.False(list.SetDispAxisY("風速"));
        }

        [Fact]
        public void YAxesCountAndBaseAxisFollowTheirRules()
        {
            using (TestChart chart = new TestChart())
            {
                RaldeTro graph = chart.Graph;
                // After 3 and then 0 the count still reads 2, while 1 is taken as set.
                graph.Y_Count = 3;
                graph.Y_Count = 0;
                Assert.Equal(2, graph.Y_Count);
                graph.Y_Count = 1;
                Assert.Equal(1, graph.Y_Count);

                // The chosen base axis moves to index 0 with the left scale, and the other axis
                // follows on the right.
                Assert.True(graph.SetBaseAxisYName("圧力"));
                Assert.Equal("圧力0L 温度1R", Order(graph.AxisYList));

                bool result = true;
                // An unknown name raises exactly one message box, returns false and leaves the
                // order as it was.
                Assert.Equal(new[] { "指定されたＹ軸名は存在しません。" }, TestChart.ClosingMessageBoxes(() => result = graph.SetBaseAxisYName("風速")));
                Assert.False(result);
                Assert.Equal("圧力0L 温度1R", Order(graph.AxisYList));

                // hiding an axis' description narrows its bitmap as its Width says
                AxisInfoY pressure = graph.AxisYList["圧力"];
                // With its description shown the axis bitmap is 70 px wide; hiding the description
                // must shrink the bitmap to the axis's own Width.
                Assert.Equal(70, pressure.Mem_All.Width);
                pressure.Descript_visible = false;
                Assert.Equal(pressure.Width, pressure.Mem_All.Width);

                // a list made shorter after Y_Count 2 paints only the axes it holds
                graph.Y_Count = 2;
                using (Bitmap bmp = new Bitmap(graph.Width, graph.Height))
                {
                    graph.DrawToBitmap(bmp, new Rectangle(Point.Empty, bmp.Size));
                    // Removing an axis between two paints makes the list shorter than the count
                    // set just before; drawing must cope, and Y_Count then reports the list's
                    // size.
                    graph.AxisYList.RemoveAt(1);
                    graph.DrawToBitmap(bmp, new Rectangle(Point.Empty, bmp.Size));
                }
                Assert.Equal(1, graph.Y_Count);
            }

            AxisInfoYList list = ThreeAxes();
            // A list of three refuses a fourth axis with an exception and stays at three.
            Assert.Throws<ArgumentOutOfRangeException>(() => list.Add(TestChart.Axis("風速", 10, Color.Black)));
            Assert.Equal(3, list.Count);
        }

        [Fact]
        public void ConversionInfoConvertsToTextAndToConstructorCode()
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(AxisConvertInfo));
            // The text form holds Tani, ConvValue, Scale, ScaleWidth, Keta整数部 and Keta小数部 in that
            // order, and converting back must give the same text.
            AxisConvertInfo info = (AxisConvertInfo)converter.ConvertFrom("mm,0.5,1,10,3,2");
            Assert.Equal("mm", info.Tani);
            Assert.Equal(0.5, info.ConvValue);
            Assert.Equal(1f, info.Scale);
            Assert.Equal(10, info.ScaleWidth);
            Assert.Equal(3, info.Keta整数部);
            Assert.Equal(2, info.Keta小数部);
            Assert.Equal("mm,0.5,1,10,3,2", converter.ConvertTo(info, typeof(string)));

            // The InstanceDescriptor describes a constructor call; invoking it must rebuild an
            // entry with the same six values.
            InstanceDescriptor descriptor = (InstanceDescriptor)converter.ConvertTo(info, typeof(InstanceDescriptor));
            AxisConvertInfo built = (AxisConvertInfo)descriptor.Invoke();
            Assert.Equal("mm,0.5,1,10,3,2", converter.ConvertTo(built, typeof(string)));

            // a comma-decimal culture writes and reads the same text
            TestChart.InCulture("de-DE", () =>
            {
                AxisConvertInfo fraction = new AxisConvertInfo("分", 1.5, 60.5f, 4, 5, 1);
                Assert.Equal("分,1.5,60.5,4,5,1", converter.ConvertTo(fraction, typeof(string)));
                AxisConvertInfo back = (AxisConvertInfo)converter.ConvertFrom("分,1.5,60.5,4,5,1");
                Assert.Equal(1.5, back.ConvValue);
                Assert.Equal(60.5f, back.Scale);
                Assert.Equal(4, back.ScaleWidth);
            });
        }

        static T RoundTrip<T>(T axis)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, axis);
                // The stream must be rewound after writing, or Deserialize would start at its end.
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }

        [Fact]
        public void XAxisComesBackWholeFromSerialization()
        {
            AxisInfoX axis = new AxisInfoX();
            axis.Name = "時間軸";
            axis.RangeMin = 10;
            axis.RangeMax = 200.5f;
            axis.Description = "経過時間";
            axis.AxisColor = Color.DarkGreen;

            AxisInfoX copy = RoundTrip(axis);
            Assert.Equal("時間軸", copy.Name);
            Assert.Equal(10f, copy.RangeMin);
            Assert.Equal(200.5f, copy.RangeMax);
            Assert.Equal("経過時間", copy.Description);
            Assert.Equal(Color.DarkGreen, copy.AxisColor);

            // a comma-decimal culture, and a range with eight digits
            axis.RangeMin = 16777215;
            TestChart.InCulture("de-DE", () => copy = RoundTrip(axis));
            Assert.Equal(16777215f, copy.RangeMin);
            Assert.Equal(200.5f, copy.RangeMax);
        }

        [Fact]
        public void YAxisComesBackWholeFromSerialization()
        {
            AxisInfoY copy = RoundTrip(new AxisInfoY("圧力", -5, 50, "圧力の説明", Color.FromArgb(10, 20, 30)));
            Assert.Equal("圧力", copy.Name);
            Assert.Equal(-5f, copy.RangeMin);
            Assert.Equal(50f, copy.RangeMax);
            Assert.Equal("圧力の説明", copy.Description);
            // ToArgb compares only the color value, not the other state that Color equality also
            // takes into account.
            Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), copy.AxisColor.ToArgb());
        }
    }
}
