using System;
using System.IO;

namespace Belveza.ECM.PaperlessNGX
{
    /// <summary>
    /// Provides the default locations used by the library.
    /// </summary>
    public static class PaperlessDefaults
    {
        /// <summary>
        /// Gets the default folder of the profile files.
        /// </summary>
        /// <param name="create">
        /// Indicates whether to create the folder when it does not exist.
        /// </param>
        /// <returns>
        /// The folder PaperlessNGX/Profiles under the user's application data folder.
        /// </returns>
        public static string GetProfilePath( bool create )
        {
            string result = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData ),
                "PaperlessNGX", "Profiles" );
            if ( create )
            {
                Directory.CreateDirectory( result );
            }

            return result;
        }
    }
}
