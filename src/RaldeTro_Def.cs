/*
 * GraphArea computes and caches every rectangle the control paints into: the overall area inside
 * the margins, the Y axis areas, the X axis area and the plot area. Each property getter calls
 * CalcArea, which returns immediately unless Invalidate has set the recalculation flag. A failed
 * calculation leaves the flag set and the earlier rectangles in place, so the next read tries
 * again. As a side effect, a successful pass pushes DrawHeight and DrawWidth into the Y axis list
 * and the X axis.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;

namespace Cymeren.ZenriNia
{
    public partial class RaldeTro
    {
    #region Auxiliary Definition
    private class GraphArea
    {
        private RaldeTro m_Parent = null;
        /// <summary>
        /// Starts true, so the first property read performs the calculation.
        /// </summary>
        private bool m_bRecalc = true;

        /// <summary>
        /// The plot origin. X is the last column of the first Y axis, and Y is the top of the X
        /// axis band.
        /// </summary>
        private System.Drawing.Point m_poOriginal = System.Drawing.Point.Empty;
		private System.Drawing.Point m_poOffset = System.Drawing.Point.Empty;

        private System.Drawing.Rectangle m_areaAll = System.Drawing.Rectangle.Empty;
        private System.Drawing.Rectangle m_areaAxisX = System.Drawing.Rectangle.Empty;
        private List<System.Drawing.Rectangle> m_areaListAxisY = new List<Rectangle>();
        private System.Drawing.Rectangle m_areaGraph = Rectangle.Empty;

        public GraphArea( RaldeTro graph )
        {
            Trace.Assert( graph != null );
            m_Parent = graph;
        }

        public System.Drawing.Rectangle AreaAll
        {
            get { CalcArea(); return m_areaAll; }
        }

        public System.Drawing.Rectangle AreaAxisX
        {
            get { CalcArea(); return m_areaAxisX; }
        }

        public System.Drawing.Rectangle AreaAxisX_Memori
        {
            get { CalcArea(); 
                // The unit caption's width is cut, as it is from the plot width and the X scroll
                // width, and the height is that of the tick strip.
                return new Rectangle( m_areaAxisX.Location, new Size( m_areaAxisX.Width - AxisInfoX.TANI_WIDTH, AxisInfoX.AXISX_HEIGHT ) ); }
        }

        public List<System.Drawing.Rectangle> AreaListAxisY
        {
            get { CalcArea(); return m_areaListAxisY; }
        }

        /// <summary>
        /// The first axis's tick strip: shifted right by DESCRIPT_WIDTH, and below the TANI_HEIGHT
        /// unit label. It is Empty when there are no axes.
        /// </summary>
        public System.Drawing.Rectangle AreaAxisY_Memori
        {
            get { 
                Rectangle rcAreaAxisY_Memori = Rectangle.Empty;
                CalcArea();
                if( m_areaListAxisY.Count > 0 )
                {
                    rcAreaAxisY_Memori = new Rectangle( new Point( m_areaListAxisY[0].Left + AxisInfoY.DESCRIPT_WIDTH,
                        m_areaListAxisY[0].Top + AxisInfoY.TANI_HEIGHT ), new System.Drawing.Size( AxisInfoY.AXISY_WIDTH, m_areaListAxisY[0].Height - AxisInfoY.TANI_HEIGHT ) );
                }
                return rcAreaAxisY_Memori;
            }
        }

        public Rectangle AreaGraph
        {
            get { CalcArea();
                return m_areaGraph;
            }
        }

        public int AxisXDrawWidth
        {
            get { CalcArea(); return m_areaAxisX.Width - AxisInfoX.TANI_WIDTH; }
        }

        public int AxisYDrawHeight
        {
            get {
                // The layout is calculated first; with no Y axis area this returns 0, because
                // reading m_areaListAxisY[0] would throw.
                CalcArea();
                if( m_areaListAxisY.Count == 0 )
                {
                    return 0;
                }
                return m_areaListAxisY[0].Height - AxisInfoY.TANI_HEIGHT; }
        }

        public void Invalidate()
        {
            m_bRecalc = true;
        }

        /// <summary>
        /// Returns false without touching the cached rectangles when the client area is 0x0, the X
        /// axis is missing, the Y axis list is empty, or the remaining area has no positive size.
        /// </summary>
        public bool CalcArea()
        {
            bool bRet = true;
            int nVScroll = 0;
            int nHScroll = 0;
            int nDescript = 0;


            Rectangle rectAll = Rectangle.Empty;

            // reference origin of graph
            if( !m_bRecalc )
            {
                return bRet;
            }

            if( bRet )
            {
                Size szClient = m_Parent.ClientSize;			// クラアント領域

                // IsEmpty is true only for 0x0. A client area with just one zero side is caught by
                // the positive-size check further down.
                if( szClient.IsEmpty )
                {
                    bRet = false;
                }
            }
            if( bRet && m_Parent.AxisX == null )
            {
                bRet = false;
            }
            if( bRet && m_Parent.AxisYList.Count == 0 )
            {
                bRet = false;
            }

            if( bRet )
            {
                if( m_Parent.ScrollX_Visible == true )
                {
                    nHScroll = m_Parent.ScrollX.Height;
                }
                else
                {
                    nHScroll = 0;
                }
            }

            if( bRet )
            {
                if( m_Parent.ScrollY_Visible == true )
                {
                    nVScroll = m_Parent.ScrollY.Width;
                }
                else
                {
                    nVScroll = 0;
                }
            }

            if( bRet )
            {
                if( m_Parent.Description_Visible == true )
                {
                    nDescript = m_Parent.Description.Height;
                }
                else
                {
                    nDescript = 0;
                }
            }

            #region 全体領域計算

            if( bRet )
            {
                Point po = new Point();

                // For a 732x431 client area with a 17 px scroll bar on each side and a 40 px
                // description, the origin is (19, 42) and the size is 711x370.
                po.X = RaldeTro.Margin_X + nVScroll;
                po.Y = RaldeTro.Margin_Y + nDescript;

                Size sz = new Size();
                Size szClient = m_Parent.ClientSize;			// クラアント領域
                sz.Width = szClient.Width - RaldeTro.Margin_X * 2 - nVScroll;
                sz.Height = m_Parent.ClientSize.Height - RaldeTro.Margin_Y * 2 - nHScroll - nDescript;

                if( sz.Width > 0 && sz.Height > 0 )
                {
                    m_areaAll = new Rectangle( po, sz );
                }
                else
                {
                    bRet = false;
                }
            }
            if( bRet )
            {
                rectAll = m_areaAll;
            }
            #endregion


            #region Ｙ軸
            if( bRet )
            {
                AxisInfoY pAxisY = null;
                // Ｙ軸の求める基準点とエリアを計算
                if( m_Parent.AxisYList.Count == 0 )
                {
                    bRet = false;
                }
                else
                {
                    pAxisY = m_Parent.AxisYList[0];
                    m_poOriginal.X = rectAll.Left + RaldeTro.AxisY_Margin + pAxisY.Width - 1 ;	//Y軸幅　+ Ｙ軸単位幅
                }

                if( bRet )
                {
                    m_poOriginal.Y = rectAll.Bottom - m_Parent.AxisX.Height;
                }
            }

            if( bRet )
            {
                m_areaListAxisY.Clear();
                // The first axis extends AxisY_Margin below the origin, into the X axis band. This
                // height is also pushed to the list as DrawHeight.
                int height = rectAll.Height - m_Parent.AxisX.Height + RaldeTro.AxisY_Margin;
                m_Parent.AxisYList.DrawHeight = height;
                m_areaListAxisY.Add( new Rectangle( new Point( rectAll.Left + RaldeTro.AxisY_Margin, rectAll.Top ), new Size( m_Parent.AxisYList[0].Width, height  ) ) );

                int nWidth = 0;
                // The other axes are packed against the right edge. With two more axes of widths
                // 40 and 50, a margin of 10 and a right edge of 500, area 1 starts at 400 with
                // width 50, and area 2 starts at 460 with width 40.
                for( int i = 1; i < m_Parent.Y_Count; i++ )
                {
                    nWidth += m_Parent.AxisYList[i].Width + RaldeTro.AxisY_Margin;
                }

                for( int i = m_Parent.Y_Count - 1; i >= 1; i-- )
                {
                    m_areaListAxisY.Add( new Rectangle( new Point( rectAll.Left + rectAll.Width - nWidth + RaldeTro.AxisY_Margin, rectAll.Top ), new Size( m_Parent.AxisYList[i].Width, height ) ) );
                    nWidth -= m_Parent.AxisYList[i].Width + RaldeTro.AxisY_Margin;
                }
            }
            #endregion

            #region Ｘ軸

            if( bRet )
            {
                // The X axis area starts 20 px left of the origin. It ends at area 1's left edge
                // when extra Y axes exist, or at the right edge otherwise.
                m_areaAxisX.Location = new System.Drawing.Point( m_poOriginal.X - 20, m_poOriginal.Y );
                int width = 0;
                if( m_Parent.Y_Count > 1 )
                {
                    width = m_areaListAxisY[1].Left - 1 - m_areaAxisX.Left + 1;
                }
                else
                {
                    width = rectAll.Right - m_areaAxisX.Left;
                }
                m_areaAxisX.Size = new Size( width, m_Parent.AxisX.Height );
                m_Parent.AxisX.DrawWidth = width;
            }
            #endregion

            #region グラフ
            if( bRet )
            {
                // The plot starts below the Y axes' unit label (20 px) and ends where the X axis's
                // unit caption (50 px) begins. The +1 includes the origin row.
                m_areaGraph = new Rectangle(m_poOriginal.X, m_areaAll.Top + AxisInfoY.TANI_HEIGHT, m_areaAxisX.Right - AxisInfoX.TANI_WIDTH - m_poOriginal.X, 
                    m_poOriginal.Y - (m_areaAll.Top + AxisInfoY.TANI_HEIGHT) + 1);
            }
            #endregion
            // The flag is cleared only on success, so a failed pass is retried on the next read.
            if( bRet )
            {
                m_bRecalc = false;
            }
            return bRet;
        }
    }
    #endregion
    }
}
