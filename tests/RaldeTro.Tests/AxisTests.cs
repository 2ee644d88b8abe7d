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
            Assert.True(list.SetDispAxisY("流量", "温度"));
            Assert.Equal("流量0L 温度1R 圧力2R", Order(list));

            Assert.False(list.SetDispAxisY("風速"));
        }

        static T RoundTrip<T>(T axis)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, axis);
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
        }

        [Fact]
        public void YAxisComesBackWholeFromSerialization()
        {
            AxisInfoY copy = RoundTrip(new AxisInfoY("圧力", -5, 50, "圧力の説明", Color.FromArgb(10, 20, 30)));
            Assert.Equal("圧力", copy.Name);
            Assert.Equal(-5f, copy.RangeMin);
            Assert.Equal(50f, copy.RangeMax);
            Assert.Equal("圧力の説明", copy.Description);
            Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), copy.AxisColor.ToArgb());
        }
    }
}
