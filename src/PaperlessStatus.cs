namespace Belveza.ECM.PaperlessNGX
{
    /// <summary>
    /// Represents the status information of a PaperlessNGX server.
    /// </summary>
    public class PaperlessStatus
    {
        /// <summary>
        /// Gets or sets the operating system of the server.
        /// </summary>
        public string ServerOs { get; set; }
        /// <summary>
        /// Gets or sets the installation type of PaperlessNGX.
        /// </summary>
        public string InstallType { get; set; }
        /// <summary>
        /// Gets or sets the PaperlessNGX release.
        /// </summary>
        public string PngxVersion { get; set; }
        /// <summary>
        /// Gets or sets database information.
        /// </summary>
        public PaperlessDatabaseInfo Database { get; set; }
        /// <summary>
        /// Gets or sets classifier status information.
        /// </summary>
        public PaperlessClassifierStatus Classifier { get; set; }
    }
}
