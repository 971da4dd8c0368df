namespace Belveza.ECM.PaperlessNGX
{
    /// <summary>
    /// Represents a filter rule for document consumption.
    /// </summary>
    public class PaperlessFilterRule
    {
        /// <summary>
        /// Gets or sets the rule type.
        /// </summary>
        public int RuleType { get; set; }
        /// <summary>
        /// Gets or sets the rule value.
        /// </summary>
        public string Value { get; set; }
    }
}
