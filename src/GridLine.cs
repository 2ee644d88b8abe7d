using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Cymeren.ZenriNia
{
    /// <summary>
    /// グラフの内部グリッド表示
    /// </summary>
    public class GridLine : IDisposable
    {
        #region メンバー変数
        /// <summary> 親オブジェクト </summary>
        private RaldeTro m_Parent;
        /// <summary> 分割線を引く縦軸の名前 </summary>
        private string m_axisYName = "";
        /// <summary> メモリ領域を再確保する必要が発生したときTrue </summary>
        private bool m_bReCreate = true;
        /// <summary> メモリ領域を再描画する必要が発生したときTrue </summary>
        private bool m_bReDraw = true;
        /// <summary> 分割線を描画する場所 </summary>
        private MemoryGraphics m_memGraph = new MemoryGraphics();
        /// <summary> バックグラウンドイメージを描画する場所 </summary>
        private MemoryGraphics m_memImageUnit = new MemoryGraphics();
        /// <summary> バックグラウンドイメージを描画する場所 </summary>
        private MemoryGraphics m_memImage = new MemoryGraphics();
        #endregion
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="graph"></param>
        public GridLine(RaldeTro graph)
        {
            // This overload skips the null assertion, so a null graph only fails later when an
            // axis is looked up.
            m_Parent = graph;
            m_axisYName = "";
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="y_name"></param>
        public GridLine(RaldeTro graph, string y_name)
        {
            Trace.Assert(graph != null);
            m_Parent = graph;
            m_axisYName = y_name;
        }
        #endregion
        #region プロパティ
        /// <summary>
        /// 分割線を引く縦軸の名前
        /// </summary>
        public string AxisYName
        {
            set
            {
                // A name that matches no vertical axis is ignored and the previous name is kept,
                // so the grid never points at a missing axis through this setter.
                if (m_axisYName != value)
                {
                    AxisInfoY info = SearchAxisY(value);
                    if (info != null)
                    {
                        m_axisYName = value;
                    }
                }
            }
            get
            {
                return m_axisYName;
            }
        }
        /// <summary>
        /// 分割線を引く縦軸情報
        /// </summary>
        public AxisInfoY AxisY
        {
            get
            {
                AxisInfoY info = SearchAxisY(m_axisYName);
                if (info == null)
                {
                    // Falls back to the first vertical axis when the stored name matches none, so
                    // AxisYList must hold at least one axis or this throws.
                    info = m_Parent.AxisYList[0];
                }
                return info;
            }
        }
        /// <summary>
        /// 内部グリッドのメモリグラフィックス
        /// </summary>
        public MemoryGraphics MemGraph
        {
            get
            {
                // Allocation happens first and drawing is skipped if it fails; each step runs only
                // when its dirty flag is set, so repeated reads reuse the cached bitmap.
                bool bRet = true;
                if (bRet)
                {
                    if (m_bReCreate)
                    {
                        bRet = CreateMemory();
                    }
                }
                if (bRet)
                {
                    if (m_bReDraw)
                    {
                        Draw();
                    }
                }
                return m_memGraph;
            }
        }
        /// <summary>
        /// 背景イメージ
        /// </summary>
        public Image Image
        {
            get
            {
                return m_Parent.BackgroundImage;
            }
        }
        #endregion
        #region メソッド
        /// <summary>
        /// メモリグラフィックに描画
        /// </summary>
        private void Draw()
        {
            // Draw can be reached from ReBuild without MemGraph, so it reallocates here too; a
            // null Graphics, now or from an earlier allocation, means the axis sizes were zero
            // and nothing can be drawn.
            if (m_bReCreate)
            {
                CreateMemory();
            }
            if (m_memGraph.Graphics == null)
            {
                return;
            }

            // バックグラウンドの描画
            if (Image == null)
            {
                m_memGraph.Graphics.Clear(Color.White);
            }
            else
            {
                // バックグラウンドイメージを描画していく
                int x;
                // CreateMemory rounded the tile buffer up to whole tiles; e.g. a 250-wide grid with
                // a 100-wide image gives xCount 3, and every tile is drawn.
                int xCount = (m_memImage.Width / Image.Width);
                int yCount = (m_memImage.Height / Image.Height);
                for (int y = 0; y < yCount; y++)
                {
                    for (x = 0; x < xCount; x++)
                    {
                        m_memImage.Graphics.DrawImage(Image, new Point(Image.Width * x, Image.Height * y));
                    }
                    // Draws one tile per row into the single-column unit buffer, which is not read
                    // anywhere in this class.
                    m_memImageUnit.Graphics.DrawImage(Image, new Point(0, Image.Height * y));
                }
                // Copies only the grid-sized area from the tile buffer, which CreateMemory rounded
                // up to whole tiles, so the tiles at the right and bottom edges are cut to fit.
                m_memImage.CopyRender(m_memGraph.Graphics, Point.Empty, Point.Empty, m_memGraph.Size);
            }

            // 背景線の描画
            using (Pen penY = new Pen(AxisY.AxisColor, 0.1f))
            {
                penY.DashStyle = DashStyle.Dot;
                Int32 cnt = 0;
                foreach (Single y in AxisY.MemoriPoint)
                {
                    // 一個ある点を省く
                    // （1つ余分にあるから、1つ表示しない
                    // and 表示間隔を空ける）
                    if (cnt != 0
                        && (cnt % 2) == 0)
                    {
                        m_memGraph.Graphics.DrawLine(
                            penY,
                            0.0f, y,
                            m_memGraph.Width, y);
                    }
                    cnt += 1;
                }
            }
            // x軸の描画
            using (Pen penX = new Pen(m_Parent.AxisX.AxisColor, 0.1f))
            {
                penX.DashStyle = DashStyle.Dot;
                int cnt = 0;
                foreach (Single x in m_Parent.AxisX.MemoriPoint)
                {
                    // 一個ある点を省く
                    // （1つ余分にあるから、1つ表示しない
                    // and 表示間隔を空ける）
                    if (cnt != 0
                        && (cnt % 2) == 0)
                    {
                        m_memGraph.Graphics.DrawLine(
                            penX,
                            x, 0.0f,
                            x, m_memGraph.Height);
                    }
                    cnt += 1;
                }
            }
            // Cleared only after a full draw; the early return above leaves it set, so the next
            // read tries again.
            m_bReDraw = false;
        }
        /// <summary>
        /// 次回アクセス時に分割線を再作成
        /// </summary>
        public void Invalidate()
        {
            // Both flags are set so that the next MemGraph read reallocates with the current axis
            // sizes before drawing.
            m_bReCreate = true;
            m_bReDraw = true;
        }
        /// <summary>
        /// 再作成と再描画
        /// </summary>
        public void ReBuild()
        {
            m_bReCreate = true;
            // Draws at once instead of waiting for the next MemGraph read; Draw itself calls
            // CreateMemory because the flag is set.
            Draw();
        }
        /// <summary>
        /// 内部グリッドにメモリを確保
        /// </summary>
        /// <returns></returns>
        private bool CreateMemory()
        {
            Boolean ret = true;
            Trace.Assert(m_Parent.AxisX != null);
            Trace.Assert(AxisY != null);

            // Returns without allocating when nothing changed, so calling this again cannot throw
            // away a drawn bitmap.
            if (m_bReCreate == false)
            {
                return ret;
            }
            // A zero or negative axis size frees the buffer instead, leaving Graphics null, which
            // Draw checks for.
            if ((ret == true)
                && (m_Parent.AxisX.MemoriWidth > 0)
                && (AxisY.MemoriHeight > 0))
            {
                ret = m_memGraph.CreateDoubleBuffer(
                    m_Parent.AxisX.MemoriWidth,
                    AxisY.MemoriHeight);
                if (ret == true && this.Image != null)
                {
                    int xwidth = 0;
                    int yheight = 0;
                    // Ceiling division; e.g. a 250-wide grid with a 100-wide image gives 3 tiles,
                    // so the tile buffer is 300 wide and covers the grid.
                    if (m_memGraph.Width % this.Image.Width == 0)
                    {
                        xwidth = (m_memGraph.Width / this.Image.Width);
                    }
                    else
                    {
                        xwidth = (m_memGraph.Width / this.Image.Width) + 1;
                    }
                    if (m_memGraph.Height % this.Image.Height == 0)
                    {
                        yheight = (m_memGraph.Height / this.Image.Height);
                    }
                    else
                    {
                        yheight = (m_memGraph.Height / this.Image.Height) + 1;
                    }

                    // Failures from these two allocations are not passed on to ret; only the main
                    // grid buffer decides the return value.
                    m_memImageUnit.CreateDoubleBuffer(
                        this.Image.Width, this.Image.Height * yheight);
                    m_memImage.CreateDoubleBuffer(
                        this.Image.Width * xwidth, this.Image.Height * yheight);
                }
                m_bReDraw = true;
            }
            else
            {
                m_memGraph.ClearMemory();
            }
            // Cleared on both branches, so a failed or zero-size allocation is not retried until
            // Invalidate or ReBuild sets it again.
            m_bReCreate = false;
            return ret;
        }
        /// <summary>
        /// 縦軸を名前で検索する
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private AxisInfoY SearchAxisY(string name)
        {
            AxisInfoY info = null;
            // Exact, case-sensitive match; the first axis with the name wins when names repeat.
            foreach (AxisInfoY temp in m_Parent.AxisYList)
            {
                if (temp.Name == name)
                {
                    info = temp;
                    break;
                }
            }
            return info;
        }
        #endregion
        #region IDisposable メンバ
        /// <summary>
        /// 使用リソースの解放
        /// </summary>
        public void Dispose()
        {
            // The grid buffer and the two image buffers are released here.
            if (m_memGraph != null)
            {
                m_memGraph.Dispose();
                m_memGraph = null;
            }
            m_memImageUnit.Dispose();
            m_memImage.Dispose();
        }

        #endregion
    }

    /// <summary>
    /// 幅を足した時に飛んでくる
    /// </summary>
    public class AxisAddWidthEventArgs : EventArgs
    {
        #region コンストラクタ
        /// <summary>
        /// 初期化
        /// </summary>
        public AxisAddWidthEventArgs()
        {
            // Defaults describe an X-axis event with no name, no width and no saved points.
            AxisKind = AxisKind.Axis_X;
            AxisName = "";
            Width = 0;
            SaveCount = 0;
        }
        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="kind"></param>
        /// <param name="name"></param>
        /// <param name="width"></param>
        /// <param name="count"></param>
        public AxisAddWidthEventArgs(AxisKind kind, string name, int width, int count)
        {
            AxisKind = kind;
            AxisName = name;
            Width = width;
            SaveCount = count;
        }
        #endregion
        #region メンバー変数
        /// <summary> 軸の役割 </summary>
        public AxisKind AxisKind;
        /// <summary> 縦軸だったら軸名が欲しい </summary>
        public string AxisName;
        /// <summary> どの分幅を足したか </summary>
        public int Width;
        /// <summary> 現在の保持しているポイント数 </summary>
        public int SaveCount;
        #endregion
    }
}
