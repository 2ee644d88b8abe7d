/*
 * Draws a legend of the parent's visible graph panels, two per row, into an off-screen buffer 500
 * pixels wide, then copies the visible part to the screen, shifted by the scroll bar. Two flags
 * drive the buffer. Size changes and scroll moves set the redraw flag, and the MemGraph getter
 * runs Draw while that flag is set. Draw reallocates the buffer when the row count no longer
 * matches its height. OnPaint reads MemGraph, so the first paint after a change redraws the whole
 * legend before copying, and Draw also resets the scroll range from the row count.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Cymeren.ZenriNia
{
	/// <summary>
	/// 右下説明
	/// </summary>
	internal class GraphDescription : UserControl
	{
        #region 定数
        /// <summary> 一列の高さ </summary>
        private const int LineHeight = 20;
        /// <summary>
        /// Used both as the left indent of the line sample and as its vertical offset, which puts
        /// the sample in the middle of a 20-pixel row.
        /// </summary>
        private const int Margin_Line_S = 10;
        /// <summary>
        /// Gap between the end of the line sample and the start of the text.
        /// </summary>
        private const int Margin_Line_E = 5;
        /// <summary> 線部分の長さ </summary>
        private const int LineWidth = 40;
        /// <summary>
        /// Text box width; 10 + 40 + 5 + 195 makes one column exactly 250 pixels wide, which is the
        /// X at which Draw starts the right column.
        /// </summary>
        private const int DescWidth = 195;
        /// <summary>
        /// Half the side of the colour dot drawn on the line sample.
        /// </summary>
        private const int Radius = 4;
        #endregion

        #region メンバー変数
        /// <summary>
		/// 必要なデザイナ変数。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        /// <summary> 行数が画面におさまりきらないときに用いるスクロールバー </summary>
        private VScrollBar VScroll;
        /// <summary> 本文を描くメモリグラフィック </summary>
        private MemoryGraphics m_memGraph = new MemoryGraphics();
        /// <summary> メモリ領域を再確保する必要が発生したときTrue </summary>
        private bool m_bReCreate = true;
        /// <summary> メモリ領域を再描画する必要が発生したときTrue </summary>
        private bool m_bReDraw = true;
        #endregion

        #region コンストラクタ
        /// <summary>
		/// コンストラクタ
		/// </summary>
		public GraphDescription()
		{
			InitializeComponent();
        }
        #endregion
        #region プロパティ
        /// <summary>
        /// グラフパーツ
        /// </summary>
        public RaldeTro Graph
        {
            get
            {
                // Throws InvalidCastException if the control is placed in anything other than a
                // RaldeTro; the null checks below only cover having no parent at all.
                return (RaldeTro)this.Parent;
            }
        }
        /// <summary>
        /// メモリグラフィック描画用
        /// </summary>
        [Browsable(false)]
        public MemoryGraphics MemGraph
        {
            get
            {
                if (m_bReDraw)
                {
                    Draw();
                }
                return m_memGraph;
            }
        }
        /// <summary>
        /// 左右に表示するので行数を求める
        /// </summary>
        public int DispLine
        {
            get
            {
                // Each row holds two legends, so the row count is the visible count halved and
                // rounded up: 5 visible panels give 3 rows.
                int row = VisibleGraphCount;
                int temp = 0;
                if (Graph != null)
                {
                    if ((row % 2) == 0)
                    {
                        temp = row / 2;
                    }
                    else
                    {
                        temp = (row / 2) + 1;
                    }
                }
                // With no parent or no visible panel the result is still 1, so the buffer height
                // never becomes zero.
                if (temp == 0)
                {
                    return 1;
                }
                return temp;
            }
        }
        /// <summary>
        /// 表示するグラフの数
        /// </summary>
        public int VisibleGraphCount
        {
            get
            {
                int count = 0;

                if (Graph != null)
                {
                    foreach (GraphPanel panel in Graph.PanelList)
                    {
                        // Only panels visible to both the system and the user are counted; Draw
                        // applies the same test, so this count matches the legends drawn.
                        if (panel.SysVisible && panel.UserVisible)
                        {
                            count += 1;
                        }
                    }
                }

                return count;
            }
        }
        #endregion
        #region メソッド
        /// <summary>
        /// 内部グリッドにメモリを確保
        /// </summary>
        /// <returns></returns>
        private bool CreateMemory()
        {
            Boolean ret = true;

            // Returns early while no reallocation is pending, which keeps the current buffer and
            // its drawing.
            if (m_bReCreate == false)
            {
                return true;
            }

            // Fixed width that holds two 250-pixel columns, whatever the control's own width is.
            int w = 500;
            // 高さ = 1行の高さ × 行数
            int h = LineHeight * DispLine;

            ret = m_memGraph.CreateDoubleBuffer(w, h);

            // The flag is cleared whatever CreateDoubleBuffer returned.
            m_bReCreate = false;
            return ret;
        }
        #endregion
        #region イベント OnPaint
        /// <summary>
        /// 描画
        /// </summary>
        protected override void OnPaint(PaintEventArgs args)
        {
            // Designerのときは何もしない
            if (this.DesignMode == false)
            {
                // Reading MemGraph runs Draw first when a redraw is pending, so the buffer width
                // used here is current; the height is the control's, since only that much is
                // shown.
                Rectangle memRect = new Rectangle(Point.Empty, new Size(this.MemGraph.Width, this.Height));
                // Intersecting with the clip rectangle limits the copy to the invalidated part.
                Rectangle temp = Rectangle.Intersect(memRect, args.ClipRectangle);
                // The source is shifted down by the scroll value counted in rows: at value 1 the
                // copy starts 20 pixels into the buffer, so the second row appears at the top.
                if (temp.IsEmpty == false)
                {
                    // スクロールバーの位置に幅が必要
                    // スクロール幅 * 一行の高さ
                    this.MemGraph.CopyRender(
                        args.Graphics,
                        temp.Location,
                        new Point(
                            temp.Left,
                            temp.Top + VScroll.Value * GraphDescription.LineHeight),
                        temp.Size);
                }
            }
            base.OnPaint(args);
        }
        #endregion
        #region メモリグラフィックスの描画
        /// <summary>
        /// メモリグラフィックに描画
        /// </summary>
        private void Draw()
        {
            // 行数が変わったときは、その高さでメモリを再確保する
            if (m_memGraph.Height != LineHeight * DispLine)
            {
                // Example: 4 visible panels need 2 rows, 40 pixels; a fifth needs 3 rows, so the
                // 40-pixel buffer is reallocated at 60.
                m_bReCreate = true;
            }
            if (m_bReCreate)
            {
                CreateMemory();
            }

            if (m_bReDraw)
            {
                // Clears the whole buffer, so rows below the control's height are cleared too.
                m_memGraph.Graphics.FillRectangle(Brushes.LightYellow, new Rectangle(Point.Empty, m_memGraph.Size));
                //foreach内でカウンタを作って位置をレイアウトしている
                int count = 0;
                // Graph is read here with no null check, so Draw needs the control to sit inside a
                // RaldeTro.
                foreach (GraphPanel panel in Graph.PanelList)
                {
                    if (panel.SysVisible == true
                        && panel.UserVisible == true)
                    {
                        Point poLT = new Point();
                        // count advances only for drawn panels, so hidden panels leave no gaps:
                        // the fourth drawn legend (count 3) goes to X 250, Y 20.
                        if ((count % 2) == 0)
                        {
                            poLT.X = 0;
                        }
                        else
                        {
                            poLT.X = 250;
                        }
                        poLT.Y = LineHeight * (count / 2);

                        WriteGraphDescDtl(poLT, panel.GraphColor, panel.Description);
                        count++;
                    }
                }
                // The scroll range is reset on every redraw so it follows the current row count.
                ResetScroll();
                // Cleared last; ResetScroll can change the scroll value and fire
                // VScroll_ValueChanged, which sets the flag again, and this undoes that within the
                // same redraw.
                m_bReDraw = false;
            }
        }
        /// <summary>
        /// グラフ説明を1行描画
        /// </summary>
        /// <param name="poLT">左上座標</param>
        /// <param name="col">グラフ線の色</param>
        /// <param name="description">説明文</param>
        private void WriteGraphDescDtl(Point poLT, Color col, string description)
        {
            // 本文
            Pen pen = new Pen(col, 2);
            SolidBrush b = new SolidBrush(col);
            // 座標の指定
            Point poPenS = new Point(poLT.X + Margin_Line_S,
                                     poLT.Y + Margin_Line_S);
            // The sample line runs 40 pixels, from X+10 to X+50, at Y+10.
            Point poPenE = new Point(poLT.X + Margin_Line_S + LineWidth,
                                     poLT.Y + Margin_Line_S);
            // The dot's box starts at X+10+20-4 = X+26 and is 8 wide, so its centre, X+30, is the
            // midpoint of the line sample; Y+10-4 centres it vertically.
            Rectangle poCenter = new System.Drawing.Rectangle(
                new Point(poLT.X + Margin_Line_S + LineHeight - Radius,
                          poLT.Y + Margin_Line_S - Radius),
                          new Size(Radius * 2, Radius * 2));
            // 線入れ
            m_memGraph.Graphics.DrawLine(pen, poPenS, poPenE);

            m_memGraph.Graphics.FillEllipse(b, poCenter);
            // The pen and brush are made for each legend and disposed right after use.
            pen.Dispose();
            b.Dispose();

            // テキスト
            Rectangle poTextRect;
            // The text box starts at X+55, is 195 wide and one row high, and ends at X+250, where
            // the next column begins.
            poTextRect = new System.Drawing.Rectangle(
                new Point(poLT.X + Margin_Line_S + LineWidth + Margin_Line_E,
                          poLT.Y),
                          new Size(DescWidth, LineHeight));
            // GetAutoFont tries sizes from 14 downward and returns null when none fits the box; in
            // that case no text is drawn for this legend.
            Font font = Utils.GetAutoFont(m_memGraph.Graphics, poTextRect, description);
            StringFormat strformat = new StringFormat();
            strformat.Alignment = StringAlignment.Near;
            // Centres the text vertically within the 20-pixel row.
            strformat.LineAlignment = StringAlignment.Center;
            if (font != null)
            {
                m_memGraph.Graphics.DrawString(
                    description, font, Brushes.Black, poTextRect, strformat);
                font.Dispose();
            }
            strformat.Dispose();
        }
        /// <summary>
        /// バーの状態を再設定
        /// </summary>
        private void ResetScroll()
        {
            int smallChange = 1;
            int largeChange = 1;

            // 表示する行数
            int count = DispLine;
            // 行数が3以上の場合スクロールで行けばいい
            if (count > 2)
            {
                // With 3 or more rows the range is 0 to count-2, and with LargeChange 1 the value
                // can reach Maximum. For example, 5 rows give values 0 to 3, and at value 3 the
                // default 40-pixel height shows the last two rows.
                VScroll.Minimum = 0;
                VScroll.Maximum = count - 2;
                VScroll.Enabled = true;
            }
            else
            {
                // Kept at a fixed range but disabled and back at the top, so the value cannot
                // move away from it.
                VScroll.Minimum = 0;
                VScroll.Maximum = 2;
                VScroll.Value = 0;
                VScroll.Enabled = false;
            }
            // Both step sizes are one row, matching OnPaint's conversion of the scroll value into
            // a row offset.
            VScroll.SmallChange = smallChange;
            VScroll.LargeChange = largeChange;
        }
        #endregion
        #region イベント
        /// <summary>
        /// リサイズ
        /// </summary>
        private void GraphDescription_SizeChanged(object sender, EventArgs e)
        {
            // Only a redraw is requested; Draw reallocates the buffer if the row count changed.
            m_bReDraw = true;
        }
        /// <summary>
        /// スクロール位置の変更
        /// </summary>
        private void VScroll_ValueChanged(object sender, EventArgs e)
        {
            // Only the flag is set here; the next paint reaches Draw through MemGraph.
            m_bReDraw = true;
            this.Invalidate();
        }
        #endregion
        #region コンポーネント デザイナで生成されたコード
        /// <summary>
        /// 使用されているリソースの解放
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing)
            {
                // m_memGraph is created by this control's field initializer, so it is disposed
                // together with the control.
                m_memGraph.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// デザイナ サポートに必要なメソッド
        /// </summary>
        private void InitializeComponent()
        {
            this.VScroll = new System.Windows.Forms.VScrollBar();
            this.SuspendLayout();
            // 
            // VScroll
            // 
            this.VScroll.Dock = System.Windows.Forms.DockStyle.Right;
            this.VScroll.Location = new System.Drawing.Point(514, 0);
            this.VScroll.Name = "VScroll";
            this.VScroll.Size = new System.Drawing.Size(17, 40);
            this.VScroll.TabIndex = 0;
            this.VScroll.ValueChanged += new System.EventHandler(this.VScroll_ValueChanged);
            // 
            // GraphDescription
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.VScroll);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "GraphDescription";
            this.Size = new System.Drawing.Size(531, 40);
            this.SizeChanged += new System.EventHandler(this.GraphDescription_SizeChanged);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
