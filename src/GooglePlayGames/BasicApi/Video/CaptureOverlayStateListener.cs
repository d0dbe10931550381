namespace GooglePlayGames.BasicApi.Video
{
    /// <summary>
    /// Provides a callback that can be registered for capture state changes.
    /// </summary>
    public interface CaptureOverlayStateListener
    {
        /// <summary>
        /// Called when the overlay state has changed.
        /// </summary>
        /// <param name="overlayState">The new state.</param>
        void OnCaptureOverlayStateChanged(VideoCaptureOverlayState overlayState);
    }
}
