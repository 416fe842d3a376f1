namespace GalroTia.Renlatec.Summarization
{
    /// <summary>
    /// Defines item status
    /// </summary>
    public enum SummaryItemStatus : int
    {
        /// <summary>
        /// Disabled
        /// </summary>
        Disabled = 2,

        /// <summary>
        /// Selected
        /// </summary>
        Selected = 1,

        /// <summary>
        /// No specific status
        /// </summary>
        Normal = 0
    }
}
