using System;
using System.Xml.Serialization;

namespace Cymeren.ZenriNia
{
    /// <summary>
    /// 座標変換リストです。
    /// </summary>
	[Serializable]
	public class AxisConvertInfoList : System.Collections.Generic.List<AxisConvertInfo>
	{
		#region メンバ変数
		//SER
		/// <summary>
		/// 親のRaldeTro
		/// </summary>
		protected RaldeTro m_Parent = null;
		#endregion

        #region コンストラクタ
		/// <summary>
		/// The parameterless constructor leaves the owning graph null, so Graph returns null for
		/// lists built this way.
		/// </summary>
		public AxisConvertInfoList()
        {
        }

		public AxisConvertInfoList(RaldeTro graph)
        {
            System.Diagnostics.Trace.Assert(graph != null);
            m_Parent = graph;
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// RaldeTroを取得
        /// </summary>
		public RaldeTro Graph
        {
            // Assignments are ignored; the owner can only be set through the constructor.
            set
            {
                // nop
            }
            get
            {
                return m_Parent;
            }
        }
        #endregion

        #region メソッド
        /// <summary>
        /// addtional function
        /// </summary>
        /// <param name="info"></param>
        public void Add(AxisConvertInfo info)
        {
            AxisConvertInfo infoPrev = null;

            // 前回分のinfoを取得
            if (Count != 0)
            {
                // The previous tail of the list is found here so the new entry can be chained to
                // it both ways.
                infoPrev = this[Count - 1];
            }

            // 共通項目の設定
            if (infoPrev != null)
            {
                // Linking happens before the base add, so entries added one by one form a doubly
                // linked chain in insertion order.
                infoPrev.NextInfo = info;
                info.PrevInfo = infoPrev;
            }

            base.Add(info);
        }

        /// <summary>
        /// addtional function
        /// </summary>
        /// <param name="infos"></param>
        public void AddRange(AxisConvertInfo[] infos)
        {
            // Each element goes through Add so the chain links are set for every entry.
            foreach (AxisConvertInfo i in infos) Add(i);
        }

        /// <summary>
        /// 挿入は禁止です。
        /// </summary>
        /// <param name="index"></param>
        /// <param name="info"></param>
        public void Insert(int index, AxisConvertInfo info)
        {
            // 基本的に挿入は禁止です。
        }

        /// <summary>
        /// 削除は禁止です。
        /// </summary>
        /// <param name="index"></param>
        public void RemoveAt(int index)
        {
            // 基本的に削除は禁止です。
        }

        /// <summary>
        /// 削除は禁止です。
        /// </summary>
        /// <param name="item"></param>
        public void Remove(AxisConvertInfo item)
        {
            // 基本的に削除は禁止です。
        }
        #endregion
	}
}
