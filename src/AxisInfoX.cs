/*
 * Renders a horizontal chart axis into two off-screen buffers. One is a tick strip sized from the
 * value range; the other is a composite image of width DrawWidth holding a visible window of that
 * strip, a bracketed unit label on the right and an optional description band below. The base
 * class's lazy getters drive the work: Mem_Memori runs DrawMem, which first reallocates the strip
 * through CreateMemoryMem when the range or scale changed. Mem_All runs DrawAll, which reallocates
 * through CreateMemoryAll and then pulls the strip in through Mem_Memori and RectMemori. Setters
 * here and in the base only raise dirty flags, so nothing is redrawn until one of those getters is
 * read.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

using System.Drawing;
using System.Drawing.Design;

namespace Cymeren.ZenriNia
{
    [Serializable()]
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class AxisInfoX : _AxisInfo
    {
        #region 定数
        /// <summary>
        /// Width of each tick label box, also added to the strip length so the last label fits.
        /// </summary>
        public const int MEMORI_DISP_WIDTH = 40;
        /// <summary>
        /// Width kept at the right of the composite for the unit label.
        /// </summary>
        public const int TANI_WIDTH = 50;
        #endregion

        #region 変数
        /// <summary>
        /// Composite width; CreateMemoryAll refuses to allocate while it is zero or less.
        /// </summary>
        private int m_width = 0;
        private int m_offsetX = 0;

        #endregion

        #region コンストラクタ
        public AxisInfoX()
            : base()
        {
        }
        /// <summary>
        /// The serialization base constructor restores the saved name, range, description and
        /// colour.
        /// </summary>
        public AxisInfoX(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion

        #region プロパティ
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int DrawWidth
        {
            get { return m_width; }
            // A new width forces reallocation, after which CreateMemoryAll marks the layout and
            // every region stale.
            set
            {
                if (m_width != value)
                {
                    m_width = value;
                    m_bReCreateAll = true;
                }
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int OffsetX
        {
            get { return m_offsetX; }
            set
            {
                if (m_offsetX != value)
                {
                    // Negative offsets are ignored; a change only marks the tick window stale,
                    // since the strip itself is unchanged.
                    if (value >= 0)
                    {
                        m_offsetX = value;
                        m_bReDrawAll_Mem = true;
                    }
                }
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int MemoriWidth
        {
            // Reading Mem_Memori may redraw the strip first; with a 241-wide strip this returns
            // 201.
            get { return Mem_Memori.Width - MEMORI_DISP_WIDTH; }
        }
        #endregion

        /// <summary>
        /// Rebuilds the strip now instead of on the next Mem_Memori read; the composite is not
        /// marked stale, so ReDraw or ReDrawMomori is also needed for the composed image to show
        /// the change.
        /// </summary>
        public override void ReBuild()
        {
            m_bReCreateMem = true;
            m_bReDrawMem = true;
            DrawMem();
         
        }

        #region メソッド
        protected override bool CreateMemoryAll()
        {
            bool bRetVal = true;

            if (!m_bReCreateAll)
                return true;

            if (bRetVal)
            {
                // Failure leaves m_bReCreateAll set, so the next Mem_All read tries again.
                if (m_width <= 0)
                    bRetVal = false;
            }
            if (bRetVal)
            {
                int height = AXISX_HEIGHT;
                if (m_bDispDesc)
                {
                    height += DESCRIPT_WIDTH; 
                }
                bRetVal = m_memAll.CreateDoubleBuffer(m_width, height);
            }

            if (bRetVal)
            {
                m_bReCreateAll = false;
                // A new buffer is blank and may be a new size, so layout and all regions are
                // redone.
                m_bCalcArea = true;
                m_bReDrawAll_Mem = true;
                m_bReDrawAll_Tani = true;
                m_bReDrawAll_Desc = true;
            }

            return bRetVal;
        }

        protected override bool CreateMemoryMem()
        {
            bool bRetVal = true;

            if (!m_bReCreateMem)
                return true;

            // Equal range ends, a zero scale or a zero step width allocate nothing and leave
            // m_bReCreateMem set for a retry.
            if ((m_min == m_max) || (Scale == 0f) || (ScaleWidth == 0))
                bRetVal = false;

            if (bRetVal)
            {
                // Example: range 0 to 100 with Scale 10 gives 10 steps; ScaleWidth 20 and
                // ConvValue 1 then give 20*10*1 + 1 + 40 = 241 pixels by 30.
                int scalecount = (int)((RangeMax - RangeMin) / Scale);

                int memlength = (int)(ScaleWidth * scalecount * ConvValue) + 1 + MEMORI_DISP_WIDTH;
                bRetVal = m_memMemori.CreateDoubleBuffer(memlength, AXISX_HEIGHT);
            }

            if (bRetVal)
            {
                m_bReCreateMem = false;
                m_bReDrawMem = true;
            }

            return bRetVal;
        }

        protected override bool CalcArea()
        {
            bool bRetVal = true;
            Point pt = Point.Empty;

            if (!m_bCalcArea)
                return true;

            if (bRetVal)
            {
                // Example: DrawWidth 300 gives tick window (0,0,250,30), description band
                // (0,30,250,20) and unit box (250,0,50,30). At 50 or less the window and band are
                // empty, while the unit box is still placed at DrawWidth minus 50.
                int memlength = m_width - TANI_WIDTH;
                if (memlength <= 0)
                {
                    m_rectMem = Rectangle.Empty;
                    m_rectDesc = Rectangle.Empty;
                }
                else
                {
                    m_rectMem = new Rectangle(Point.Empty, new Size(memlength, AXISX_HEIGHT));                
                    pt.X = 0;
                    pt.Y = AXISX_HEIGHT;
                    m_rectDesc = new Rectangle(pt, new Size(memlength, DESCRIPT_WIDTH));

                }
            }

            if (bRetVal)
            {
                pt.X = m_width - TANI_WIDTH;
                pt.Y = 0;
                m_rectTani = new Rectangle(pt, new Size(TANI_WIDTH, AXISX_HEIGHT));
            }

            if (bRetVal)
            {
                m_bCalcArea = false;
                m_bReDrawAll_Mem = true;
                m_bReDrawAll_Tani = true;
                m_bReDrawAll_Desc = true;
            }

            return bRetVal;
        }

        protected override void DrawAll()
        {
            bool bRetVal = true;
            Font fonttani = null;
            Font fontDescript = null;
            StringFormat sf = new StringFormat();

            if (bRetVal)
            {
                // A failed allocation skips all drawing and keeps the flags, so each Mem_All read
                // retries.
                if (m_bReCreateAll)
                    bRetVal = CreateMemoryAll();
            }

            if (bRetVal)
            {
                if (m_bReDrawAll_Mem || m_bReDrawAll_Tani || m_bReDrawAll_Desc)
                {

                    if (m_bReDrawAll_Mem)
                    {
                        // Clearing wipes the unit and description too, hence both are flagged for
                        // repaint below.
                        if (m_memAll.Graphics != null)
                            m_memAll.Graphics.Clear(Color.Transparent);

                        // Copies a RectMemori-sized piece of the strip, with OffsetX as the
                        // horizontal position in the strip, to the composite origin, so changing
                        // OffsetX scrolls the visible ticks.
                        Mem_Memori.CopyRender(m_memAll.Graphics, new Point(0, 0), new Point(m_offsetX, 0), RectMemori.Size);

                        m_bReDrawAll_Mem = false;
                        m_bReDrawAll_Tani = true;
                        m_bReDrawAll_Desc = true;
                    }

                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Center;

                    if (m_bReDrawAll_Tani)
                    {
                        string sTani;
                        sTani = "【" + m_CurrentInfo.Tani + "】";
                        // Fonts fitted here are disposed at the end of the method; a null font
                        // skips the text but the flag is still cleared.
                        fonttani = Utils.GetAutoFont(m_memAll.Graphics, RectTani, sTani, FontStyle.Bold);
                        if (m_memAll.Graphics != null && fonttani != null)
                            m_memAll.Graphics.DrawString(sTani, fonttani, Brushes.Black, RectTani, sf);

                        m_bReDrawAll_Tani = false;
                    }

                    if (m_bReDrawAll_Desc)
                    {
                        if (m_bDispDesc)
                        {
                            fontDescript = Utils.GetAutoFont(m_memAll.Graphics, RectDescription, m_Description, FontStyle.Bold);

                            if (m_memAll.Graphics != null && fontDescript != null)
                                m_memAll.Graphics.DrawString(m_Description, fontDescript, Brushes.Black, RectDescription, sf);
                        }
                        m_bReDrawAll_Desc = false;
                    }
                }
            }

            if (fonttani != null)
                fonttani.Dispose();

            if (fontDescript != null)
                fontDescript.Dispose();

            sf.Dispose();
        }

        protected override void DrawMem()
        {
            bool bRetVal = true;

            // 初回DrawMemの初期化
            if (bRetVal)
            {
                // Failure leaves m_bReDrawMem set, so Mem_Memori retries on every read.
                if (m_bReCreateMem)
                    bRetVal = CreateMemoryMem();
            }

            if (bRetVal)
            {
                if (!m_bReDrawMem)
                    return;
            }

            if (bRetVal)
            {

                m_aryPoint.Clear();

                Pen axisPen = new Pen(m_color, AXIS_THICKNESS);

                Pen memoriPen = new Pen(m_color, MEMORI_THICKNESS);
                SolidBrush memoriBrush = new SolidBrush(m_color);

                // The axis runs from 20 pixels in to 21 short of the right edge; a 241-wide strip
                // gives 20 to 220.
                float centerpos = AXIS_MEMORI_WITDH + 10;
                float endPos = m_memMemori.Width - AXIS_MEMORI_WITDH * 2 - AXIS_THICKNESS;

                m_memMemori.Graphics.DrawLine(axisPen, new PointF(centerpos, 0), new PointF(endPos, 0));

                int count = 0;
                float pos = centerpos;
                float des = pos - AXIS_MEMORI_WITDH * 2;

                string sFormatString = string.Format("F{0}", m_CurrentInfo.Keta小数部);

                while (pos <= endPos)
                {
                    // Stored points equal each label box's left edge (tick position minus 20), so
                    // the first one is 0.
                    m_aryPoint.Add((pos - AXIS_MEMORI_WITDH * 2));

                    int iMemoryWidth = 0;
                    // Every iMemoryWidth-th tick is major and labelled: ConvValue 1 gives every
                    // 2nd, 0.5 every 4th; above 2 the quotient truncates to 0 and falls back to
                    // every 2nd.
                    iMemoryWidth = (int)(2 / m_CurrentInfo.ConvValue);
                    if (iMemoryWidth == 0)
                    {
                        iMemoryWidth = 2;
                    }

                    if (count % iMemoryWidth == 0)
                    {
                        // The first major tick sits at the axis start and gets only its label.
                        if (count != 0)
                        {
                            // Ｘ軸大めもり
                            m_memMemori.Graphics.DrawLine(memoriPen, new PointF(pos, 0), new PointF(pos, Scale10_Width));
                        }

                        // 値の表示
                        SizeF szMemori = new SizeF(MEMORI_DISP_WIDTH, AXIS_MEMORI_WITDH * 2);
                        RectangleF rectangle = new RectangleF(new PointF(des, 10f), szMemori);

                        // Fitted once for the digit count and then cached: 3 integer and 2
                        // fractional digits give 6 characters, one of them for the decimal point.
                        if (m_MemoriFont == null)
                        {
                            int dot = m_CurrentInfo.Keta整数部;
                            if (m_CurrentInfo.Keta小数部 != 0)
                            {
                                dot += (m_CurrentInfo.Keta小数部 + 1);
                            }
                            m_MemoriFont = Utils.GetAutoFont(m_memMemori.Graphics, rectangle, dot);
                        }

                        StringFormat stf = new StringFormat();
                        stf.Alignment = StringAlignment.Center;
                        stf.LineAlignment = StringAlignment.Center;
                        string str = "{0:" + sFormatString + "}";

                        int kijun = 0;
                        // With Scale 10, kijun is 10 and each count adds 5 to the minimum; with
                        // Scale 0.1 the else branch adds 0.5 per count, shown with Keta小数部
                        // decimals.
                        if (m_CurrentInfo.Scale > 1.0f)
                        {
                            kijun = (int)m_CurrentInfo.Scale;
                            string sMemoriValue = string.Format(str, m_min + m_CurrentInfo.Scale * count * 5f / kijun);

                            if (m_MemoriFont != null)
                                m_memMemori.Graphics.DrawString(sMemoriValue, m_MemoriFont, memoriBrush, rectangle, stf);
                        }
                        else
                        {
                            string sMemoriValue = string.Format(str, m_min + m_CurrentInfo.Scale * count * 5f);
                            if (m_MemoriFont != null)                                    
                                m_memMemori.Graphics.DrawString(sMemoriValue, m_MemoriFont, memoriBrush, rectangle, stf);
                        }
                        stf.Dispose();
                    }
                    else
                    {
                        // Ｘ軸中めもり
                        m_memMemori.Graphics.DrawLine(memoriPen, new PointF(pos, 0), new PointF(pos, Scale05_Width));
                    }

                    count++;

                    // Recomputed from the start rather than accumulated; ScaleWidth 20 and
                    // ConvValue 1 place ticks at 20, 120 and 220 on a 241-wide strip.
                    pos = centerpos + m_CurrentInfo.ScaleWidth * ((float)ConvValue) * count * 5f;
                    des = pos - AXIS_MEMORI_WITDH * 2;
                }

                axisPen.Dispose();
                memoriPen.Dispose();
                memoriBrush.Dispose();
            }

            if (bRetVal)
            {
                m_bReDrawMem = false;
            }
        }
        #endregion
    }
}
