/*
 * Keeps the graph panels of one RaldeTro in insertion order, links each added panel back to this
 * list, and finds panels by name. Add, AddRange and Insert set the panel's Parent before storing
 * it, and the name lookups scan the list linearly and take the first match.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Cymeren.ZenriNia
{
    /// <summary>
    /// グラフの情報リストのコレクションクラス
    /// </summary>
    [Serializable()]
    public class GraphPanelList : System.Collections.Generic.List<GraphPanel>
    {
        #region メンバー変数
        /// <summary> 親格納者 </summary>
        RaldeTro m_Parent;
        #endregion
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GraphPanelList()
        {
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GraphPanelList(RaldeTro graph)
        {
            Trace.Assert(graph != null);
            // The parameterless constructor leaves the parent null until the Graph setter assigns
            // it.
            m_Parent = graph;
        }
        #endregion
        #region プロパティ
        /// <summary>
        /// 親格納者 RaldeTro
        /// </summary>
        public RaldeTro Graph
        {
            get
            {
                return m_Parent;
            }
            set
            {
                m_Parent = value;
            }
        }
        /// <summary>
        /// 名前をキーにグラフ情報を取得する。
        /// </summary>
        public GraphPanel this[string name]
        {
            get
            {
                GraphPanel ret = null;
                // Returns null rather than throwing when no panel has the name.
                int n = this.IndexOf(name);
                if (n != -1)
                {
                    ret = base[n];
                }
                return ret;
            }
        }
        #endregion
        #region メソッド
        /// <summary>
        /// グラフを追加する
        /// </summary>
        /// <param name="panel">追加するグラフ</param>
        public void Add(GraphPanel panel)
        {
            // This method and Insert hide List<GraphPanel>.Add and Insert rather than override
            // them, so Parent is set only when the call goes through a GraphPanelList reference.
            panel.Parent = this;
            base.Add(panel);
        }

        /// <summary>
        /// グラフを配列で追加する
        /// </summary>
        /// <param name="panels">追加するグラフの配列</param>
        public void AddRange(GraphPanel[] panels)
        {
            // Each panel goes through Add so that it gets its Parent; a null element throws at
            // panel.Parent.
            foreach (GraphPanel panel in panels)
            {
                Add(panel);
            }
        }

        /// <summary>
        /// グラフを挿入する
        /// </summary>
        /// <param name="index">挿入位置</param>
        /// <param name="panel">挿入するグラフ</param>
        public void Insert(int index, GraphPanel panel)
        {
            panel.Parent = this;
            base.Insert(index, panel);
        }

        /// <summary>
        /// グラフの名前からインデックスを探す
        /// </summary>
        /// <param name="name">グラフの名前</param>
        /// <returns></returns>
        public int IndexOf(string name)
        {
            int ret = -1;
            for (int ii = 0; ii < Count; ii++)
            {
                // Names are compared with string ==, which is ordinal and case-sensitive; when
                // names are duplicated, the first index wins.
                if (this[ii].Name == name)
                {
                    ret = ii;
                    break;
                }
            }
            return ret;
        }
        /// <summary>
        /// リストに存在するか
        /// </summary>
        /// <param name="name">検索する名前</param>
        public bool Contains(string name)
        {
            return (IndexOf(name) != -1);
        }
        #endregion
    }
}
