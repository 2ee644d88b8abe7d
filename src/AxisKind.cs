#pragma warning disable 1591


namespace Cymeren.ZenriNia
{
    /// <summary>
    /// Selects which of the chart's two axes a setting applies to.
    /// </summary>
    public enum AxisKind
    {
        /// <summary>
        /// X軸
        /// </summary>
        Axis_X,
        /// <summary>
        /// Y軸
        /// </summary>
        Axis_Y
    }
}
