/*
 * Draws one Y axis into off-screen buffers: a strip holding the unit label, the tick area and an
 * optional rotated description, and a taller tick buffer holding the whole scale, of which DrawAll
 * copies a window into the strip. Work is driven by dirty flags: setters raise them,
 * CreateMemoryAll sizes the strip and asks for layout, CalcArea lays out the rectangles and asks
 * for repaint, DrawAll repaints only what is flagged, and CreateMemoryMem with DrawMem rebuilds
 * the tick buffer. LeftMemori mirrors the layout, so a left axis has its ticks on the right edge
 * and its description on the left.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Cymeren.ZenriNia
{
	/// <summary>
	/// Summary description for AxisInfoY.
	/// </summary>
	[Serializable()]
	[ToolboxItem(false)]
	[DesignTimeVisible(false)]
	public class AxisInfoY : _AxisInfo
	{
		#region メンバ変数

		//SER
		/// <summary>
		/// 表示用インデックス
		/// </summary>
		private int		m_index = 0;
		/// <summary>
		/// 軸描画用の高さ
		/// </summary>
		private int		m_height = 0;
		/// <summary>
		/// Y軸メモリの表示を上から何番目から表示するか(0の時は、最終行から表示)
		/// </summary>
		private int		m_offsetY = 0;
		/// <summary>
		/// 左側に位置するメモリフラグ
		/// </summary>
		private bool	m_bLeftMemori = true;

		/// <summary>
		/// テキストメモリの描画解像度
		/// </summary>
		public const int MEMORI_DISP_HEIGHT = 20;
		/// <summary>
		/// 単位の描画高さ
		/// </summary>
		public const int TANI_HEIGHT = 20;

		#endregion

		#region コンストラクタ

		public AxisInfoY() : base()
		{
			// All three constructors set this after the base constructor runs, so the flag is
			// false however the object is created, including deserialization.
			m_bAxisX = false;
		}

		/// <summary>
		/// 初期値設定付き
		/// </summary>
		/// <param name="name"></param>
		/// <param name="min"></param>
		/// <param name="max"></param>
		/// <param name="descript"></param>
		/// <param name="color"></param>
		public AxisInfoY(string name, float min, float max, string descript, Color color)
			: base(name, min, max, descript, color)
		{
			m_bAxisX = false;
		}

		/// <summary>
		/// シリアライズ用
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public AxisInfoY(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			m_bAxisX = false;
		}
		#endregion

		#region プロパティ

		/// <summary>
		/// 表示並べ替え用インデックス
		/// </summary>
		[Category("カスタム")]
		[Browsable(false)]
		[Description("表示並べ替え用インデックス")]
		public int DispIndex
		{
			set{
				// No redraw flag is set here; AxisInfoYList uses this value to sort its axes and
				// then renumbers them from 0.
				if(m_index != value)
				{
					m_index = value;
				}
			}
			get{return m_index;}
		}

		/// <summary>
		/// 描画高さ
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int DrawHeight
		{
			set{
				if(m_height != value)
				{
					// A new height invalidates the strip buffer, so the next DrawAll rebuilds it.
					// AxisInfoYList.DrawHeight pushes one height to every axis.
					m_height = value;
					this.m_bReCreateAll = true;
				}
			}
			get{return m_height;}
		}

		/// <summary>
		/// Y軸メモリの表示位置
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int OffsetY
		{
			set{
				// Negative values are ignored. Only the tick copy needs repainting, because the
				// offset just moves the source row in DrawAll. With a tick buffer 121 high, offset
				// 0 copies from row 120 (the bottom of the scale), and offset 50 copies from row
				// 70, so the window shows values higher up.
				if(m_offsetY != value && value >= 0)
				{
					m_offsetY = value;
					this.m_bReDrawAll_Mem = true;
				}
			}
			get{return m_offsetY;}
		}

		/// <summary>
		/// 左側に位置するメモリフラグ。
		/// falseの場合には、右側に位置します。
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool LeftMemori
		{
			set{	
				if(m_bLeftMemori != value)
				{
					// The side changes every rectangle in CalcArea, so the whole strip is rebuilt.
					// AxisInfoYList.ResetDispIndex sets this true only for the axis at index 0.
					m_bLeftMemori = value;
					m_bReCreateAll = true;
				}
			}
			get{return m_bLeftMemori;}
		}

		/// <summary>
		/// Memoriの高さを取得
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int MemoriHeight
		{
			get{
				// CreateMemoryMem allocates span + 1 + MEMORI_DISP_HEIGHT rows, so this returns
				// the scale span in pixels plus one. GraphPanel uses it as the height of its plot
				// buffer.
				return (Mem_Memori.Height - MEMORI_DISP_HEIGHT);
			}
		}
		#endregion

		#region メソッド

		protected override bool CreateMemoryAll()
		{
			// Returns true when nothing is pending. A non-positive height or a failed allocation
			// returns false and leaves m_bReCreateAll set, so a later call tries again.
			bool bRe = true;
			if(!m_bReCreateAll)
			{
				return true;
			}

			//高チェック
			if(bRe)
			{
				//高さが０以下は異常
				if(m_height <= 0) bRe = false;
			}

			//メモリ領域を作成
			if(bRe)
			{
				int width = AXISY_WIDTH;
				//説明用の座標を作成
				if(m_bDispDesc)
				{
					width += DESCRIPT_WIDTH;
				}

				bRe = m_memAll.CreateDoubleBuffer(width,m_height);
			}

			//更新終了
			if(bRe)
			{
				// A new buffer holds nothing yet, so layout and all three parts of the strip are
				// flagged for another pass.
				m_bReCreateAll = false;
				m_bCalcArea = true;
				m_bReDrawAll_Mem = true;
				m_bReDrawAll_Tani = true;
				m_bReDrawAll_Desc = true;
			}
			return bRe;
		}

		protected override bool CreateMemoryMem()
		{
			bool bRe = true;
			if(!m_bReCreateMem)
			{
				return true;
			}

			// An empty range or a zero step gives no scale to draw. The method then returns false
			// with m_bReCreateMem still set, and DrawMem draws nothing.
			if(m_min == m_max || Scale == 0 || this.ScaleWidth == 0)
			{
				bRe = false;
			}
			if(bRe)
			{
				//通常のメモリ
				//メモリと単位はそれぞれ２０座標
				bRe = m_memMemori.CreateDoubleBuffer(AXISY_WIDTH,(int)(this.ScaleWidth*(int)((this.RangeMax - this.RangeMin)/Scale)*ConvValue) + 1 + MEMORI_DISP_HEIGHT);
			}

			//更新終了
			if(bRe)
			{
				m_bReCreateMem = false;
				m_bReDrawMem = true;
			}

			return bRe;
		}

		/// <summary>
		/// Rectangles are in strip coordinates. The unit box sits at the top, and the tick and
		/// description areas fill the rest. With m_height 300, both start at y 20 and are 280 high.
		/// </summary>
		protected override bool CalcArea()
		{
			bool bRe = true;
			Point po = Point.Empty;

			//再計算の必要なし
			if(!m_bCalcArea)
			{
				return true;
			}

			//単位エリアを計算
			if(bRe)
			{
				//左側のY軸で説明が右の時だけ、右に寄せる。
				if(m_bLeftMemori && m_bDispDesc)
				{
					// On a left axis with a description, the description takes the left column, so
					// the unit box moves right by DESCRIPT_WIDTH to sit above the ticks.
					po.X = DESCRIPT_WIDTH;
				}
				else
				{
					po.X = 0;
				}
				//最終行を明示的に設定
				po.Y = 0;
				m_rectTani = new Rectangle(po,new Size(AXISY_WIDTH,TANI_HEIGHT));
			}

			//メモリエリアを計算
			if(bRe)
			{
				int height = m_height - TANI_HEIGHT;
				// When the strip is no taller than the unit box, only the unit rectangle stays
				// usable. The method still returns true and flags a redraw.
				if(height <= 0)
				{
					//もう作成できないので・・・
					m_rectMem = Rectangle.Empty;
					m_rectDesc = Rectangle.Empty;
				}
				else
				{
					int desc = 0;
					int y = TANI_HEIGHT;
					int memedge = 0;
					// Left axis: ticks at x DESCRIPT_WIDTH (or 0 without a description),
					// description at x 0. Right axis: ticks at x 0, description at x AXISY_WIDTH.
					if(m_bLeftMemori)
					{
						memedge = 0;
						if(m_bDispDesc)
						{
							desc = DESCRIPT_WIDTH;
						}
						else
						{
							desc = 0;
						}
					}
					else
					{
						desc = 0;
						memedge = AXISY_WIDTH;
					}

					//メモリ領域を作成
					m_rectMem = new Rectangle(new Point(desc,y),new Size(AXISY_WIDTH,height));
					//説明用の座標を作成
					m_rectDesc = new Rectangle(new Point(memedge,y),new Size(DESCRIPT_WIDTH,height));

				}
			}

			//再描画が必要
			if(bRe)
			{
				m_bCalcArea = false;
				m_bReDrawAll_Mem = true;
				m_bReDrawAll_Tani = true;
				m_bReDrawAll_Desc = true;
			}
			return bRe;
		}

		protected override void DrawAll()
		{
			bool bRe = true;
			Font font = null;
			Font fontDesc = null;
			StringFormat strf = new StringFormat();

			//メモリの再生成が必要な場合
			if(bRe && m_bReCreateAll)
			{
				//領域の再計算
				bRe = CreateMemoryAll();
			}

			//リサイズしていれば、必ず作成されているはず
			if(bRe)
			{
				//再描画が必要な場合
				if(m_bReDrawAll_Mem || m_bReDrawAll_Tani || m_bReDrawAll_Desc)
				{
					//このGraphicsへのコピー
					if(m_bReDrawAll_Mem)
					{
						//白クリアー
						m_memAll.Graphics.Clear(Color.Transparent);
						//左側に配置されている場合は、単位(Y軸)の右側から描画し、右側の場合には、左側から描画。
						if(m_bLeftMemori)
						{
							// Both points are bottom corners: the bottom of the tick area, and the
							// bottom of the tick buffer raised by m_offsetY. A left axis anchors
							// on its right edge, where its axis line is; a right axis anchors on
							// its left edge.
							Mem_Memori.CopyRenderRB(m_memAll.Graphics,new Point(RectMemori.Right - 1,RectMemori.Bottom -1),new Point(m_memMemori.Width - 1, m_memMemori.Height - m_offsetY- 1),RectMemori.Size);
						}
						else
						{
							Mem_Memori.CopyRenderLB(m_memAll.Graphics,new Point(0,RectMemori.Bottom -1),new Point(0, m_memMemori.Height - m_offsetY - 1),RectMemori.Size);
						}
						// Clearing the strip also erased the unit label and the description, so
						// both are flagged again even if they were drawn before.
						m_bReDrawAll_Mem = false;
						m_bReDrawAll_Tani = true;
						m_bReDrawAll_Desc = true;
					}

					//単位描画
					//フォントを取得します。
					strf.Alignment = StringAlignment.Center;
					strf.LineAlignment = StringAlignment.Center;
					if(m_bReDrawAll_Tani)
					{
						string tani = "【" + m_CurrentInfo.Tani + "】";
						// The font is fitted to the unit box. If none is found, the text is
						// skipped but the flag is still cleared, so it is not retried until the
						// strip is repainted.
						font = Utils.GetAutoFont(m_memAll.Graphics,RectTani,tani,FontStyle.Bold);

						if(font != null)
						{	
							m_memAll.Graphics.DrawString(tani,font,Brushes.Black,RectTani,strf);
						}
						m_bReDrawAll_Tani = false;
					}

					//説明描画
					if(m_bReDrawAll_Desc)
					{
						if(m_bDispDesc)
						{
							//必要なメモリのサイズを作成
							// Width and height are swapped because the caption is drawn
							// horizontally and then rotated into the upright strip.
							MemoryGraphics memDesc = new MemoryGraphics(RectDescription.Height,RectDescription.Width);

							//横向きに直すので・・・
							Rectangle tmpOrgRec = new Rectangle(Point.Empty,memDesc.Size);
							if(memDesc.Graphics != null)
							{
								//メモリに描画
								fontDesc = Utils.GetAutoFont(memDesc.Graphics,tmpOrgRec,m_Description,FontStyle.Bold);

								if(fontDesc != null)
								{												
									memDesc.Graphics.DrawString(m_Description,fontDesc,Brushes.Black,tmpOrgRec,strf);						
								}
								//座標を回転
								if(m_bLeftMemori)
								{
									// Rotate270 turns the caption so it reads bottom to top on a
									// left axis; Rotate90 makes it read top to bottom on a right
									// axis.
									memDesc.RotateFlip(RotateFlipType.Rotate270FlipNone);
								}
								else
								{
									memDesc.RotateFlip(RotateFlipType.Rotate90FlipNone);
								}

								//メイン描画画面へコピー
								memDesc.CopyRender(m_memAll.Graphics,RectDescription.Location,Point.Empty,RectDescription.Size);
							}
							// The temporary buffer is created and released on every description
							// redraw.
							memDesc.Dispose();
						}
						m_bReDrawAll_Desc = false;
					}
				}
			}

			//フォント解放
			if(font != null)
			{
				// Fonts created during this call are released here. The tick font in DrawMem is
				// kept in m_MemoriFont instead.
				font.Dispose();
			}
			//フォント解放
			if(fontDesc != null)
			{
				fontDesc.Dispose();
			}
			strf.Dispose();
		}

		protected override void DrawMem()
		{
			bool bRe = true;
			//font分解能計算
			StringFormat strf = new StringFormat();

			//方法の再生成が必要な場合
			if(bRe && m_bReCreateMem)
			{
				//領域の再計算
				bRe = CreateMemoryMem();
			}

			// With no tick redraw pending, the StringFormat is released before the early return.
			// If CreateMemoryMem failed, bRe is false and the method falls through to its end
			// without drawing.
			if(bRe && !m_bReDrawMem)
			{
				strf.Dispose();
				return;
			}

			//リサイズしていれば、必ず作成されているはず
			if(bRe)
			{
				//初期化
				m_aryPoint.Clear();

				//ペンを用意
				Pen penDRAW = new Pen(m_color,1);
				Pen penMSDRAW = new Pen(m_color,2);
				SolidBrush brDRAW = new SolidBrush(m_color);
				//最上部の座標(描画範囲の下から)
				float btmax = 10;
				//最下部の座標(描画範囲の下から)
				float btmin = m_memMemori.Height - btmax - 1;
				//線を引く
				if(m_bLeftMemori)
				{
					//左右の目盛りがないように描画高さに合わせる
					m_memMemori.Graphics.DrawLine(penDRAW,new PointF(m_memMemori.Width - 1,btmax-1),new PointF(m_memMemori.Width - 1,btmin));
				}
				else
				{
					// The vertical axis line runs from just above the top tick row (btmax) down to
					// the bottom tick row (btmin), which is 10 pixels above the buffer bottom.
					m_memMemori.Graphics.DrawLine(penDRAW,new PointF(0,btmax-1),new PointF(0,btmin));
				}
				//方眼紙を無理やり作って見る。
				int cnt = 0;
				// starty is the top of a 20-high label box, so the label is centered on its tick.
				float y = btmin;//					 //描画座標
				float starty = y - 10;	//表示座標
				float btleft = 0;//					 //座標(左)
				float btright = 0;//					 //座標(右)
				float lab_x = 0;
				// Builds a fixed-point format from the fractional digit count. For example, 2
				// gives "F2", and 12.5 prints as "12.50".
				string tmpstr = "F" + m_CurrentInfo.Keta小数部;
				// Ticks run from the bottom up, with one step per cnt. Example: buffer 121 high
				// gives btmin 110; ScaleWidth 5 and ConvValue 1 give 25-pixel steps, so ticks fall
				// at 110, 85, 60, 35 and 10, and the next one (-15) ends the loop.
				while(y >= btmax)
				{
					//座標を登録
					m_aryPoint.Add(y - 10);
					//2回に一度線を長くして、メモリを表示する。
					if(cnt % 2 == 0)
					{
						//描画座標
						if(m_bLeftMemori)
						{
							// Long ticks: a left axis draws from x 43 to the right edge, with a
							// right-aligned label at x 0; a right axis draws from x 0 to 6, with a
							// left-aligned label at x 10.
							btleft = 43;
							btright = m_memMemori.Width - 1;
							lab_x = 0;
						}
						else
						{
							btleft = 0;
							btright = 6;
							lab_x = 10;
						}
						//線を拡張
						//最下部に書く場合は描画しない。
						if(!(cnt == 0 && m_bLeftMemori))
							m_memMemori.Graphics.DrawLine(penMSDRAW,new PointF(btleft,y),new PointF(btright,y));
						//矩形を作成
						RectangleF recTmp = new RectangleF(new PointF(lab_x,starty),new SizeF(40,20));
						//必要な高さを作成
						if(m_MemoriFont == null)
						{
							// The font is computed only while m_MemoriFont is null and is then
							// reused. It is sized for the widest label: Keta整数部 5 with Keta小数部 2
							// gives 5 + 2 + 1 = 8 characters.
							int fonth = m_CurrentInfo.Keta整数部;
							if(m_CurrentInfo.Keta小数部 != 0)
							{
								//小数点の１桁分を足しておく
								fonth += m_CurrentInfo.Keta小数部 + 1;
							}
							m_MemoriFont = Utils.GetAutoFont(m_memMemori.Graphics, recTmp, fonth);
						}
						if(m_bLeftMemori)
						{
							strf.Alignment = StringAlignment.Far;
						}
						else
						{
							strf.Alignment = StringAlignment.Near;
						}
						strf.LineAlignment = StringAlignment.Center;
						//表示文字列に対する対応文字列フォーマットを作る
						string format = "{0:" + tmpstr + "}";
						//表示文字列を作成
						string tmp = string.Format(format, m_min + m_CurrentInfo.Scale*cnt*5);
						//文字列を描画
						if(m_MemoriFont != null)
						{
							// Each cnt covers 5 scale units, so labels at even cnt read m_min,
							// m_min + 10*Scale, and so on.
							m_memMemori.Graphics.DrawString(tmp,m_MemoriFont,brDRAW,recTmp,strf);
						} 
					}
					else
					{
						//描画座標
						if(m_bLeftMemori)
						{
							// Short ticks are 2 pixels shorter than long ones: x 45 to the right
							// edge on a left axis, x 0 to 4 on a right axis.
							btleft = 45;
							btright = m_memMemori.Width - 1;
						}
						else
						{
							btleft = 0;
							btright = 4;
						}
						//線を拡張
						m_memMemori.Graphics.DrawLine(penMSDRAW,new PointF(btleft,y),new PointF(btright,y));
					}
					//次の位置に取りあえず移動
					cnt++;
					// Each position is computed from btmin rather than by adding steps, so float
					// error does not build up across ticks.
					y = btmin - m_CurrentInfo.ScaleWidth*(float)this.ConvValue*cnt*5;
					// A step that lands just below btmax, but still above 0, is snapped to btmax
					// so the last tick sits on the top row; y 5 becomes 10.
					if(y > 0 && btmax+1 > y)
					{
						y = btmax;
					}
					starty = y - 10;
				}
				//ペンの後始末
				penDRAW.Dispose();
				penMSDRAW.Dispose();
				brDRAW.Dispose();
			}

			//再描画したので、フラグをクリア
			if(bRe)
			{
				// The flag is cleared only after a successful draw, so a failed buffer creation
				// leaves the redraw pending.
				m_bReDrawMem = false;
			}
			strf.Dispose();
		}

		/// <summary>
		/// 目盛りを再生成して再描画します。
		/// </summary>
		public override void ReBuild()
		{
			// Forces both tick flags so DrawMem rebuilds and redraws even when nothing changed.
			// The strip copy in DrawAll is not flagged here.
			m_bReCreateMem = true;
			m_bReDrawMem = true;

			DrawMem();
		}
		#endregion
	}
}
