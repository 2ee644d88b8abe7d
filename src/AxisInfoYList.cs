using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Cymeren.ZenriNia
{
    /// <summary>
    /// Y軸のリストです。
    /// </summary>
	[Serializable]
	public class AxisInfoYList : System.Collections.Generic.List<AxisInfoY>
    {
		#region メンバ変数

		//SER
		/// <summary>
		/// 親のRaldeTro
		/// </summary>
		protected RaldeTro m_Parent = null;
		/// <summary>
		/// 高さ
		/// </summary>
		protected int m_Height = 0;

		#endregion

        #region コンストラクタ
        public AxisInfoYList()
        {
        }

        public AxisInfoYList(RaldeTro graph)
        {
            System.Diagnostics.Trace.Assert(graph != null);
            m_Parent = graph;
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// RaldeTroを取得します。
        /// </summary>
        public RaldeTro Graph
        {
            get
            {
                return m_Parent;
            }
        }

		/// <summary>
		/// 描画用の高さを取得・設定します。
		/// </summary>
		[Browsable(false)]
		public int DrawHeight
		{
			set
			{
				if (m_Height != value)
				{
					m_Height = value;
					// Every axis in the list gets the new height, which makes each axis rebuild
					// its whole buffer.
					foreach(AxisInfoY info in this)
					{
						info.DrawHeight = m_Height;
					}
				}
			}
			get
			{
				return m_Height;
			}
		}

		/// <summary>
		/// 指定名称のAxisInfoYを得ます。
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public AxisInfoY this[string name]
		{
			get
			{
				AxisInfoY axinfo = null;
				// The first axis with a matching name wins; with no match this indexer returns
				// null instead of throwing.
				int i = IndexOf(name);
				if (i != -1)
				{
					axinfo = this[i];
				}
				return axinfo;
			}
		}

		#endregion

        #region メソッド
        /// <summary>
        /// 指定名称のインデックスを取得します。
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
		public int IndexOf(string name)
		{
			int i = -1;
			for (int j = 0; j < Count; j++)
			{
				if (this[j].Name == name)
				{
					i = j;
					break;
				}
			}
			return i;
		}

        /// <summary>
        /// 指定名称の存在チェックを行います。
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
		public bool Contains(string name)
		{
			return IndexOf(name) != -1;
		}

        /// <summary>
        /// addtional function
        /// </summary>
        /// <param name="info"></param>
		public void Add(AxisInfoY info)
		{
			// At most three Y axes are allowed; a fourth Add throws before anything is changed.
			if (Count >= 3)
			{
				throw new System.ArgumentOutOfRangeException("info", info, "AxisInfoYの数が規定の値を超えました。");
			}
			info.DispIndex = Count;
			base.Add(info);

			//最終ソート
			ResetDispIndex();
		}

        /// <summary>
        /// addtional function
        /// </summary>
        /// <param name="infos"></param>
		public void AddRange(AxisInfoY[] infos)
		{
			foreach (AxisInfoY i in infos)
				Add(i);
		}

        /// <summary>
        /// addtional function
        /// </summary>
        /// <param name="index"></param>
        /// <param name="info"></param>
		public void Insert(int index, AxisInfoY info)
		{
			// Add と同じく、Y軸は３本まで
			if (Count >= 3)
			{
				throw new System.ArgumentOutOfRangeException("info", info, "AxisInfoYの数が規定の値を超えました。");
			}
			// Existing entries from the insert position are shifted up by one so display order
			// keeps its gaps closed; ResetDispIndex renumbers afterwards anyway.
			for (int i = index; i < Count; i++)
				this[i].DispIndex++;

			info.DispIndex = index;

			base.Insert(index, info);

			//最終ソート
			ResetDispIndex();
		}

        /// <summary>
        /// addtional function
        /// </summary>
        /// <param name="index"></param>
		public void RemoveAt(int index)
		{
			for (int i = index + 1; i < Count; i++)
				this[i].DispIndex--;

			base.RemoveAt(index);

			//最終ソート
			ResetDispIndex();
		}
        /// <summary>
        /// addtional function
        /// </summary>
        /// <param name="item"></param>
		public void Remove(AxisInfoY item)
		{
			int index = this.IndexOf(item);
			if (index != -1)
				RemoveAt(index);

			//最終ソート
			ResetDispIndex();
		}

        /// <summary>
        /// 基準軸を設定します。
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
		public bool SetBaseAxisYName(string name)
		{
			bool bRe = true;
			AxisInfoY axinfo = this[name];
			if (axinfo != null)
			{
				// Setting -1 puts this axis ahead of all others in the sort, since every other
				// index is 0 or more after ResetDispIndex.
				axinfo.DispIndex = -1;
				this.Sort(Compare);
				ResetDispIndex();
			}
			else
			{
				bRe = false;
			}
			return bRe;
		}

        /// <summary>
        /// 表示Y軸に設定します。
        /// </summary>
        /// <param name="names"></param>
        /// <returns></returns>
		public bool SetDispAxisY(params string[] names)
		{
			bool bRe = true;
			// Named axes get indices from -1000 upward, so they stay below the 0-based indices of
			// the rest while keeping the order of the names. The list is then sorted and
			// renumbered, so the named axes stand first and the others keep their order.
			int cnt = -1000;
			AxisInfoY axinfo;
			foreach (string name in names)
			{
				axinfo = this[name];
				if (axinfo != null)
				{
					axinfo.DispIndex = cnt++;
				}
				else
				{
					bRe = false;
					// On an unknown name the loop stops, but axes already given negative indices
					// keep them until the next renumbering.
					break;
				}
			}
			if (bRe)
			{
				this.Sort(Compare);
				ResetDispIndex();
			}
			return bRe;
		}

		/// <summary>
		/// 表示順序をクリア。
		/// </summary>
		private void ResetDispIndex()
		{
			int i = 0;
			foreach (AxisInfoY info in this)
			{
				info.DispIndex = i;
				// Only the first axis in list order draws its scale on the left; all others go to
				// the right.
				info.LeftMemori = (i == 0);
				i++;
			}
		}
        #endregion

		/// <summary>
		/// ソート用関数
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		public static int Compare(AxisInfoY x, AxisInfoY y)
		{
			// Subtraction is used as the comparison; indices stay small in practice, such as -1000
			// to 2, so it cannot overflow here.
			return (x.DispIndex - y.DispIndex);
		}
    }
}
