/*
 * Holds one set of axis conversion settings: a unit label (Tani), a multiplier (ConvValue), a
 * scale value and the pixel width drawn per scale step, plus digit counts for the integer and
 * fractional parts of labels. AxisInfoY reads these through its current info to space ticks and
 * format labels. AxisConvertInfoList.Add chains entries through PrevInfo and NextInfo, each one
 * pointing back to the one added before it. Only the full constructor checks its values; the
 * property setters store whatever they are given.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
namespace Cymeren.ZenriNia
{
	#region AxisConvertInfo 単位スケール倍率情報クラス
	///////////////////////////////////////////////////////////////////////////
	// AxisConvertInfo 単位スケール倍率情報クラス
    [Serializable]
    [TypeConverter(typeof(AxisConvertInfoConverter))]
    public class AxisConvertInfo
	{
		#region メンバ変数

		//SER
		/// <summary>
		/// 単位
		/// </summary>
		private string	m_tani = "";
		/// <summary>
		/// 換算値
		/// </summary>
		private double	m_convValue = 1;
        /// <summary>
        /// Min～Max(100)までを指定した単位で表示したときの数値
        /// </summary>
		private float	m_scale = 100;
		/// <summary>
        /// Scale値に対するピクセル数(ScaleWidth : Scale)
		/// </summary>
		private int		m_scaleWidth = 1;
		/// <summary>
        /// 整数部のケタ
		/// </summary>
		private int		m_keta整数部 = 5;
		/// <summary>
        /// 小数部のケタ
		/// </summary>
		private int		m_keta小数部;
            
		//以下リンクトリスト
		/// <summary>
		/// このメンバ変数は変換操作のみに使用してください
		/// </summary>
		private AxisConvertInfo	m_prevInfo;
        /// <summary>
        /// このメンバ変数は変換操作のみに使用してください
        /// </summary>
		private AxisConvertInfo m_nextInfo;
		#endregion

		#region コンストラクタ

		/// <summary>
		/// 普通の初期化
		/// </summary>
		public AxisConvertInfo()
		{
		}

		/// <summary>
		/// 初期値設定付き
		/// </summary>
		/// <param name="tani">単位</param>
		/// <param name="cv_val">実際の数値に変換する値</param>
		/// <param name="scale">100の時に表示する値</param>
		/// <param name="width">scale値に対するピクセル数</param>
		/// <param name="keta整数">整数部のケタ数</param>
		/// <param name="keta小数">小数部のケタ数</param>
		public AxisConvertInfo(string tani, double cv_val, float scale, int width, int keta整数, int keta小数)
		{
			// Scale and width are used as step sizes and divisors when an axis is drawn, so all
			// three values must be greater than zero; Trace.Assert only reports a violation, and
			// the values are stored anyway.
			Trace.Assert(cv_val > 0);
			Trace.Assert(scale > 0);
			Trace.Assert(width > 0);

			m_tani = tani;
			m_convValue = cv_val;
			m_scale = scale;
			m_scaleWidth = width;
			m_keta整数部 = keta整数;
			m_keta小数部 = keta小数;
		}
		#endregion

        #region プロパティ

        /// <summary>
        /// 単位取得
        /// </summary>
        public string Tani
        {
            get { return m_tani; }
            set
            {
                // No change notification or redraw flag hangs on these setters, so the equality
                // check only skips writing the same value again.
                if (m_tani != value)
                {
                    m_tani = value;
                }
            }
        }

        /// <summary>
        /// 換算値
        /// </summary>
        public double ConvValue
        {
            get { return m_convValue; }
            set 
            { 
                // Unlike the constructor, this setter accepts zero or negative values without any
                // check.
                if(m_convValue != value)
                {	
                    m_convValue = value;
                }
            }
        }

        /// <summary>
        /// 100の時に表示する値を取得
        /// </summary>
        public float Scale
        {
            get { return m_scale; }
            set 
            {
                if(m_scale != value)
                {
                    m_scale = value;	
                }
            }
        }

        /// <summary>
        /// scale値に対するピクセル数を取得
        /// </summary>
        public int ScaleWidth
        {
            get { return m_scaleWidth; }
            set
            {
                if(m_scaleWidth != value)
                {
                    m_scaleWidth = value;	
                }
            }
        }

        /// <summary>
        /// 整数部のケタ
        /// </summary>
        public int Keta整数部
        {
            get 
            {
                return m_keta整数部;	
            }
            set 
            {
                if(m_keta整数部 != value)
                {	
                    m_keta整数部 = value;
                }
            }
        }
        
        /// <summary>
        /// 小数部のケタ
        /// </summary>
        public int Keta小数部
        {
            get 
            { 
                return m_keta小数部; 
            }
            set 
            {
                if(m_keta小数部 != value)
                {	
                    m_keta小数部 = value;
                }
            }
        }

        /// <summary>
        /// 前回設定
        /// </summary>
        public AxisConvertInfo PrevInfo
        {
            get { return m_prevInfo; }
            // Assigning one link does not update the other entry's opposite link;
            // AxisConvertInfoList.Add sets both sides together.
            set { m_prevInfo = value; }
        }

        /// <summary>
        /// 次回設定
        /// </summary>
        public AxisConvertInfo NextInfo
        {
            get { return m_nextInfo; }
            set { m_nextInfo = value; }
        }

        /// <summary>
        /// ConvValueに設定値を渡す場合は、このプロパティを使用してください。
        /// </summary>
        public double CurrentConvValue
        {
            get
            {
                // Reads and writes go through the ConvValue property, so this behaves exactly like
                // ConvValue.
                return ConvValue; 
            }
            set
            {
                ConvValue = value;
            }
        }
		#endregion
	}
	#endregion
}
