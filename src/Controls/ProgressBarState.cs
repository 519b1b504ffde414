namespace Nokia.CareSuite.PlugIns.MultiSoftwareUpdate.Controls
{
    /// <summary>
    /// Progressbar states.
    /// </summary>
    public enum ProgressBarState
    {
        /// <summary>
        /// Progress bar is drawn using the normal color.
        /// </summary>
        Normal,
        /// <summary>
        /// Progress bar is drawn using the error color.
        /// </summary>
        Faulted,
        /// <summary>
        /// Progress bar is drawn using the completed color.
        /// </summary>
        Completed
    }
}
