using System.Drawing;
using System.Windows.Forms;

namespace Cymeren.ZenriNia
{
	/// <summary>
	/// プロジェクト全体で使用するかもしれないユーティリティクラス
	/// </summary>
    public class Utils
    {
        /// <summary>
        /// メッセージボックスを表示
        /// </summary>
        /// <param name="msg"></param>
        public static void MsgBox(string msg)
        {
            MessageBox.Show(msg, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// エラーメッセージボックスを表示
        /// </summary>
        /// <param name="msg"></param>
        public static void ErrMsgBox(string msg)
        {
            MessageBox.Show(msg, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        /// <summary>
        /// 問い合わせ用のメッセージボックスを表示
        /// </summary>
        /// <param name="msg"></param>
        /// <returns>「はい」:true / 「いいえ」:false</returns>
        public static bool YesNoMsgBox(string msg)
        {
            return MessageBox.Show(msg, "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;

        }

        /// <summary>
        /// 指定した文字数が、指定した矩形におさまるフォントを返す
        /// </summary>
        /// <param name="rect">矩形</param>
        /// <param name="keta">桁数</param>
        /// <returns>おさまるフォント / 見つからないときはnull</returns>
        public static Font GetAutoFont(Graphics graph, RectangleF rect, int keta)
        {
            return GetAutoFont(graph, rect, keta, FontStyle.Regular);
        }

        /// <summary>
        /// 指定した文字数が、指定した矩形におさまるフォントを返す
        /// </summary>
        /// <param name="rect">矩形</param>
        /// <param name="keta">桁数</param>
        /// <param name="style">フォントスタイル</param>
        /// <returns>おさまるフォント / 見つからないときはnull</returns>
        public static Font GetAutoFont(Graphics graph, RectangleF rect, int keta, FontStyle style)
        {
            // 比較する文字列を指定
            string strData = new string('9', keta);
            // 自動サイズを求める
            return GetAutoFont(graph, rect, strData, style);
        }

        /// <summary>
        /// 指定した文字列が指定した矩形におさまるフォントを返す
        /// </summary>
        /// <param name="rect">矩形</param>
        /// <param name="str">文字列</param>
        /// <returns>おさまるフォント / 見つからないときはnull</returns>
        public static Font GetAutoFont(Graphics graph, RectangleF rect, string str)
        {
            return GetAutoFont(graph, rect, str, FontStyle.Regular);
        }

        /// <summary>
        /// 指定した文字列が指定した矩形におさまるフォントを返す
        /// </summary>
        /// <param name="rect">矩形</param>
        /// <param name="str">文字列</param>
        /// <param name="style">フォントスタイル</param>
        /// <returns>おさまるフォント / 見つからないときはnull</returns>
        public static Font GetAutoFont(Graphics graph, RectangleF rect, string str, FontStyle style)
        {
            Font font = null;
            // Tries point sizes from 14 down to 1 and keeps the first one whose measured text is
            // strictly smaller than the rectangle in both directions.
            int size = 14;
            // A null Graphics or an empty rectangle returns null without trying any size.
            if(graph != null && rect.IsEmpty == false)
            {
                while (size > 0)
                {
                    font = new Font("ＭＳ ゴシック", size, style);

                    SizeF sz = graph.MeasureString(str, font);

                    SizeF sz2 = rect.Size - sz;

                    // Strictly greater than zero, so text that exactly fills the rectangle counts
                    // as not fitting.
                    if (sz2.Width > 0 && sz2.Height > 0)
                    {
                        break;
                    }
                    size--;

                    // なかったときはフォント削除
                    font.Dispose(); font = null;
                }
            }
            return font;
        }
    }
}
