using System.Collections.Generic;

namespace Belveza.ECM.PaperlessNGX
{
    /// <summary>
    /// Represents a collection of Paperless document types.
    /// </summary>
    public class PaperlessDocumentTypeCollection : List<PaperlessDocumentType>
    {
    }
}
