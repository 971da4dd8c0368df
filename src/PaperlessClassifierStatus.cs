/*
 * Holds a classifier's status, error and last-trained value as nullable strings.
 */
namespace Belveza.ECM.PaperlessNGX
{
    public class PaperlessClassifierStatus
    {
        public string? Status { get; set; }
        public string? Error { get; set; }
        public string? LastTrained { get; set; }

        /// <summary>
        /// Leaves all three properties null until they are set.
        /// </summary>
        public PaperlessClassifierStatus()
        {
        }
    }
}
