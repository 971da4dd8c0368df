using System;

namespace Belveza.ECM.PaperlessNGX.Example
{
    /// <summary>
    /// Looks a profile up by name or alias, shows it with its host, and prints the JSON body of a new tag.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Runs the example.
        /// </summary>
        /// <param name="args">
        /// The profile name or alias, then the tag name.
        /// </param>
        /// <returns>
        /// 0 on success, 1 for missing arguments or an unknown profile.
        /// </returns>
        public static int Main( string[] args )
        {
            if ( args.Length < 2 )
            {
                Console.Error.WriteLine( "usage: dotnet run --project example -- <profile name or alias> <tag name>" );
                return 1;
            }

            PaperlessSettings settings = PaperlessSettings.LoadProfile( args[ 0 ] );
            if ( settings == null )
            {
                Console.Error.WriteLine( "No profile \"" + args[ 0 ] + "\" in " + PaperlessDefaults.GetProfilePath( false ) );
                return 1;
            }

            Console.WriteLine( "Profile: " + settings );
            Console.WriteLine( "Host:    " + settings.GetHostName() );
            Console.WriteLine( "Secure:  " + settings.IsSecure() );
            Console.WriteLine( PaperlessSerializer.ToJson( new PaperlessTagDefinition { Name = args[ 1 ] }, true ) );
            return 0;
        }
    }
}
