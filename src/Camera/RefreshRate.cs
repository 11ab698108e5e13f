namespace Talrelor.Camera {
    /// <summary>
    /// Represents the image refresh rate of the camera.
    /// </summary>
    public enum RefreshRate {
        /// <summary>
        /// Continually display the images captured from the camera.
        /// </summary>
        Live = 1, 
        /// <summary>
        /// Continually display a single image captured from the camera.
        /// </summary>
        Paused = 0, 
        /// <summary>
        /// Continually display snapshots captured from the camera.
        /// </summary>
        ContinuousSnapshot = 2,
    } 
} 
