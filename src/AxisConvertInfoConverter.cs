/*
 * Converts AxisConvertInfo values to and from a six-field comma-separated string, so they can be
 * edited as text, and supplies an InstanceDescriptor for designer code generation. ConvertTo
 * writes Tani, ConvValue, Scale, ScaleWidth, Keta整数部 and Keta小数部 in that order, and ConvertFrom
 * reads them back purely by position, so the two methods must keep the same field order. Any other
 * source or destination type is handed to ExpandableObjectConverter, which also supplies
 * expandable sub-property editing.
 */
#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

namespace Cymeren.ZenriNia
{
    public class AxisConvertInfoConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// String input is accepted so that text typed into an editor can be parsed back by
        /// ConvertFrom.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // 値がstring型かどうか確認
            if (value is string)
            {
                // データ値変換位置
                int iIndex = 0;
                // string型はカンマ区切りと定義しデータを解析する
                string strVal = (string)value;
                // Fields are read by position. For example, "mm,0.5,1,10,3,2" gives Tani "mm",
                // ConvValue 0.5, Scale 1, ScaleWidth 10, Keta整数部 3 and Keta小数部 2. Fewer than six
                // fields throws IndexOutOfRangeException, and a non-numeric field throws
                // FormatException.
                string[] arrVal = strVal.Split(',');

                AxisConvertInfo aInfo = new AxisConvertInfo();
                aInfo.Tani = arrVal[iIndex++];
                // Numbers are parsed with the invariant culture, as ConvertTo writes them, so a
                // comma-decimal culture cannot split them into extra fields.
                aInfo.ConvValue = Double.Parse(arrVal[iIndex++], System.Globalization.CultureInfo.InvariantCulture);
                aInfo.Scale = float.Parse(arrVal[iIndex++], System.Globalization.CultureInfo.InvariantCulture);
                aInfo.ScaleWidth = int.Parse(arrVal[iIndex++]);
                aInfo.Keta整数部 = int.Parse(arrVal[iIndex++]);
                aInfo.Keta小数部 = int.Parse(arrVal[iIndex++]);
                return aInfo;
            }
            return base.ConvertFrom(context, culture, value);
        }
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(AxisConvertInfo))
            {
                return true;
            }
            if (destinationType == typeof(InstanceDescriptor))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type dstType)
        {
            // AxisConvertInfo型をstring型に変換
            if (dstType == typeof(string) && value is AxisConvertInfo)
            {
                // 戻り値はカンマ区切りで返す
                string convInfoStr = "";
                
                convInfoStr += ((AxisConvertInfo)value).Tani;
                convInfoStr += ",";
                // ConvValue and Scale are written with the invariant culture, so they always use a
                // period as the decimal mark and cannot collide with the comma delimiter.
                convInfoStr += ((AxisConvertInfo)value).ConvValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
                convInfoStr += ",";
                convInfoStr += ((AxisConvertInfo)value).Scale.ToString(System.Globalization.CultureInfo.InvariantCulture);
                convInfoStr += ",";
                convInfoStr += ((AxisConvertInfo)value).ScaleWidth;
                convInfoStr += ",";
                convInfoStr += ((AxisConvertInfo)value).Keta整数部;
                convInfoStr += ",";
                convInfoStr += ((AxisConvertInfo)value).Keta小数部;
                return convInfoStr;
            }
            
            // シリアライズ対応（コード生成）
            if (dstType == typeof(InstanceDescriptor))
            {
                AxisConvertInfo convInfo = (AxisConvertInfo)value;

                System.Type type = typeof(AxisConvertInfo);
                // Looks up the public constructor whose parameters match the six fields in
                // ConvertTo's order. Generated designer code calls this constructor with the
                // current values.
                System.Reflection.ConstructorInfo constrMethod =
                    type.GetConstructor(new Type[] { typeof(string), typeof(double), typeof(float), typeof(int), typeof(int), typeof(int) });

                // If no matching constructor exists, control falls through to the base converter.
                if (constrMethod != null)
                {
                    return new InstanceDescriptor(constrMethod, new object[] { convInfo.Tani, convInfo.ConvValue,  convInfo.Scale,  convInfo.ScaleWidth,
                                                             convInfo.Keta整数部,  convInfo.Keta小数部                                     });
                }
            }
            return base.ConvertTo(context, culture, value, dstType);
        }
    }
}
