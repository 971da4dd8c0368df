namespace Belveza.ECM.PaperlessNGX
{
    /// <summary>
    /// Represents a document type in Paperless.
    /// </summary>
    public class PaperlessDocumentType
    {
        /// <summary>
        /// Gets or sets the document type ID, or null if it is a new document type.
        /// </summary>
        public int? Id { get; set; }
        /// <summary>
        /// Gets or sets the document type name.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the document type slug.
        /// </summary>
        public string Slug { get; set; }
        /// <summary>
        /// Gets or sets the matching algorithm.
        /// </summary>
        public long? MatchingAlgorithm { get; set; } = 0;
        /// <summary>
        /// Gets or sets the document count for this document type.
        /// </summary>
        public long? DocumentCount { get; set; }
    }
}
