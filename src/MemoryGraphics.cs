using System;

using System.Drawing;
using System.Drawing.Drawing2D;

namespace Cymeren.ZenriNia
{
    /// <summary>
    /// 描画用のメモリ領域と方法を提供する。
    /// </summary>
    public class MemoryGraphics : IDisposable
    {
        #region メンバー変数
        /// <summary> グラフィック領域 </summary>
        private Graphics m_Graphics;
        /// <summary> メモリ空間 </summary>
        private Bitmap m_MemBitmap;
        /// <summary> サイズ </summary>
        private Size m_size;
        #endregion
        #region プロパティ
        /// <summary>
        /// ダブルバッファリングが可能かどうか
        /// </summary>
        public bool CanDoubleBuffer
        {
            get
            {
                // True only while a bitmap and its Graphics exist; a zero-size request or
                // ClearMemory makes it false.
                return (m_Graphics == null ? false : true);
            }
        }
        /// <summary>
        /// グラフィック領域
        /// </summary>
        public Graphics Graphics { get { return m_Graphics; } }
        /// <summary>
        /// 幅
        /// </summary>
        public int Width { get { return m_size.Width; } }
        /// <summary>
        /// 高さ
        /// </summary>
        public int Height { get { return m_size.Height; } }
        /// <summary>
        /// サイズ
        /// </summary>
        public Size Size { get { return m_size; } }
        #endregion
        #region メンバー関数
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public MemoryGraphics()
        {
            m_Graphics = null;
            m_MemBitmap = null;

            // Starts at 0 x 0, so Width and Height read 0 until a buffer is created.
            m_size = new Size();
        }
        /// <summary>
        /// コンストラクタ。引数の大きさでメモリを確保する
        /// </summary>
        /// <param name="width">メモリサイズ</param>
        /// <param name="height">メモリサイズ</param>
        public MemoryGraphics(int width, int height)
        {
            m_Graphics = null;
            m_MemBitmap = null;

            // This overload never sets m_size when a side is zero or less, so it keeps its
            // default 0 x 0.
            CreateDoubleBuffer(width, height);
        }
        /// <summary>
        /// ダブルバッファリング用のメモリ空間を確保する
        /// </summary>
        /// <param name="size">メモリサイズ</param>
        /// <returns>成功:true / 失敗:false</returns>
        public bool CreateDoubleBuffer(Size size)
        {
            return CreateDoubleBuffer(size.Width, size.Height);
        }
        /// <summary>
        /// ダブルバッファリング用のメモリ空間を確保する
        /// </summary>
        /// <param name="width">メモリサイズ</param>
        /// <param name="height">メモリサイズ</param>
        /// <returns>成功:true / 失敗:false</returns>
        public bool CreateDoubleBuffer(int width, int height)
        {
            // メモリ空間の削除
            if (m_MemBitmap != null)
            {
                m_MemBitmap.Dispose(); 
                m_MemBitmap = null;
            }
            // グラフィック空間の削除
            if (m_Graphics != null)
            {
                m_Graphics.Dispose();
                m_Graphics = null;
            }

            // サイズがNULLは指定できない
            Size sz = new Size(width, height);
            // A side of zero or less cannot make a bitmap, so it fails here rather than in the
            // Bitmap constructor.
            if (sz.Width <= 0 || sz.Height <= 0)
            {
                return false;
            }

            // メモリグラフックスの作成
            m_size = sz;
            m_MemBitmap = new Bitmap(m_size.Width, m_size.Height);
            m_Graphics = Graphics.FromImage(m_MemBitmap);

            // 作成完了
            return true;
        }
        /// <summary>
        /// メモリ領域を解放する
        /// </summary>
        public void ClearMemory()
        {
            // メモリ空間の削除
            if (m_MemBitmap != null)
            {
                m_MemBitmap.Dispose();
                m_MemBitmap = null;
            }
            // グラフィック空間の削除
            if (m_Graphics != null)
            {
                m_Graphics.Dispose();
                m_Graphics = null;
            }
            m_size = new Size();
        }
        /// <summary>
        /// 白で塗りつぶす
        /// </summary>
        public void Clear()
        {
            // Throws if no buffer has been created, because m_Graphics is still null.
            m_Graphics.FillRectangle(Brushes.White, new Rectangle(new Point(), m_size));
        }
        /// <summary>
        /// メモリ空間の描画処理を描くする。
        /// </summary>
        /// <param name="g">描画領域</param>
        public void Render(Graphics g)
        {
            if (m_MemBitmap != null)
            {
                // Copies 1:1 at the origin; using a pixel-unit source rectangle avoids the DPI
                // scaling that DrawImage(Image, Point) could apply.
                g.DrawImage(m_MemBitmap,
                    new Rectangle(new Point(), m_size),
                    new Rectangle(new Point(), m_size),
                    GraphicsUnit.Pixel);
            }
        }
        /// <summary>
        /// 指定した位置にメモリ空間の描画処理を転送する
        /// </summary>
        /// <param name="g">描画領域</param>
        /// <param name="poDrawPosition"></param>
        public void Render(Graphics g, Point poDrawPosition)
        {
            if (m_MemBitmap != null)
            {
                g.DrawImage(m_MemBitmap,
                    new Rectangle(poDrawPosition, m_size),
                    new Rectangle(new Point(), m_size),
                    GraphicsUnit.Pixel);
            }
        }
        /// <summary>
        /// 指定した位置にメモリ空間の描画処理を転送する
        /// </summary>
        /// <param name="g">描画領域</param>
        /// <param name="poDest">描画先メモリ位置</param>
        /// <param name="poSrc">転送元メモリ位置</param>
        /// <param name="size">サイズ</param>
        public void CopyRender(Graphics g, Point poDest, Point poSrc, Size size)
        {
            if (g != null && m_MemBitmap != null)
            {
                // Source and destination have the same size, so nothing is stretched; any part
                // outside the bitmap is clipped by GDI+.
                Rectangle dest = new Rectangle(poDest, size);
                Rectangle src = new Rectangle(poSrc, size);
                g.DrawImage(m_MemBitmap,
                    dest, src,
                    GraphicsUnit.Pixel);
            }
        }
        /// <summary>
        /// 指定した位置(左下)にメモリ空間の描画処理を転送する
        /// </summary>
        /// <param name="g">描画領域</param>
        /// <param name="poLBDest">描画先メモリ位置(左下)</param>
        /// <param name="poLBSrc">転送元メモリ位置(左下)</param>
        /// <param name="size">サイズ</param>
        public void CopyRenderLB(Graphics g, Point poLBDest, Point poLBSrc, Size size)
        {
            if (g != null)
            {
                // 左下から開始に座標をもどす
                Point dest, src;
                // Turns a bottom-left corner that is itself inside the area into a top-left
                // corner; e.g. bottom 99 with height 100 gives top 0.
                dest = new Point(poLBDest.X, poLBDest.Y - size.Height + 1);
                src = new Point(poLBSrc.X, poLBSrc.Y - size.Height + 1);

                // あとは普通のメソッドへ
                CopyRender(g, dest, src, size);
            }
        }
        /// <summary>
        /// 指定した位置(右下)にメモリ空間の描画処理を転送する
        /// </summary>
        /// <param name="g">描画領域</param>
        /// <param name="poRBDest">描画先メモリ位置(右下)</param>
        /// <param name="poRBSrc">転送元メモリ位置(右下)</param>
        /// <param name="size">サイズ</param>
        public void CopyRenderRB(Graphics g, Point poRBDest, Point poRBSrc, Size size)
        {
            if (g != null)
            {
                // 右下から開始に座標をもどす
                Point dest, src;
                // Same inclusive rule on both axes; e.g. right 99 and width 100 give left 0.
                dest = new Point(poRBDest.X - size.Width + 1, poRBDest.Y - size.Height + 1);
                src = new Point(poRBSrc.X - size.Width + 1, poRBSrc.Y - size.Height + 1);

                // あとは普通のメソッドへ
                CopyRender(g, dest, src, size);
            }
        }
        /// <summary>
        /// 領域の鏡像を作る
        /// </summary>
        /// <param name="type"></param>
        public void RotateFlip(RotateFlipType type)
        {
            // Swapping width and height by rotation changes the bitmap size, so m_size is read
            // back from the bitmap, and the Graphics object is made again for the turned bitmap.
            m_MemBitmap.RotateFlip(type);
            m_size.Width = m_MemBitmap.Width;
            m_size.Height = m_MemBitmap.Height;
            m_Graphics.Dispose();
            m_Graphics = Graphics.FromImage(m_MemBitmap);
        }

        /// <summary>
        /// 次元の大きさが違うので、リサイズして値渡し
        /// </summary>
        /// <param name="destGraphics">メモリグラフィックス値渡し先</param>
        /// <param name="srcGraphics">メモリグラフィックス値渡し元</param>
        public static void Copy(MemoryGraphics destGraphics, MemoryGraphics srcGraphics)
        {
            // Reallocates the destination at the source size, which drops whatever it held before,
            // then copies the pixels over.
            destGraphics.CreateDoubleBuffer(srcGraphics.Width, srcGraphics.Height);
            srcGraphics.Render(destGraphics.Graphics);
        }
        #endregion
        #region IDisposable メンバ
        /// <summary>
        /// 破棄
        /// </summary>
        public void Dispose()
        {
            if (m_Graphics != null)
            {
                m_Graphics.Dispose();
                m_Graphics = null;
            }
            if (m_MemBitmap != null)
            {
                m_MemBitmap.Dispose();
                m_MemBitmap = null;
            }
        }
        #endregion
    }
}
