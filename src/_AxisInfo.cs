/*
 * Abstract component base for a chart axis. It holds the value range, colour, description, a list
 * of conversion entries with one current entry, two off-screen buffers and a set of dirty flags.
 * Property setters only change state, raise a flag and usually fire ChangeAxis or Zoom; the lazy
 * getters Mem_All, Mem_Memori and the Rect properties run the virtual build steps when their flag
 * is set. Subclasses override CalcArea, CreateMemoryMem, DrawMem, CreateMemoryAll and DrawAll to
 * do the drawing, while the base versions only clear their flags. Name, range, description and
 * colour round-trip through ISerializable; conversion entries travel in a separate designer-saved
 * list.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Diagnostics;

namespace Cymeren.ZenriNia
{
	[Serializable()]
	public abstract class _AxisInfo : Component, ISerializable
	{
		#region 定数
        /// <summary>
        /// Pen widths for the axis line and the tick lines.
        /// </summary>
        public const int AXIS_THICKNESS = 1;
        public const int MEMORI_THICKNESS = 2;
        /// <summary>
        /// Fixed thickness of an X axis, fixed width of a Y axis, and the size of the description
        /// band added to either.
        /// </summary>
        public const int AXISX_HEIGHT = 30;
        public const int AXISY_WIDTH = 50;
        public const int DESCRIPT_WIDTH = 20;
        /// <summary>
        /// Lengths of the minor and major tick lines.
        /// </summary>
        public const int Scale05_Width = 5;
        public const int Scale10_Width = 7;
        /// <summary>
        /// Base tick spacing unit: used once for the axis start inset and doubled for label box
        /// offsets and height.
        /// </summary>
        public const int AXIS_MEMORI_WITDH = 10;
        #endregion

        #region 変数
        [CategoryAttribute("カスタム"), Description("Ｘ軸拡張イベントハンドラ")]
        public delegate void AxisAddWidthEventHandler(object sender, AxisAddWidthEventArgs args);

        [Category("カスタム"), Description("Ｘ軸の追加イベント")]
        public event AxisAddWidthEventHandler AddWidthAxis;

        [Category("カスタム"), Description("ズーム倍率の変更イベント")]
        public event EventHandler Zoom;

        [Category("カスタム"), Description("軸情報の変更イベント")]
        public event EventHandler ChangeAxis;

        /// <summary>
        /// Selects the orientation: Height uses constants for an X axis and the composite height
        /// otherwise, and Width does the reverse.
        /// </summary>
        protected bool m_bAxisX = true;

        protected RaldeTro m_Parent = null;
        protected string m_Name = "";
        protected float m_min = 0.0f;
        protected float m_max = 0.0f;
        protected Color m_color = Color.Black;
        protected bool m_bDispDesc = true;
        protected string m_Description = "";

        /// <summary>
        /// Live conversion entries; the constructor seeds this list with m_FirstInfo, which also
        /// becomes the current entry.
        /// </summary>
        protected AxisConvertInfoList m_AxisConvInfos = new AxisConvertInfoList();
        /// <summary>
        /// Designer-saved entries; SaveAxisConvInfos copies them into the live list.
        /// </summary>
        protected List<AxisConvertInfo> m_SaveAxisConvInfos = new List<AxisConvertInfo>();
        private int convListCount = 0;
        protected AxisConvertInfo m_FirstInfo = new AxisConvertInfo();
        /// <summary>
        /// Entry whose unit, scale, step width, digit counts and conversion value drive the
        /// drawing.
        /// </summary>
        protected AxisConvertInfo m_CurrentInfo = null;

        protected MemoryGraphics m_memAll = new MemoryGraphics();
        protected MemoryGraphics m_memMemori = new MemoryGraphics();
        /// <summary>
        /// Label font cached by the first tick redraw and released in Dispose.
        /// </summary>
        protected Font m_MemoriFont = null;

        /// <summary>
        /// While set, neither ChangeAxis nor OnZoom's Zoom event is raised; the dirty flags are
        /// still set.
        /// </summary>
        protected bool m_bStopChangeEvent = false;

        /// <summary>
        /// Stale markers for the composite buffer's three regions: tick window, unit label and
        /// description. Every flag starts true, so the first getter read builds everything.
        /// </summary>
        protected bool m_bReDrawAll_Mem = true;
        protected bool m_bReDrawAll_Tani = true;
        protected bool m_bReDrawAll_Desc = true;
        /// <summary>
        /// The composite buffer must be reallocated, e.g. after a width or description visibility
        /// change.
        /// </summary>
        protected bool m_bReCreateAll = true;
        /// <summary>
        /// The tick strip must be redrawn; the next flag means it must also be reallocated first.
        /// </summary>
        protected bool m_bReDrawMem = true;
        protected bool m_bReCreateMem = true;
        /// <summary>
        /// Layout rectangles must be recomputed before the Rect properties return them.
        /// </summary>
        protected bool m_bCalcArea = true;
        protected bool m_bChanged = false;

        protected Rectangle m_rectMem = Rectangle.Empty;
        protected Rectangle m_rectTani = Rectangle.Empty;
        protected Rectangle m_rectDesc = Rectangle.Empty;

        /// <summary>
        /// Tick positions filled by the subclass's DrawMem.
        /// </summary>
        protected List<float> m_aryPoint = new List<float>();

        #endregion

        #region コンストラクタ
        /// <summary>
        /// Chained by both other constructors, so every instance starts with one entry that is also
        /// current.
        /// </summary>
        public _AxisInfo() 
        {
            m_AxisConvInfos.Add(m_FirstInfo);
            m_CurrentInfo = m_FirstInfo;
        }

        public _AxisInfo(string name, float min, float max, string descript, Color color)
            : this()
        {
            m_Name = name;
            m_min = min;
            m_max = max;
            m_color = color;
            // Goes through the property, so an unchanged value sets no flag; the flag is already
            // true after construction anyway.
            Description = descript;
        }

        public _AxisInfo(SerializationInfo info, StreamingContext context)
            : this()
        {
            m_Name = info.GetString("軸名");
            // GetObjectData stores these as invariant round-trip strings, and GetDouble converts
            // them back.
            m_min = (float)info.GetDouble("レンジ最小値");
            m_max = (float)info.GetDouble("レンジ最大値");
            Description = info.GetString("軸の説明");

            ColorConverter cc = new ColorConverter();
            // The colour round-trips through the same ColorConverter string form that
            // GetObjectData writes.
            m_color = (Color)cc.ConvertFromString(info.GetString("軸の色"));

        }
        #endregion

        /// <summary>
        /// Fields are nulled after disposal, so a second call skips them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_memMemori != null)
            {
                m_memMemori.Dispose();
                m_memMemori = null;
            }
            if (m_memAll != null)
            {
                m_memAll.Dispose();
                m_memAll = null;
            }
            if (m_MemoriFont != null)
            {
                m_MemoriFont.Dispose();
                m_MemoriFont = null;
            }

            base.Dispose(disposing);
        }

		#region プロパティ

        [Category("カスタム"), Description("軸名")]
		public string Name
		{
			get { return m_Name; }
			set 
            {
                // Renaming raises no event and marks nothing stale.
                if (m_Name != value)
                {
                    m_Name = value;
                }
			}
		}

        [Category("カスタム"), Description("レンジ最小値")]
        public float RangeMin
        {
            get { return m_min; }
            set
            {
                // The strip's length depends on the range, so a change forces reallocation, not
                // just a redraw.
                if (m_min != value)
                {
                    m_min = value;
                    m_bReCreateMem = true;
                    OnChangeAxis();
                }
            }
        }

        [Category("カスタム"), Description("レンジ最大値")]
        public float RangeMax
        {
            get { return m_max; }
            set
            {
                if (m_max != value)
                {
                    m_max = value;
                    m_bReCreateMem = true;
                    OnChangeAxis();
                }
            }
        }

        [Category("カスタム"), Description("軸の色")]
        public Color AxisColor
        {
            get { return m_color; }
            set
            {
                // Same size, new colour: the strip is redrawn in place without reallocation.
                if (m_color != value)
                {
                    m_color = value;
                    m_bReDrawMem = true;
                    OnChangeAxis();
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        Category("カスタム"), Description("座標変換情報")]
        public List<AxisConvertInfo> SaveAxisConvList
        {
            get
            {
                return m_SaveAxisConvInfos;
            }
            set
            {
                // A null list fails the Trace.Assert.
                Trace.Assert(value != null);
                m_SaveAxisConvInfos = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)]
        public AxisConvertInfo CurrentInfo
        {
            get { return m_CurrentInfo; }
            set
            {
                // There is no equality check, so assigning even the same entry forces a strip
                // reallocation and raises ChangeAxis. A null entry is accepted; Tani, Scale,
                // ScaleWidth and the digit properties then return defaults, while ConvValue reads
                // it directly.
                m_CurrentInfo = value;
                m_bReCreateMem = true;
                OnChangeAxis();
            }
        }

        public AxisConvertInfoList AxisConvInfos
        {
            get { return m_AxisConvInfos; }
        }

        public double ConvValue
        {
            // Reads CurrentConvValue, while the setter writes ConvValue on the entry.
            get { return m_CurrentInfo.CurrentConvValue; }
            set 
            {
                // Zero or negative values are ignored without an event; an accepted value
                // reallocates the strip and raises Zoom rather than ChangeAxis.
                if (value > 0)
                {
                    m_CurrentInfo.ConvValue = value;
                    m_bReCreateMem = true;
                    OnZoom();
                }
            }
        }

        public RaldeTro Parent
        {
            get { return m_Parent; }
            set { m_Parent = value; }
        }

        [Category("カスタム"), Description("単位")]
        public string Tani
        {
            get
            {
                if (m_CurrentInfo != null)
                   return m_CurrentInfo.Tani;
                return "";
            }
            set
            {
                if (m_CurrentInfo != null)
                {
                    m_CurrentInfo.Tani = value;
                    m_bReDrawMem = true;
                    OnChangeAxis();
                }
            }
        }

        [Category("カスタム"), Description("スケール")]
        public float Scale
        {
            get
            {
                if (m_CurrentInfo != null)
                    return m_CurrentInfo.Scale;
                return 0.0f;
            }
            set
            {
                if (m_CurrentInfo != null)
                {
                    m_CurrentInfo.Scale = value;
                    // Scale and ScaleWidth both set the strip length, so a change to either
                    // reallocates it.
                    m_bReCreateMem = true;
                    OnChangeAxis();
                }
            }
        }

        [Category("カスタム"), Description("スケールの幅")]
        public int ScaleWidth
        {
            get
            {
                if (m_CurrentInfo != null)
                    return m_CurrentInfo.ScaleWidth;
                return 0;
            }
            set
            {
                if (m_CurrentInfo != null)
                {
                    m_CurrentInfo.ScaleWidth = value;
                    m_bReCreateMem = true;
                    OnChangeAxis();
                }
            }
        }

        [Category("カスタム"), Description("めもり表示　整数部桁数")]
        public int Keta整数部
        {
            get
            {
                if (m_CurrentInfo != null)
                    return m_CurrentInfo.Keta整数部;
                return 0;
            }
            set
            {
                if (m_CurrentInfo != null)
                {
                    // Digit counts set no flag and raise no event; they are read at the next strip
                    // redraw.
                    m_CurrentInfo.Keta整数部 = value;
                }
            }
        }

        [Category("カスタム"), Description("めもり表示　小数部桁数")]
        public int Keta小数部
        {
            get
            {
                if (m_CurrentInfo != null)
                    return m_CurrentInfo.Keta小数部;
                return 0;
            }
            set
            {
                if (m_CurrentInfo != null)
                {
                    m_CurrentInfo.Keta小数部 = value;
                }
            }
        }

        [Category("カスタム"), Description("軸の説明")]
        public string Description
        {
            get { return m_Description; }
            set 
            {
                if (m_Description != value)
                {
                    m_Description = value;
                    // Only the description region is repainted; its size is unaffected.
                    m_bReDrawAll_Desc = true;
                }
            }
        }

        [Category("カスタム"), Description("軸の説明　表示・非表示")]
        public bool Descript_visible
        {
            get { return m_bDispDesc; }
            set 
            {
                if (m_bDispDesc != value)
                {
                    m_bDispDesc = value;
                    // Showing or hiding the band changes an X axis composite's height between 30
                    // and 50, so the buffer must be reallocated.
                    m_bReCreateAll = true;
                }
            }
        }

        [Browsable(false)]
        public int Height
        {
            get
            {
                int height = 0;
                // For an X axis the height is 30, or 50 with the description band; for a Y axis it
                // comes from Mem_All, which may run a full DrawAll first.
                if (m_bAxisX == true)
                {
                    if (m_bDispDesc)
                    {
                        height = AXISX_HEIGHT + DESCRIPT_WIDTH;
                    }
                    else
                    {
                        height = AXISX_HEIGHT;
                    }
                }
                else
                {
                    height = Mem_All.Height;
                }
                return height;
            }
        }

        [Browsable(false)]
        public int Width
        {
            get
            {
                int width = 0;
                // Mirror of Height: a Y axis is 50 wide, or 70 with the band, and an X axis reads
                // the composite width, possibly running DrawAll.
                if (m_bAxisX == false)
                {
                    if (m_bDispDesc)
                    {
                        width = DESCRIPT_WIDTH + AXISY_WIDTH;
                    }
                    else
                    {
                        width = AXISY_WIDTH;
                    }
                }
                else
                {
                    width = Mem_All.Width;
                }
                return width;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<float> MemoriPoint
        {
            // Returns the same list instance, which each strip redraw clears and refills.
            get { return m_aryPoint; }
        }

        [Browsable(false)]
        public MemoryGraphics Mem_All
        {
            get
            {
                // A buffer of the wrong size, or any stale region, causes a full DrawAll pass.
                // DrawAll then reallocates and decides which parts to repaint.
                if (m_bReCreateAll || m_bReDrawAll_Mem || m_bReDrawAll_Tani || m_bReDrawAll_Desc)
                {
                    DrawAll();
                }
                return m_memAll;
            }
        }

        [Browsable(false)]
        public MemoryGraphics Mem_Memori
        {
            get
            {
                // Redraws lazily; a failed build leaves the flag set, so the next read retries.
                if (m_bReDrawMem)
                {
                    DrawMem();
                }
                return m_memMemori;
            }
        }

        [Browsable(false)]
        public Rectangle RectMemori
        {
            get
            {
                // Each Rect getter recomputes the whole layout once when it is stale, then returns
                // its cached rectangle.
                if (m_bCalcArea)
                    CalcArea();

                return m_rectMem;
            }
        }

        [Browsable(false)]
        public Rectangle RectTani
        {
            get
            {
                if (m_bCalcArea)
                    CalcArea();

                return m_rectTani;
            }
        }

        [Browsable(false)]
        public Rectangle RectDescription
        {
            get
            {
                if (m_bCalcArea)
                    CalcArea();

                return m_rectDesc;
            }
        }

        #endregion

        #region イベント

        public void OnChangeAxis()
        {
            // While m_bStopChangeEvent is set the event is dropped, not queued, so listeners get
            // no later notice of those changes.
            if (m_bStopChangeEvent)
            {
                return;
            }

            if (ChangeAxis != null)
            {
                ChangeAxis(this, EventArgs.Empty);
            }
        }
        #endregion

        #region メソッド
        /// <summary>
        /// The base build steps only clear their flags, so a subclass that does not draw is not
        /// re-entered on every getter read.
        /// </summary>
        protected virtual bool CalcArea()
        {
            m_bCalcArea = false;
            return true;
        }

        protected virtual bool CreateMemoryMem()
        {
            m_bReCreateMem = false;
            return true;
        }
        protected virtual void DrawMem()
        {
            m_bReDrawMem = false;
        }

        protected virtual bool CreateMemoryAll()
        {
            m_bReCreateAll = false;
            return true;
        }
        protected virtual void DrawAll()
        {
            m_bReDrawAll_Mem = false;
            m_bReDrawAll_Tani = false;
            m_bReDrawAll_Desc = false;
        }

        /// <summary>
        /// Marks all composite regions stale; the repaint happens on the next Mem_All read, and the
        /// tick strip is left as it is.
        /// </summary>
        public void ReDraw()
        {
            m_bReDrawAll_Mem = true;
            m_bReDrawAll_Tani = true;
            m_bReDrawAll_Desc = true;
        }

        /// <summary>
        /// Each of these three marks one composite region. A tick-window repaint in DrawAll also
        /// repaints unit and description, because it clears the whole buffer.
        /// </summary>
        public void ReDrawMomori()
        {
            m_bReDrawAll_Mem = true;
        }

        public void ReDrawTani()
        {
            m_bReDrawAll_Tani = true;
        }

        public void ReDrawDescription()
        {
            m_bReDrawAll_Desc = true;
        }

        /// <summary>
        /// Same suppression rule as OnChangeAxis.
        /// </summary>
        public void OnZoom()
        {
            if (m_bStopChangeEvent)
            {
                return;
            }

            if (Zoom != null)
            {
                Zoom(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Hook for subclasses to rebuild their drawing on demand; the base does nothing.
        /// </summary>
        public virtual void ReBuild() { }

        #endregion

        #region ISerializable メンバ

        /// <summary>
        /// Range values are written as round-trip invariant strings and read back with GetDouble,
        /// which parses them with the invariant culture. The two sides must keep these keys
        /// identical.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("軸名", m_Name);
            info.AddValue("レンジ最小値", m_min.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
            info.AddValue("レンジ最大値", m_max.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
            info.AddValue("軸の説明", Description);

            // Written in the string form that the deserializing constructor parses with its own
            // ColorConverter.
            ColorConverter co = new ColorConverter();
            info.AddValue("軸の色", co.ConvertToString(m_color));
        }

        #endregion

        public void SaveAxisConvInfos()
        {
            // Only the counts are compared: equal counts leave the live list untouched even if the
            // contents differ. For example, 3 saved against 1 live replaces the live list with 3
            // copies, and 0 saved against 1 live empties it.
            if (m_SaveAxisConvInfos.Count == m_AxisConvInfos.Count)
            {
                return;
            }

            m_AxisConvInfos.Clear();
            foreach (AxisConvertInfo info in m_SaveAxisConvInfos)
            {
                // Each entry is copied field by field, so the live list shares no objects with the
                // saved one. m_CurrentInfo is not reassigned here and keeps its previous entry.
                m_AxisConvInfos.Add(new AxisConvertInfo(info.Tani, info.ConvValue, info.Scale, info.ScaleWidth, info.Keta整数部, info.Keta小数部));
            }
        }

    }
}
