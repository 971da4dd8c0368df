using System.Collections.Generic;

namespace Belveza.ECM.PaperlessNGX
{
    /// <summary>
    /// Represents a collection of Paperless tags.
    /// </summary>
    public class PaperlessTagDefinitionCollection : List<PaperlessTagDefinition>
    {
    }
}
