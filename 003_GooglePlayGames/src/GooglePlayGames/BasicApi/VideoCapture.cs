namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Mode the video capture are allowed to be collected in.
    /// </summary>
    public enum VideoCaptureMode
    {
        /// <summary>
        /// Unknown status.
        /// </summary>
        Unknown = -1,

        /// <summary>The video is captured to the file.</summary>
        File  = 0,

        /// <summary>The video can be streamed.</summary>
        Stream = 1
    }

    /// <summary>
    /// States the video capture overlay can be in.
    /// </summary>
    public enum VideoCaptureOverlayState
    {
        /// <summary>
        /// There is no member with value 0, so an unset field holds an unnamed value.
        /// </summary>
        Unknown = -1,
        Shown = 1,
        Started = 2,
        Stopped = 3,
        Dismissed = 4
    }

    /// <summary>
    /// The quality level qualifiers of the video.
    /// </summary>
    public enum VideoQualityLevel
    {
        /// <summary>Unknown status.</summary>
        Unknown = -1,

        /// <summary>Standard resolution.</summary>
        SD = 0,

        /// <summary>High resolution.</summary>
        HD = 1,

        /// <summary>Extra high resolution.</summary>
        XHD = 2,

        /// <summary>Full High Resolution.</summary>
        FullHD = 3
    }
}
