/*
 * Plots one data series into an off-screen buffer whose size comes from the X axis tick width and
 * the Y axis tick height of the graph reached through the parent list. Raw points are kept sorted
 * by X in m_poOrgData, and their pixel positions are kept in m_poData. Three flags defer work:
 * m_bReCreate resizes the buffer, m_bReCalc reconverts points, and m_bReDraw repaints. SetData
 * draws an in-order point at once and flags anything else for a full pass, which Draw or the
 * MemGraph getter performs.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Xml.Serialization;
namespace Cymeren.ZenriNia
{
	/// <summary>
	/// RaldeTro固有のグラフパネルを実現するコンポーネントのクラスです。
	/// </summary>
	[DesignTimeVisible(false)]
	[ToolboxItem(false)]
	public class GraphPanel : Component
	{
		#region コンポーネント デザイナ生成のコード 
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 使用されているリソースを解放します。
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// The designer container is released only on explicit disposal; the base class then
			// finishes disposing.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
				
		/// <summary>
		/// InitializeComponent
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

		#region メンバ変数
		/// <summary>
		/// 親のリスト
		/// </summary>
		private GraphPanelList m_Parent;
		/// <summary>
		/// 座標の再計算フラグ
		/// </summary>
		private bool m_bReCalc;
		//SER
		/// <summary>
		/// グラフ名称
		/// </summary>
		private string m_Name = "";
		/// <summary>
		/// 対象となる軸名
		/// </summary>
		private string m_axisYName = "";
		/// <summary>
		/// Both flags start true, so the first access builds and paints the buffer.
		/// </summary>
		private bool m_bReCreate = true;
		private bool m_bReDraw = true;
		private MemoryGraphics m_memGraph = new MemoryGraphics();
		//------------------------------------------------------------
		//SER
		/// <summary>
		/// システム非可視
		/// </summary>
		private bool m_bSysVisible = true;
		/// <summary>
		/// ユーザが設定した非可視フラグ
		/// </summary>
		private bool m_bUserVisible = true;
		/// <summary>
		/// Index-matched pairs once recalculated: m_poOrgData holds data values, and m_poData holds
		/// their buffer pixel positions.
		/// </summary>
		private System.Collections.Generic.List<PointF> m_poOrgData = new System.Collections.Generic.List<PointF>();
		private System.Collections.Generic.List<PointF> m_poData = new System.Collections.Generic.List<PointF>();
		//------------------------------------------------------------
		//SER
		/// <summary>
		/// データのライン切り替え
		/// </summary>
		private bool m_bLine = true;
		/// <summary>
		/// データのライン幅
		/// </summary>
		private int	 m_lineWidth = 1;
		/// <summary>
		/// データのポイント半径
		/// </summary>
		private int	 m_radius = 2;
		/// <summary>
		/// グラフカラー
		/// </summary>
		private Color	m_color = Color.Black;
		//------------------------------------------------------------
		//SER
		/// <summary>
		/// グラフ説明
		/// </summary>
		private string m_Description = "";
		/// <summary>
		/// Running maximum of X values passed to SetData. It is raised only through the MaxAxisX
		/// setter and reset by Clear.
		/// </summary>
		private float maxAxisx;
		#endregion

		#region コンストラクタ

		public GraphPanel()
		{
			// この呼び出しは、コンポーネント デザイン サポートに必要です。
			InitializeComponent();
		}

		public GraphPanel(System.ComponentModel.IContainer container)
		{
			///
			/// 必要に応じて、Windows.Forms クラスのコンポジション レポートを サポートします。
			///

			container.Add(this);
			InitializeComponent();
		}
		#endregion

		#region プロパティ

		/// <summary>
		/// 親を得ます。
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public GraphPanelList Parent
		{
			set{m_Parent = value;}
			get{return m_Parent;}
		}
		
		/// <summary>
		/// データ数を取得します。
		/// </summary>
		public int CountData
		{
			get{
				int d = 0;
				d = m_poOrgData.Count;
				return d;
			}
		}

		public float MaxAxisX
		{
			get
			{
				return this.maxAxisx;
			}
			set
			{
				// Smaller values are ignored: setting 5 and then 3 leaves 5. Starting from 0,
				// all-negative X values leave it at 0.
				if (this.maxAxisx < value)
				{
					this.maxAxisx = value;
				}
			}
		}
		/// <summary>
		/// 親のRaldeTro
		/// </summary>
		public RaldeTro Graph
		{
			get{
				RaldeTro graph = null;
				if(m_Parent != null)
				{
					graph = m_Parent.Graph;
				}
				else
				{
					graph = null;
				}
				return graph;
			}
		}

		/// <summary>
		/// グラフ名称
		/// </summary>
		[Description("グラフ名称")]
		[Category("カスタム")]
		public string Name
		{
			set{
				if(m_Name != value)
				{
					m_Name = value;
				}
			}
			get{return m_Name;}
		}

		/// <summary>
		///  対象となる軸名
		/// </summary>
		[Description("対象となる軸名")]
		[Category("カスタム")]
		public string AxisYName
		{
			set{
				if(m_axisYName != value)
				{
					// Another axis changes both the buffer height and the conversion, so all three
					// flags are raised.
					m_axisYName = value;
					m_bReCreate = true;
					m_bReCalc = true;
					m_bReDraw = true;
				}
			}
			get{return m_axisYName;}
		}

		/// <summary>
		/// AxisXを得ます。
		/// </summary>
		[Browsable(false)]
		public AxisInfoX AxisX
		{
			get{
				AxisInfoX info = null;
				if(Graph != null)
				{
					info = Graph.AxisX;
				}
				else
				{
					info = null;
				}
				return info;
			}
		}

		/// <summary>
		/// AxisYを得ます。
		/// </summary>
		[Browsable(false)]
		public AxisInfoY AxisY
		{
			get{
				AxisInfoY info = null;
				if(Graph != null)
				{
					info = Graph.GetAxisY(m_axisYName);
				}
				return info;
			}
		}

		/// <summary>
		/// データ間にラインを書くかどうか
		/// </summary>
		[Category("カスタム")]
		[Description("データ間のライン表示")]
		public bool WriteLine
		{
			set{
				if(m_bLine != value)
				{
					// Only m_bReCreate is raised. MemGraph recreates the buffer first, which sets
					// m_bReDraw when the sizes are positive, so the change appears on the next
					// MemGraph read. Draw alone returns early while m_bReDraw is false.
					m_bLine = value;
					m_bReCreate = true;
				}
			}
			get{return m_bLine;}
		}

		/// <summary>
		/// データ間のラインの太さ
		/// </summary>
		[Category("カスタム")]
		[Description("データ間のライン幅")]
		public int LineWidth
		{
			set{
				if(m_lineWidth != value)
				{
					m_lineWidth = value;
					m_bReCreate = true;
				}
			}
			get{return m_lineWidth;}
		}

		/// <summary>
		/// グラフポイントの半径
		/// </summary>
		[Category("カスタム")]
		[Description("グラフポイントの半径")]
		public int Radius
		{
			set{
				if(m_radius != value)
				{
					m_radius = value;
					m_bReCreate = true;
				}
			}
			get{return m_radius;}
		}

		/// <summary>
		/// グラフカラー
		/// </summary>
		[Category("カスタム")]
		[Description("グラフカラー")]
		public Color GraphColor
		{
			set{
				if(m_color != value)
				{
					m_color = value;
					m_bReCreate = true;
				}
			}
			get{return m_color;}
		}

		/// <summary>
		/// システム可視・非可視
		/// </summary>
		[Category("カスタム")]
		[Description("システム可視・非可視")]
		public bool SysVisible
		{
			set{
				if(m_bSysVisible != value)
				{
					// The visibility flags raise no redraw, and no drawing code in this class
					// reads them.
					m_bSysVisible = value;
				}
			}
			get{return m_bSysVisible;}
		}

		/// <summary>
		/// ユーザ可視・非可視
		/// </summary>
		[Category("カスタム")]
		[Description("ユーザ可視・非可視")]
		public bool UserVisible
		{
			set{
				if(m_bUserVisible != value)
				{
					m_bUserVisible = value;
				}
			}
			get{return m_bUserVisible;}
		}

		/// <summary>
		/// グラフ説明
		/// </summary>
		[Description("グラフ説明")]
		[Category("カスタム")]
		public string Description
		{
			set{
				if(m_Description != value)
				{
					m_Description = value;
				}
			}
			get{return m_Description;}
		}

		/// <summary>
		/// グラフ用メモリーを得ます。
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[XmlIgnore]
		public MemoryGraphics MemGraph
		{
			get{
				MemoryGraphics mg = null;
				// Returns null while either axis is missing; otherwise any pending resize and
				// repaint run before the buffer is returned.
				if(AxisX != null && AxisY != null)
				{
					if(m_bReCreate)
					{
						CreateMemory();
					}
					if(m_bReDraw)
					{
						Draw();
					}
					mg = m_memGraph;
				}
				return mg;
			}
		}
		#endregion

		#region メソッド
		/// <summary>
		/// 再描画
		/// </summary>
		public void Draw()
		{
			if(!m_bReDraw)
			{
				return;
			}

			if(AxisX == null || AxisY == null)
			{
				return;
			}

			// The order matters: the buffer is sized before points are converted, because
			// ChangeData reads its height.
			if(m_bReCreate)
			{
				CreateMemory();
			}

			//軸の大きさがなく、描画先がない
			if(m_memGraph.Graphics == null)
			{
				return;
			}

			SolidBrush br = new SolidBrush(m_color);
			Pen pen = new Pen(br, m_lineWidth);

			//計算を実施
			if(m_bReCalc)
			{
				// Every raw point is reconverted in sorted order, so m_poData stays in X order for
				// the connecting lines.
				m_poData.Clear();
				PointF poTmp;
				foreach(PointF po in m_poOrgData)
				{
					poTmp = ChangeData(po.X,po.Y);
					m_poData.Add(poTmp);
				}
				m_bReCalc = false;
			}

			//グラフポイントを描画
			foreach(PointF po in m_poData)
			{
				m_memGraph.Graphics.FillEllipse(br,GetEllipseRectangle(po,m_radius));
			}

			//グラフラインを描画
			if(m_bLine && m_poData.Count > 1)
			{
				// DrawLines needs at least two points, hence the count check.
				m_memGraph.Graphics.DrawLines(pen,m_poData.ToArray());
			}
			br.Dispose();
			pen.Dispose();
			m_bReDraw = false;
		}

		/// <summary>
		/// 再描画
		/// </summary>
		public void ReDraw()
		{
			// Forces resize, reconversion and repaint in one call.
			m_bReDraw = true;
			m_bReCreate = true;
			m_bReCalc = true;
			Draw();
		}

		/// <summary>
		/// データの追加
		/// </summary>
		/// <param name="po"></param>
		/// <returns></returns>
		public PointF SetData(PointF po)
		{
			// Example: with X 1, 3 and 5 stored, adding X 4 inserts and re-sorts to 1, 3, 4, 5,
			// raises all flags and returns PointF.Empty, so the caller must Draw. Adding X 6 (or
			// an equal X 5, since the test is strict) appends. When the axes and buffer are ready,
			// that point is drawn at once and its pixel position returned.
			bool bAdd = true;
			PointF poRe = PointF.Empty;

			if(m_bReCreate)
			{
				CreateMemory();
			}

			//サイズチェック
			if(m_poOrgData.Count > 0)
			{
				//中身を確認する必要があり
				if(po.X < m_poOrgData[m_poOrgData.Count - 1].X)
				{
					m_poOrgData.Add(po);
					m_poOrgData.Sort(ComparePoint);

					bAdd = false;
					m_bReCalc = true;
					m_bReCreate = true;
					m_bReDraw = true;
				}
				else
				{
					//OK
				}

			}

			//追加する必要あり
			if(bAdd)
			{
				m_poOrgData.Add(po);
			}
			// The running maximum is updated for both in-order and out-of-order points.
			MaxAxisX = po.X;
			
			//期限チェック
			if(AxisX != null && AxisY != null && m_memGraph.Graphics != null)
			{
				//全体の再計算待ちの間は、呼び出し側のDrawで全点を描画する
				if(bAdd && !m_bReCalc)
				{
					//座標変換
					poRe = ChangeData(po.X,po.Y);
					// The new point is already in m_poOrgData, so a count above 1 means a previous
					// pixel point exists to connect to.
					if(m_poOrgData.Count > 1)
					{
						//最終直前の座標
						PointF poTmp = m_poData[m_poData.Count - 1];

						//座標データに格納
						m_poData.Add(poRe);

						//１データ分描画を実施
						SolidBrush br = new SolidBrush(m_color);
						Pen pen = new Pen(br, m_lineWidth);

						//グラフポイントを描画
						m_memGraph.Graphics.FillEllipse(br,GetEllipseRectangle(poRe,m_radius));

						//グラフラインを描画
						if(m_bLine)
						{
							m_memGraph.Graphics.DrawLine(pen,poTmp,poRe);
						}
						br.Dispose();
						pen.Dispose();
					}
					else
					{
						//座標データに格納
						m_poData.Add(poRe);

						//グラフポイントを描画
						SolidBrush br = new SolidBrush(m_color);
						m_memGraph.Graphics.FillEllipse(br,GetEllipseRectangle(poRe,m_radius));
						br.Dispose();
					}
				}
				else
				{
					//呼び出し側でDrawするから不要			
				}
			}
			else
			{
				//軸または描画先ができてから全点を描画する
				m_bReCalc = true;
				// Without axes or a buffer, the point is only stored, and the next full pass draws
				// it with all the others.
				m_bReCreate = true;
				m_bReDraw = true;
			}

			return poRe;
		}

		/// <summary>
		/// データのクリア。
		/// </summary>
		public void Clear()
		{
			m_poOrgData.Clear();
			m_poData.Clear();
			// The field is reset directly because the MaxAxisX setter can only raise the value.
			maxAxisx = 0;
			m_bReCalc = true;
			m_bReCreate = true;
			m_bReDraw = true;
			Draw();
		}

		#region worker
		/// <summary>
		/// メモリGraphicsをクリアー。
		/// すでに設定されている場合は何もしない。
		/// </summary>
		private void CreateMemory()
		{
			// m_bReCreate is cleared even when the buffer is only cleared for missing axes or zero
			// sizes, so no retry happens until a setter or call raises it again.
			if(!m_bReCreate)
			{
				return;
			}

			//条件チェック
			if(AxisX == null || AxisY == null)
			{
				m_memGraph.ClearMemory();
			}
			else
			{
				//条件チェック
				if(AxisX.MemoriWidth > 0 && AxisY.MemoriHeight > 0)
				{
					//メモリを作成しておく。
					m_memGraph.CreateDoubleBuffer(AxisX.MemoriWidth,AxisY.MemoriHeight);
					//軸情報が変わったので、再描画を行う。
					m_bReDraw = true;
				}
				else
				{
					m_memGraph.ClearMemory();
				}
			}			
			//メモリは作成済み
			m_bReCreate = false;
		}

		/// <summary>
		/// 座標変換を行います。
		/// </summary>
		/// <param name="cx"></param>
		/// <param name="cy"></param>
		/// <returns></returns>
		private PointF ChangeData(float cx, float cy)
		{
			PointF poRe = PointF.Empty;
			
			//条件チェック
			if(m_bReCreate)
			{
				CreateMemory();
			}

			//条件チェック
			if(AxisX != null && AxisY != null)
			{
				//ここで、座標変換
				poRe.X = ((float)(cx*AxisX.ConvValue) - AxisX.RangeMin)/AxisX.Scale*AxisX.ScaleWidth;
				// Example: cx 30, ConvValue 1, RangeMin 0, Scale 10 and ScaleWidth 5 give x 15.
				// With a buffer 101 high, cy 30 gives y 101 - 15 = 86, because buffer rows grow
				// downward while data values grow upward. With an axis missing, the result stays
				// (0, 0).
				poRe.Y = m_memGraph.Height - (float)((cy*AxisY.ConvValue - AxisY.RangeMin)/AxisY.Scale*AxisY.ScaleWidth);
			}
			return poRe;
		}

		/// <summary>
		/// Pointを中心座標とした外接円を作成します。
		/// </summary>
		/// <param name="po"></param>
		/// <param name="radius"></param>
		/// <returns></returns>
		private RectangleF GetEllipseRectangle(PointF po,int radius)
		{
			//コンポーネントの移動
			PointF poTmp = new PointF(po.X - radius,po.Y - radius);

			// The box is centered on the point: radius 2 at (10, 10) gives a 4×4 box from (8, 8).
			return new RectangleF(poTmp,new Size(radius*2,radius*2));
		}

		/// <summary>
		/// ソート比較用関数
		/// </summary>
		/// <param name="po1"></param>
		/// <param name="po2"></param>
		/// <returns></returns>
		private static int ComparePoint(PointF po1, PointF po2)
		{
			// Only X is compared. List.Sort is not stable, so points with equal X may swap order
			// when the list is re-sorted.
			int iRe = 0;
			if(po1.X > po2.X)
			{
				iRe = 1;
			}
			else if(po1.X == po2.X)
			{
				iRe = 0;
			}
			else
			{
				iRe = -1;
			}
			return iRe;
		}

		#endregion
		#endregion
	}
}
