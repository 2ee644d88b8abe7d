/*
 * A user control that draws a scrollable multi-axis graph by copying pre-rendered off-screen
 * bitmaps, not by drawing the data on each paint. The X axis, every Y axis, the grid line and each
 * graph panel keep their own buffers (Mem_All, Mem_Memori, MemGraph), and OnPaint copies only the
 * parts that intersect the clip rectangle into rectangles that GraphArea lays out and caches. The
 * scroll bars turn their values into OffsetX/OffsetY, which shift where those copies read from.
 * The AxisX ChangeAxis and Zoom events rebuild the axis and grid, recalculate the layout, reset
 * the scroll ranges and redraw. The scale and zoom methods step through AxisX.AxisConvInfos using
 * ScaleCount, set the X range from the largest panel X value and re-render every panel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace Cymeren.ZenriNia
{
    [Serializable]
	public partial class RaldeTro : UserControl
    {
        /// <summary>
        /// Margin_X and Margin_Y are the pixels GraphArea.CalcArea leaves clear on each side of the
        /// client area.
        /// </summary>
        public const int Margin_X = 2;
        public const int Margin_Y = 2;
        /// <summary>
        /// AxisY_Margin serves several roles: the gap before each Y axis area, the height of the X
        /// scale-value band, and the strip cut from the first Y axis in OnPaint.
        /// </summary>
        public const int AxisY_Margin = 10;
        /// <summary>
        /// These three flags mirror the Visible state of Description, pnlBottom and pnlLeft.
        /// CalcArea reads them to decide whether space is reserved for those controls.
        /// </summary>
        bool m_bDescription = true;
        bool m_bScrollX = true;
        bool m_bScrollY = true;
        GraphDescription Description;
        private AxisInfoX m_axisX = null;
        private AxisInfoYList m_listAxisY = new AxisInfoYList();
        /// <summary>
        /// The number of Y axes laid out and painted. Y_Count clamps it against the list size.
        /// </summary>
        private int m_AxisYCount = 1;
        GraphArea m_GraphArea = null;
        GridLine m_gridLine = null;
        GraphPanelList m_listGraphPanel = null;

        private bool chgAutoScaleFlg;
        private int scaleCount;
        /// <summary>
        /// Set by AddPoints after its automatic scale step, so each data threshold (1000 and 36000)
        /// triggers one step at most.
        /// </summary>
        private float prevCountData;
        private bool flgScaleMinute;
        private bool flgScaleHour;
        private double prevConvValue;
        private int prevScrollMaximum;
        private int prevMemoriWidth;
        private int count;

        private float[] currentRangeMax = new float[4];

        #region コンストラクタ
		/// <summary>
		/// GraphArea only stores the reference here and reads the scroll bars and description
		/// later, when CalcArea runs. Because of that, it can be created before InitializeComponent
		/// builds those controls.
		/// </summary>
		public RaldeTro()
		{
			m_GraphArea = new GraphArea(this);
            m_listGraphPanel = new GraphPanelList(this);

            // Builds the default X axis and subscribes AxisX_ChangeAxis and AxisX_Zoom to its
            // events.
            InitializeAxisInfoX();
            InitializeComponent();
            this.DoubleBuffered = true;
            
		}
		#endregion

		/// <summary>
		/// The grid line is bound by name to the Y axis with the tallest tick strip, or gets the
		/// default constructor when no axis has a strip taller than 0. It is created only here, so
		/// m_gridLine stays null until Load has run.
		/// </summary>
		private void RaldeTro_Load( object sender, EventArgs e )
		{
            int n = getMaxAxisYIndex();
            if( n == -1 )
            {
                m_gridLine = new GridLine(this);
            }
            else
            {
                m_gridLine = new GridLine(this, m_listAxisY[n].Name);
            }

            // Both scroll calculations return early if the axis buffers do not exist yet.
            ChangeHScroll();

            
            ChangeVScroll();
		}

        #region プロパティ
        [Category("カスタム")]
        [DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Content )]
		[Description("Ｘ軸")]
		public AxisInfoX AxisX
		{
			get { return m_axisX; }
			// Only the field is replaced. The ChangeAxis and Zoom handlers are attached, in
			// InitializeAxisInfoX, to the axis object created there.
			set
			{
                m_axisX = value;
			}
		}

		[Category("カスタム")]
        [DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Content)]
		[Description("Ｙ軸リスト")]
		public AxisInfoYList AxisYList
		{
			get { return m_listAxisY; }
            set 
            { 
                // Replacing the list forces a layout recalculation and a redraw through
                // InvalidateGraph.
                m_listAxisY = value;
                InvalidateGraph();
            }
		}

        [Category("カスタム")]
		[Description("Ｘ軸方向スクロール表示・非表示")]
		public bool ScrollX_Visible
		{
			get { return m_bScrollX; }
			set
            {
                // These setters act only on a real change. The panel's visibility is what CalcArea
                // later reserves space for.
                if( m_bScrollX != value )
                {
                    m_bScrollX = value;
                    pnlBottom.Visible = value;
                    InvalidateGraph();
                }
            }
		}

		[Category("カスタム")]
		[Description("Ｙ軸方向スクロール表示・非表示")]
		public bool ScrollY_Visible
		{
			get { return m_bScrollY; }
			set
            {
                if( m_bScrollY != value )
                {
                    m_bScrollY = value;
                    pnlLeft.Visible = value;
                    InvalidateGraph();
                }
            }
		}

        [Category("カスタム")]
        [Description("グラフ説明部　表示・非表示")]
        public bool Description_Visible
        {
            get { return m_bDescription; }
            set
            {
                if( m_bDescription != value )
                {
                    m_bDescription = value;
                    Description.Visible = value;
                    InvalidateGraph();
                }
            }
        }

        [Category("カスタム")]
        [Description("Ｙ軸の本数")]
        public int Y_Count
        {
            get
            {
                // Reading clamps the stored count down to the list size when the list is not
                // empty. For example, a stored 3 with 2 axes is rewritten to 2 and returned. With
                // an empty list the stored value is returned unchanged.
                if( m_AxisYCount > m_listAxisY.Count && m_listAxisY.Count != 0 ){
                    m_AxisYCount = m_listAxisY.Count;
                }
                return m_AxisYCount;
            }
            set
            {
                // An empty list forces 1. Otherwise a value outside 1..Count is ignored without
                // notice: with 2 axes, setting 3 leaves the count as it was.
                if( m_listAxisY.Count == 0 ){
                    m_AxisYCount = 1;
                }else if( value >= 1 && value <= m_listAxisY.Count )
                {
                    if( m_AxisYCount != value )
                    {
                        m_AxisYCount = value;
                        InvalidateGraph();
                    }
                }
            }
        }

        [Category("カスタム")]
        [Description("表示グラフ")]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public GraphPanelList PanelList
        {
            get { return m_listGraphPanel; }
            set
            {
                m_listGraphPanel = value;
                
                InvalidateGraph();
            }
        }

        /// <summary>
        /// This property dereferences m_gridLine, which RaldeTro_Load creates, so it is usable only
        /// after Load.
        /// </summary>
        [DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
        public string GridAxisYName
        {
            get { return m_gridLine.AxisYName; }
            set
            {
                if( m_gridLine.AxisYName != value )
                {
                    m_gridLine.AxisYName = value;
                    // The grid is rebuilt, and only the plot area is repainted, because the axis
                    // areas do not change.
                    m_gridLine.Invalidate();
                    Invalidate( m_GraphArea.AreaGraph );
                }
            }
        }

        /// <summary>
        /// PrevConvValue and PrevMemoriWidth hold the X zoom factor and tick strip width from
        /// before a zoom. ChangeHScroll reads them to rescale the scroll position.
        /// </summary>
        public double PrevConvValue
        {
            get { return prevConvValue; }
            set { prevConvValue = value; }
        }

        public int PrevScrollMaximum
        {
            get { return prevScrollMaximum; }
            set { prevScrollMaximum = value; }
        }

        public int PrevMemoriWidth
        {
            get { return prevMemoriWidth; }
            set { prevMemoriWidth = value; }
        }

        /// <summary>
        /// When true, AddPoints is allowed to coarsen the X scale automatically as data grows.
        /// </summary>
        public bool ChgAutoScale
        {
            get { return chgAutoScaleFlg; }
            set { chgAutoScaleFlg = value; }
        }

        /// <summary>
        /// The index into AxisX.AxisConvInfos of the current X scale step. The scale methods move
        /// it by one.
        /// </summary>
        public int ScaleCount
        {
            get { return scaleCount; }
            set { scaleCount = value; }
        }
        #endregion

        #region メソッド

        /// <summary>
        /// Delegates to the Y axis list. On failure it shows an error message box and returns
        /// false.
        /// </summary>
        public bool SetBaseAxisYName(string name)
        {
            bool bRet = true;
            bRet = m_listAxisY.SetBaseAxisYName( name );
            if( bRet == false )
            {
                Utils.ErrMsgBox("指定されたＹ軸名は存在しません。");
                bRet = false;
            }
                
            return bRet;
        }

        public AxisInfoY GetAxisY(string name)
        {
            return m_listAxisY[name];
        }

        /// <summary>
        /// An unknown panel name returns false and changes nothing. No repaint is requested here.
        /// </summary>
        public bool SetData(string panel_name, PointF po)
        {
            bool bRet = true;
            GraphPanel panel = m_listGraphPanel[panel_name];
            if (panel == null)
            {
                bRet = false;
            }
            if (bRet == true)
            {
                panel.SetData( po );
            }
            return bRet;
        }

        /// <summary>
        /// Every panel is cleared, then the whole control is repainted.
        /// </summary>
        public void Clear()
        {
            foreach( GraphPanel panel in m_listGraphPanel )
            {
                panel.Clear();
            }
            this.Invalidate();
        }
        #endregion

        /// <summary>
        /// The paint order is border, grid, panels, Y axes, then X axis, so panels cover the grid.
        /// Each copy is limited to its intersection with the clip rectangle.
        /// </summary>
        protected override void OnPaint( PaintEventArgs args )
        {
            Graphics g = args.Graphics;

            // rectangle size empty
            Rectangle rectAll = m_GraphArea.AreaAll;
            // AreaAll stays Empty until CalcArea has succeeded once, for example while the client
            // area has no size or there are no Y axes.
            if( rectAll.IsEmpty ) return;

            // border paint
            g.DrawRectangle( Pens.DarkGray, m_GraphArea.AreaAll );

            Rectangle rectArea = Rectangle.Empty;
            // グラフ部分
            // current object displayed in grid area
            rectArea = Rectangle.Intersect(args.ClipRectangle, m_GraphArea.AreaGraph);
            if( !( rectArea.IsEmpty ) )
            {
                // baseMem1 bottom-aligns the grid bitmap with the plot area. With a plot height of
                // 300 and a grid bitmap of 500, its Y is -201. The top plot row then reads bitmap
                // row 201 when OffsetY is 0, and larger OffsetY values read higher rows.
                Point baseMem1 = new Point(0, m_GraphArea.AreaGraph.Height - m_gridLine.MemGraph.Height - 1);
                // The horizontal source offset adds AxisX.OffsetX, and the vertical one subtracts
                // the first Y axis's OffsetY. Every panel uses these same offsets, so data stays
                // registered with the grid.
                if( m_gridLine.MemGraph != null ) m_gridLine.MemGraph.CopyRender( g, rectArea.Location, new Point( rectArea.X - m_GraphArea.AreaGraph.X - ( baseMem1.X ) + AxisX.OffsetX, rectArea.Y - m_GraphArea.AreaGraph.Y - ( baseMem1.Y ) - m_listAxisY[0].OffsetY ), rectArea.Size );

                foreach( GraphPanel panel in m_listGraphPanel )
                {
                    // A panel is drawn only when it is visible to both the system and the user and
                    // has a bitmap.
                    if( panel.SysVisible && panel.UserVisible && panel.MemGraph != null )
                    {
                        // A panel bitmap shorter than the grid is drawn into a grid-height buffer,
                        // bottom-aligned, and a taller one is read from its extra height down, so
                        // both bitmaps share the same bottom origin before the scroll offsets are
                        // applied.
                        if( m_gridLine.MemGraph.Height <= panel.MemGraph.Height )
                        {
                            panel.MemGraph.CopyRender( g, rectArea.Location, new Point( rectArea.X - m_GraphArea.AreaGraph.X - ( baseMem1.X ) + AxisX.OffsetX, rectArea.Y - m_GraphArea.AreaGraph.Y - ( baseMem1.Y ) - m_listAxisY[0].OffsetY + panel.MemGraph.Height - m_gridLine.MemGraph.Height ), rectArea.Size );
                        }
                        else
                        {
                            // A new buffer is allocated on every paint for each short panel, and
                            // it is disposed once it has been copied.
                            MemoryGraphics mem1 = new MemoryGraphics( panel.MemGraph.Width, m_gridLine.MemGraph.Height );

                            // With a grid of 500 and a panel of 300, the panel is copied to row
                            // 200 of the 500-high buffer.
                            panel.MemGraph.CopyRender( mem1.Graphics, new Point( 0, m_gridLine.MemGraph.Height - panel.MemGraph.Height ), new Point( 0, 0 ), panel.MemGraph.Size );
                            mem1.CopyRender( g, rectArea.Location, new Point( rectArea.X - m_GraphArea.AreaGraph.X - ( baseMem1.X ) + AxisX.OffsetX, rectArea.Y - m_GraphArea.AreaGraph.Y - ( baseMem1.Y ) - m_listAxisY[0].OffsetY ), rectArea.Size );
                            mem1.Dispose();
                        }
                    }
                }
            }

            // Ｙ軸部分
            {
                // Each shown axis i is copied from its own Mem_All into AreaListAxisY[i].
                for( int i = 0; i < Y_Count; i++ )
                {
                    if( i == 0 )
                    {
                        // The first axis is copied in two pieces: a right-hand strip AxisY_Margin
                        // wide that stops AxisY_Margin short of the bottom, and the rest at full
                        // height. This leaves out the lower-right square, which lies in the band
                        // where the X axis scale values are painted.
                        Rectangle rect1 = new Rectangle(new Point(m_GraphArea.AreaListAxisY[0].Left + m_GraphArea.AreaListAxisY[0].Width - AxisY_Margin, m_GraphArea.AreaListAxisY[0].Top), new System.Drawing.Size( AxisY_Margin, m_GraphArea.AreaListAxisY[i].Height - AxisY_Margin ));
                        Rectangle rect2 = new Rectangle(m_GraphArea.AreaListAxisY[i].Location, new System.Drawing.Size(m_GraphArea.AreaListAxisY[i].Width - AxisY_Margin, m_GraphArea.AreaListAxisY[i].Height));
                        // 上
                        rectArea = Rectangle.Intersect( args.ClipRectangle, rect1 );
                        if( !( rectArea.IsEmpty ) )
                        {
                            m_listAxisY[i].Mem_All.CopyRender( g, rectArea.Location, new Point( rectArea.Left - m_GraphArea.AreaListAxisY[i].Left, rectArea.Top - m_GraphArea.AreaListAxisY[i].Top ), rectArea.Size );
                        }
                        // 下
                        rectArea = Rectangle.Intersect( args.ClipRectangle, rect2 );
                        if( !( rectArea.IsEmpty ) )
                        {
                            m_listAxisY[i].Mem_All.CopyRender( g, rectArea.Location, new Point( rectArea.Left - m_GraphArea.AreaListAxisY[i].Left, rectArea.Top - m_GraphArea.AreaListAxisY[i].Top ), rectArea.Size );
                        }
                    }
                    else
                    {
                        rectArea = Rectangle.Intersect( args.ClipRectangle, m_GraphArea.AreaListAxisY[i] );
                        if( !( rectArea.IsEmpty ) )
                        {
                            m_listAxisY[i].Mem_All.CopyRender( g, rectArea.Location, new Point( rectArea.Left - m_GraphArea.AreaListAxisY[i].Left, rectArea.Top - m_GraphArea.AreaListAxisY[i].Top ), rectArea.Size );
                        }
                    }
                }

                // Ｘ軸 / 単位部分
                // The scale-value band skips the first 20 px of the X axis area and is
                // AxisY_Margin high. The unit band below it uses the remaining height at full
                // width.
                Rectangle rect_val = new Rectangle( new Point( m_GraphArea.AreaAxisX.Location.X + 20, m_GraphArea.AreaAxisX.Location.Y ), new System.Drawing.Size( m_GraphArea.AreaAxisX.Size.Width - 20, AxisY_Margin ) );
                Rectangle rect_tani = new Rectangle( new Point( m_GraphArea.AreaAxisX.Location.X, m_GraphArea.AreaAxisX.Location.Y + AxisY_Margin ), new System.Drawing.Size( m_GraphArea.AreaAxisX.Size.Width, m_GraphArea.AreaAxisX.Size.Height - AxisY_Margin ) );
                // 目盛り値部分
                rectArea = Rectangle.Intersect( args.ClipRectangle, rect_val );
                if( !( rectArea.IsEmpty ) )
                {
                    AxisX.Mem_All.CopyRender( g, rectArea.Location, new Point( rectArea.Left - m_GraphArea.AreaAxisX.Left, rectArea.Top - m_GraphArea.AreaAxisX.Top ), rectArea.Size );
                }
                //単位部分
                rectArea = Rectangle.Intersect( args.ClipRectangle, rect_tani );
                if( !( rectArea.IsEmpty ) )
                {
                    AxisX.Mem_All.CopyRender( g, rectArea.Location, new Point( rectArea.Left - m_GraphArea.AreaAxisX.Left, rectArea.Top - m_GraphArea.AreaAxisX.Top ), rectArea.Size );
                }

                // This runs last, so Paint event handlers draw over the graph.
                base.OnPaint( args );
            }
        }

        #region Invalidate
        /// <summary>
        /// Marks the layout stale, redraws the X axis buffer and every Y axis buffer, then requests
        /// a full repaint. The layout itself is recalculated lazily, the next time a GraphArea
        /// property is read.
        /// </summary>
        private void InvalidateGraph()
        {
            m_GraphArea.Invalidate();

            if (AxisX != null) AxisX.ReDraw();

            foreach (AxisInfoY axisy in m_listAxisY)
            {
                axisy.ReDraw();
            }

            this.Invalidate();
        }
        #endregion

        private void RaldeTro_SizeChanged( object sender, EventArgs e )
        {
            // The scroll ranges are recomputed before InvalidateGraph marks the layout stale.
            ChangeHScroll();
            ChangeVScroll();

            InvalidateGraph();
        }

        /// <summary>
        /// The new value becomes the X offset. The tick strip is redrawn and the tick and plot
        /// areas are repainted, and OnPaint applies the offset when copying.
        /// </summary>
        private void ScrollX_ValueChanged( object sender, EventArgs e )
        {
            m_axisX.OffsetX = ScrollX.Value;
            Invalidate( m_GraphArea.AreaAxisX_Memori );
            AxisX.ReDrawMomori();
            Invalidate( m_GraphArea.AreaGraph );
        }

        private void ScrollY_ValueChanged( object sender, EventArgs e )
        {
            if( m_listAxisY.Count == 0 ) return;

            // Every shown axis takes its offset from the tallest tick strip, so all Y axes scroll
            // together.
            int n = getMaxAxisYIndex();
            if( n == -1 )
            {
                n = 0;
            }
            for( int i = 0; i < Y_Count; i++ )
            {
                // With a strip of 800 and a draw height of 300, a value of 0 gives an offset of
                // 500 (the top), and a value of 500 gives 0 (the bottom). That 500 is the value
                // ChangeVScroll assigns.
                m_listAxisY[i].OffsetY = m_listAxisY[n].Mem_Memori.Height - m_GraphArea.AxisYDrawHeight - ScrollY.Value;
                Invalidate( m_GraphArea.AreaListAxisY[i] );
                m_listAxisY[i].ReDrawMomori();
            }

            Invalidate( m_GraphArea.AreaGraph );
        }

        private void AxisX_ChangeAxis( object sender, EventArgs e )
        {
            // The axis and grid are rebuilt before the layout is recalculated, so CalcArea sees
            // the new axis sizes. The scroll ranges are then derived from that layout.
            m_axisX.ReBuild();

            if( m_gridLine != null )
            {
                m_gridLine.ReBuild();
            }

            m_GraphArea.Invalidate();
            m_GraphArea.CalcArea();

            ChangeHScroll();
            ChangeVScroll();

            InvalidateGraph();
            Invalidate();
        }



        #region プライベートメソッド
        /// <summary>
        /// Returns the index of the Y axis with the tallest tick strip, keeping the first one on
        /// ties. It returns -1 when the list is empty or no strip is taller than 0.
        /// </summary>
        private int getMaxAxisYIndex()
        {
            int nMax = 0;
            int nIndex = -1;

            for( int i = 0; i < m_listAxisY.Count; i++ )
            {
                if( m_listAxisY[i].Mem_Memori.Height > nMax )
                {
                    nIndex = i;
                    nMax = m_listAxisY[i].Mem_Memori.Height;
                }
            }

            return nIndex;
        }
        #endregion

        /// <summary>
        /// The range is taken from AxisConvInfos[scaleCount], not from value. With a scale of 5 and
        /// data reaching 1200, 1200 exceeds 1000, so RangeMax becomes 1200 + 200 = 1400. Data
        /// reaching 800 gives 1000.
        /// </summary>
        public void ChangeScaleReduction(float value, string unit)
        {
            AxisX.SaveAxisConvInfos();

            // 秒刻みの場合でも、データの最大値が規定値(200*scale)を超えてしまった時は広げる様に変更
            int max = 0;
            foreach( GraphPanel panel in PanelList )
            {
                if( panel.MaxAxisX > max )
                {
                    max = (int)panel.MaxAxisX;
                }
            }

            // The scroll bar is reset to 0 and disabled. It stays disabled until ChangeHScroll
            // finds the tick strip wider than the drawable width.
            ScrollX.Enabled = false;
            ScrollX.Value = 0;
            AxisX.Scale = value;
            // max is the largest panel MaxAxisX truncated to an int, starting from 0.
            if( max > AxisX.AxisConvInfos[scaleCount].Scale * 200 )
            {
                AxisX.RangeMax = max + ( AxisX.AxisConvInfos[scaleCount].Scale * 40 );
            }
            else
            {
                AxisX.RangeMax = AxisX.AxisConvInfos[scaleCount].Scale * 200;
            }

            m_axisX.Tani = unit;

            // すべてのパネルを再描画
            RedrawAllPanel();
        }

        /// <summary>
        /// Moves one step up in AxisConvInfos and applies that entry's scale, unit and range with
        /// the same 200/40 rule. At the last entry it only shows a message.
        /// </summary>
        public void ChangeScaleReduction()
        {
            // 秒刻みの場合でも、データの最大値が規定値(200*scale)を超えてしまった時は広げる様に変更
            int max = 0;
            int scaleD = 0;

            this.AxisX.SaveAxisConvInfos();     // axisXの変更する値を一時保存
            if( AxisX.AxisConvInfos.Count == 0 )
            {
                MessageBox.Show( "軸変換情報が設定されていません" );
                return;
            }
            scaleD = this.ScaleCount;

            // With 3 entries, ScaleCount 0 and 1 can advance. At 2 the message is shown and
            // nothing changes.
            if( scaleD < ( AxisX.AxisConvInfos.Count - 1 ) )
            {
                ScaleCount = ScaleCount + 1;
                scaleD++;

                foreach( GraphPanel panel in this.PanelList )
                {
                    if( panel.MaxAxisX > max )
                    {
                        max = (int)panel.MaxAxisX;
                    }
                }

                ScrollX.Enabled = false;
                ScrollX.Value = 0;
                AxisX.Scale = AxisX.AxisConvInfos[scaleD].Scale;   // 計算方式変更
                if( max > AxisX.AxisConvInfos[scaleD].Scale * 200 )
                {
                    AxisX.RangeMax = max + ( AxisX.AxisConvInfos[scaleD].Scale * 40 );
                }
                else
                {
                    AxisX.RangeMax = AxisX.AxisConvInfos[scaleD].Scale * 200;
                }
                m_axisX.Tani = AxisX.AxisConvInfos[scaleD].Tani;

                // すべてのパネルを再描画
                RedrawAllPanel();
                ScaleCount = scaleD;
            }
            else
            {
                MessageBox.Show( "これ以上の圧縮はできません" );
            }
        }

        public void ChangeScaleExtension(float value, string unit)
        {
            // 秒刻みの場合でも、データの最大値が規定値(200*scale)を超えてしまった時は広げる様に変更
            int max = 0;
            foreach( GraphPanel panel in PanelList )
            {
                if( panel.MaxAxisX > max )
                {
                    max = (int)panel.MaxAxisX;
                }
            }

            // Unlike the reduction path, this compares with >= against the scale truncated to int
            // before it is multiplied by 200. The range is set before the finer scale, so the
            // tick strip is never built for the old, wider range at the new scale.
            if( max >= (int)value * 200 )
            {
                // The truncation matters for fractional scales. With a value of 0.5, (int)0.5 is
                // 0, so any max of 0 or more takes this branch and RangeMax becomes max + 20.
                AxisX.RangeMax = max + value * 40;
            }
            else
            {
                AxisX.RangeMax = value * 200;
            }
            AxisX.Scale = value;

            m_axisX.Tani = unit;

            // すべてのパネルを再描画
            RedrawAllPanel();
        }

        /// <summary>
        /// Moves one step down in AxisConvInfos. At index 0 it only shows a message. ScaleCount is
        /// decremented before the panels are re-rendered.
        /// </summary>
        public void ChangeScaleExtension()
        {
            // 秒刻みの場合でも、データの最大値が規定値(200*scale)を超えてしまった時は広げる様に変更
            int max = 0;
            int scaleD = 0;

            this.AxisX.SaveAxisConvInfos();     // axisXの変更する値を一時保存
            if( AxisX.AxisConvInfos.Count == 0 )
            {
                MessageBox.Show( "軸変換情報が設定されていません" );
                return;
            }
            scaleD = this.ScaleCount;

            if( scaleD > 0 )
            {
                ScaleCount = ScaleCount - 1;

                scaleD--;
                foreach( GraphPanel panel in this.PanelList )
                {
                    if( panel.MaxAxisX > max )
                    {
                        max = (int)panel.MaxAxisX;
                    }
                }

                // 範囲を先に狭めてから計算方式変更
                float scale = AxisX.AxisConvInfos[scaleD].Scale;
                if( max >= (int)scale * 200 )
                {
                    AxisX.RangeMax = max + scale * 40;
                }
                else
                {
                    AxisX.RangeMax = scale * 200;
                }
                AxisX.Scale = scale;   // 計算方式変更
                m_axisX.Tani = AxisX.AxisConvInfos[scaleD].Tani;

                ScaleCount = scaleD;

                // すべてのパネルを再描画
                RedrawAllPanel();
            }
            else
            {
                MessageBox.Show( "これ以上の伸長はできません" );
            }
        }

        /// <summary>
        /// Extends the X range when data nears its end. With RangeMax 200, scale 1 and max 185, 185
        /// ≥ 180, so RangeMax becomes 220 and the view jumps to the right end.
        /// </summary>
        public void AddPoints()
        {
            int scaleD = 0;

            scaleD = this.ScaleCount;

            this.AxisX.SaveAxisConvInfos();     // axisXの変更する値を一時保存

            float max = 0;
            foreach( GraphPanel panel in this.PanelList )
            {
                if( panel.MaxAxisX > max )
                {
                    max = ( panel.MaxAxisX );
                }
            }

            if( max >= AxisX.RangeMax - AxisX.AxisConvInfos[scaleD].Scale * 20 )
            {
                AxisX.RangeMax += AxisX.AxisConvInfos[scaleD].Scale * 20;
                ScrollX.Value = ScrollX.Maximum;
                RedrawAllPanel();
            }

            // 自動スケール時、データの最大値が1000を超えた場合、または36000を超えた場合、
            // スケールを広げる
            if( ChgAutoScale )
            {
                // The else-if allows at most one automatic step per call. Data already past 36000
                // takes the minute step on this call and the hour step on a later call.
                if( !flgScaleMinute && max > 1000 )
                {
                    ScaleCount = ScaleCount + 1;
                    scaleD++;
                    // ScaleCount is incremented first because ChangeScaleReduction reads
                    // scaleCount for the range. It then uses the same entry passed here.
                    ChangeScaleReduction( AxisX.AxisConvInfos[scaleD].Scale, AxisX.AxisConvInfos[scaleD].Tani );

                    flgScaleMinute = true;
                }
                else if( !flgScaleHour && ( max > 36000 ) )
                {
                    ScaleCount = ScaleCount + 1;
                    scaleD++;
                    ChangeScaleReduction( AxisX.AxisConvInfos[scaleD].Scale, AxisX.AxisConvInfos[scaleD].Tani );

                    flgScaleHour = true;
                }
            }

            // Records the largest X value seen in this call.
            prevCountData = ( max );

            AxisX.OnChangeAxis();
        }

        /// <summary>
        /// Only the panel bitmaps are re-rendered. No repaint is requested here.
        /// </summary>
        public void RedrawAllPanel()
        {
            foreach( GraphPanel panel in PanelList )
            {
                panel.ReDraw();
            }
        }

        /// <summary>
        /// グラフエリアの幅を変更するためのメソッド
        /// </summary>
        /// <param name="value"></param>
        public void Zoom( double value )
        {
            // Factors from 0.3 to 3 inclusive are accepted. Anything outside that range only shows
            // a message.
            if( value < 0.3 )
            {
                MessageBox.Show("これ以上縮小できません");
                return;
            }

            if( value > 3 )
            {
                MessageBox.Show("これ以上拡大できません");
                return;
            }

            // Each Y axis takes the factor and rebuilds at once. The X axis's old factor and
            // scroll maximum are saved before its factor changes, so ChangeHScroll can compare the
            // two.
            foreach ( AxisInfoY axisY in AxisYList )
            {
                axisY.ConvValue = value;
                axisY.ReBuild();
            }

            PrevConvValue = AxisX.ConvValue;
            PrevScrollMaximum = ScrollX.Maximum;

            AxisX.ConvValue = value;

            RedrawAllPanel();
        }

        #region Private Methods

        /**
         * スクロールの最小最大を再計算し設定します。
         */
        private void ChangeHScroll()
        {
            // Small and large scroll steps are ScaleWidth divided by the zoom factor, rounded. A
            // ScaleWidth of 4 at factor 2 gives steps of 2 and 20.
            if( m_axisX == null || m_axisX.Mem_All == null )
            {
                return;
            }
            int tiSize = (int)Math.Round( m_axisX.ScaleWidth / m_axisX.ConvValue, 0 );
            int bigTiSize = (int)Math.Round( m_axisX.ScaleWidth / m_axisX.ConvValue * 10, 0 );

            double prevConvValue = PrevConvValue; 
            int realScrollWidth = m_GraphArea.AxisXDrawWidth;
            int tmpWidth = 41;
            ScrollX.Minimum = 0;

            // The bar is scrollable only when the tick strip is wider than the drawable width. A
            // strip of 1000, a width of 600 and a large step of 40 give Maximum 440. With
            // LargeChange 40, the user can drag to 401 at most.
            if ( m_axisX.Mem_Memori.Width > realScrollWidth )
            {
                ScrollX.Minimum = 0;
                ScrollX.Maximum = m_axisX.Mem_Memori.Width - realScrollWidth + bigTiSize;
                ScrollX.Enabled = true;

                // This runs once per factor change, because PrevConvValue is updated at the end.
                // The ratio compares the strip widths minus 41 px: a previous strip of 1041 and a
                // new one of 2041 give 2.
                if ((prevConvValue != 0) && (prevConvValue != m_axisX.ConvValue))
                {
                    double changeRatio = 0;
                    changeRatio = (double)(m_axisX.Mem_Memori.Width - tmpWidth) / (PrevMemoriWidth - tmpWidth);

                    // 50か100くらい（最大公約数）マージンを取る方法でないと、縮小時に0未満になる。
                    if( prevConvValue < m_axisX.ConvValue )
                    {
                        // When zooming in, the scaled position is moved right by 41 plus one large
                        // step and capped at Maximum.
                        if(((int)(ScrollX.Value * changeRatio) + tmpWidth + bigTiSize) < ScrollX.Maximum )
                        {
                            ScrollX.Value = (int)( ScrollX.Value * changeRatio ) + tmpWidth + bigTiSize;
                        }
                        else
                        {
                            ScrollX.Value = ScrollX.Maximum;
                        }
                    }
                    else
                    {
                        // When zooming out, the scaled position is kept only if it stays more than
                        // 41 plus one large step above Minimum. Otherwise the bar returns to
                        // Minimum.
                        if( ( (int)( ( ScrollX.Value * changeRatio ) - tmpWidth - bigTiSize ) ) > ScrollX.Minimum )
                        {
                            ScrollX.Value = (int)(ScrollX.Value * changeRatio);
                        }
                        else
                        {
                            ScrollX.Value = ScrollX.Minimum;
                        }
                    }
                    PrevConvValue = m_axisX.ConvValue;
                }
            }
            else
            {
                m_axisX.OffsetX = 0;
                ScrollX.Maximum = 0;
                ScrollX.Enabled = false;
            }
            // The current strip width is saved as the base for the next ratio.
            PrevMemoriWidth = m_axisX.Mem_Memori.Width;

            ScrollX.SmallChange = tiSize;
            ScrollX.LargeChange = bigTiSize;
            // Each assignment that changes Value raises ScrollX_ValueChanged, which copies it into
            // OffsetX. This line then sets the bar back from OffsetX.
            ScrollX.Value = m_axisX.OffsetX;
        }

        /**
         * スクロールの最小最大を再計算し設定します。
         */
        private void ChangeVScroll()
        {
            // The vertical range follows the Y axis with the tallest tick strip, or axis 0 if none
            // is taller than 0.
            if( m_listAxisY.Count == 0 )
            {
                return;
            }
            int i = getMaxAxisYIndex();
            if( i == -1 )
            {
                i = 0;
            }
            AxisInfoY axisY = m_listAxisY[i];
            if( axisY == null || axisY.Mem_All == null )
            {
                return;
            }
            // A Scale of 1 and a ScaleWidth of 5 give steps of 5 and 50.
            int tiSize = (int)Math.Round(axisY.Scale * axisY.ScaleWidth, 0);
            int bigTiSize = (int)Math.Round(axisY.Scale * axisY.ScaleWidth * 10f, 0);
            ScrollY.Minimum = 0;
            if (axisY.Mem_Memori.Height > m_GraphArea.AxisYDrawHeight)
            {
                ScrollY.Minimum = 0;
                // A strip of 800 and a draw height of 300 give Maximum 549 with a large step of
                // 50.
                ScrollY.Maximum = axisY.Mem_Memori.Height - m_GraphArea.AxisYDrawHeight + bigTiSize - 1;
                ScrollY.Enabled = true;
            }
            else
            {
                axisY.OffsetY = 0;
                ScrollY.Maximum = 0;
                ScrollY.Enabled = false;
            }
            ScrollY.SmallChange = tiSize;
            ScrollY.LargeChange = bigTiSize;
            // Unlike the horizontal bar, the value is reset on every call to Maximum - LargeChange
            // + 1, the lowest position (500 in the example above). When the bar is not scrollable
            // this result is negative, and the value is left alone.
            if( ScrollY.Maximum - bigTiSize + 1 >= 0 )
            {
                ScrollY.Value = ScrollY.Maximum - bigTiSize + 1;
            }
        }
        #endregion

        /// <summary>
        /// Runs the same rebuild, layout and scroll sequence as AxisX_ChangeAxis.
        /// </summary>
        private void AxisX_Zoom( object sender, EventArgs e )
        {
            m_axisX.ReBuild();

            if( m_gridLine != null )
            {
                m_gridLine.ReBuild();
            }

            m_GraphArea.Invalidate();
            m_GraphArea.CalcArea();

            ChangeHScroll();
            ChangeVScroll();

            InvalidateGraph();
            Invalidate();
        }

        /// <summary>
        /// The defaults give a 0-200 range at scale 1, which matches the 200 * scale rule used by
        /// the scale methods.
        /// </summary>
        private void InitializeAxisInfoX()
        {
            m_axisX = new AxisInfoX();
            m_axisX.Parent = this;
            m_axisX.AxisColor = Color.Black;
            m_axisX.Descript_visible = true;
            m_axisX.Description = "Ｘ軸の説明";
            m_axisX.Keta小数部 = 0;
            m_axisX.Keta整数部 = 5;
            m_axisX.Name = "時間軸";
            m_axisX.RangeMax = 200.0f;
            m_axisX.RangeMin = 0.0f;
            m_axisX.Scale = 1.0f;
            m_axisX.ScaleWidth = 4;
            m_axisX.Tani = "秒";
            m_axisX.ChangeAxis += new EventHandler( AxisX_ChangeAxis );
            m_axisX.Zoom += new EventHandler( AxisX_Zoom );
        }


    }
}
