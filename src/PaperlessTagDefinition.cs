namespace Belveza.ECM.PaperlessNGX
{
    /// <summary>
    /// Represents a tag in Paperless.
    /// </summary>
    public class PaperlessTagDefinition
    {
        /// <summary>
        /// Gets or sets the tag ID, or null if it is a new tag
        /// </summary>
        public int? Id { get; set; }
        /// <summary>
        /// Gets or sets the tag name.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the tag slug.
        /// </summary>
        public string Slug { get; set; }
        /// <summary>
        /// Gets or set the matching algorithm.
        /// </summary>
        public long? MatchingAlgorithm { get; set; } = 0;
        /// <summary>
        /// Gets or sets the tag color.
        /// </summary>
        public string Color { get; set; }
        /// <summary>
        /// Gets or sets the text color.
        /// </summary>
        public string TextColor { get; set; }
        /// <summary>
        /// Gets or sets the document count for this tag.
        /// </summary>
        public long? DocumentCount { get; set; }

        /// <summary>
        /// Returns a string representation of the tag, combining its name and ID.
        /// </summary>
        /// <returns>
        /// A string representing the tag
        /// </returns>
        public override string ToString()
        {
            // Id.ToString() on a null int? yields an empty string, so a tag not yet saved prints
            // as "Name ()" instead of throwing. A null Name likewise prints as an empty string.
            return this.Name + " (" + this.Id.ToString() + ")";
        }
    }
}
