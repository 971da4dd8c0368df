namespace Belveza.ECM.PaperlessNGX
{
    /// <summary>
    /// Represents database connection information.
    /// This class encapsulates the details required to connect to a database, including
    /// the database type, URL, status, and any error information.
    /// </summary>
    public class PaperlessDatabaseInfo
    {
        /// <summary>
        /// Gets or sets the database connection type (e.g. "SQLite", "SQLServer").
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// Gets or sets the database server url (e.g. "http://myserver:50000").
        /// </summary>
        public string Url { get; set; }
        /// <summary>
        /// Gets or sets the database status (e.g. "Server is running").
        /// </summary>
        public string Status { get; set; }
        /// <summary>
        /// Gets or sets the connection error text.
        /// </summary>
        public string Error { get; set; }
    }
}
