/*
 * Tests the library through its public calls: JSON written for and read from the server, profile
 * files found in a folder or in the default profile folder, a profile saved and read back,
 * extended properties, the server URL helpers and display names. Each file-based test works in its
 * own folder from NewFolder, so tests do not see each other's files. One test redirects the
 * default profile folder through an environment variable, which is process-wide, and restores it
 * in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

namespace Belveza.ECM.PaperlessNGX.Tests
{
    /// <summary>
    /// One test for each job that the library offers.
    /// </summary>
    public class PaperlessTests
    {
        private static string NewFolder()
        {
            // The GUID in "N" format gives a fresh name for each call, so repeated runs never find
            // old profile files.
            string dir = Path.Combine( Path.GetTempPath(), "pngx-" + Guid.NewGuid().ToString( "N" ) );
            Directory.CreateDirectory( dir );
            return dir;
        }

        /// <summary>
        /// JSON for the server.
        /// </summary>
        [Fact]
        public async Task ToJsonWritesSnakeCaseAndLeavesNullsOut()
        {
            PaperlessTagDefinition tag = new PaperlessTagDefinition { Name = "Invoice", TextColor = "#ffffff" };

            string json = PaperlessSerializer.ToJson( tag );
            // MatchingAlgorithm is never set here yet appears as 0, while unset null members such
            // as the id are left out entirely.
            Assert.Equal( "{\"name\":\"Invoice\",\"matching_algorithm\":0,\"text_color\":\"#ffffff\"}", json );
            // Indented output is expected to break lines with Environment.NewLine and indent by
            // two spaces.
            Assert.Contains( "{" + Environment.NewLine + "  \"name\": \"Invoice\",", PaperlessSerializer.ToJson( tag, true ) );

            StringContent content = PaperlessSerializer.MakeContent( tag );
            Assert.Equal( "application/json", content.Headers.ContentType.MediaType );
            Assert.Equal( "utf-8", content.Headers.ContentType.CharSet );
            // The request body must be exactly the compact JSON from ToJson, so content and
            // serializer stay in step.
            Assert.Equal( json, await content.ReadAsStringAsync() );
        }

        /// <summary>
        /// JSON from the server.
        /// </summary>
        [Fact]
        public void FromJsonReadsServerResponses()
        {
            PaperlessStatus status = PaperlessSerializer.FromJson<PaperlessStatus>(
                "{\"pngx_version\":\"2.13.5\",\"server_os\":\"Linux\",\"install_type\":\"docker\"," +
                "\"database\":{\"type\":\"postgresql\",\"url\":\"paperless\",\"status\":\"OK\",\"error\":null}," +
                "\"classifier\":{\"status\":\"WARNING\",\"error\":\"stale\",\"last_trained\":\"2026-12-01T10:00:00Z\"}}" );
            Assert.Equal( "2.13.5", status.PngxVersion );
            Assert.Equal( "Linux", status.ServerOs );
            Assert.Equal( "docker", status.InstallType );
            Assert.Equal( "postgresql", status.Database.Type );
            Assert.Equal( "OK", status.Database.Status );
            Assert.Equal( "stale", status.Classifier.Error );
            Assert.Equal( "2026-12-01T10:00:00Z", status.Classifier.LastTrained );

            // The second tag's id is the string "x"; the test expects it to read as a null Id
            // rather than make the whole parse fail.
            PaperlessTagDefinitionCollection tags = PaperlessSerializer.FromJson<PaperlessTagDefinitionCollection>(
                "[{\"id\":1,\"name\":\"Invoice\",\"text_color\":\"#000000\",\"document_count\":4}," +
                "{\"id\":\"x\",\"name\":\"Draft\",\"matching_algorithm\":2}]" );
            Assert.Equal( 2, tags.Count );
            Assert.Equal( 1, tags[ 0 ].Id );
            Assert.Equal( "#000000", tags[ 0 ].TextColor );
            Assert.Equal( 4, tags[ 0 ].DocumentCount );
            Assert.Null( tags[ 1 ].Id );
            Assert.Equal( "Draft", tags[ 1 ].Name );
            Assert.Equal( 2, tags[ 1 ].MatchingAlgorithm );

            PaperlessDocumentTypeCollection types = PaperlessSerializer.FromJson<PaperlessDocumentTypeCollection>(
                "[{\"id\":7,\"name\":\"Letter\",\"slug\":\"letter\",\"matching_algorithm\":6,\"document_count\":12}]" );
            Assert.Equal( 7, Assert.Single( types ).Id );
            Assert.Equal( "letter", types[ 0 ].Slug );
            Assert.Equal( 6, types[ 0 ].MatchingAlgorithm );
            Assert.Equal( 12, types[ 0 ].DocumentCount );

            PaperlessFilterRule rule = PaperlessSerializer.FromJson<PaperlessFilterRule>( "{\"rule_type\":19,\"value\":\"inbox\"}" );
            Assert.Equal( 19, rule.RuleType );
            Assert.Equal( "inbox", rule.Value );
        }

        /// <summary>
        /// Profiles read from a folder and looked up in the default folder.
        /// </summary>
        [Fact]
        public void LoadSettingsAndLoadProfileFindProfiles()
        {
            string dir = NewFolder();
            new PaperlessSettings { ProfileName = "Office", Alias = "work" }.Save( Path.Combine( dir, "office.json" ) );
            new PaperlessSettings { ProfileName = "Home" }.Save( Path.Combine( dir, "home.json" ) );
            File.WriteAllText( Path.Combine( dir, "notes.txt" ), "not a profile" );
            File.WriteAllText( Path.Combine( dir, "empty.json" ), "" );

            // Four files are written but three profiles are expected, and each result carries the
            // path it was read from in FileName.
            PaperlessSettings[] all = PaperlessSettings.LoadSettings( dir );
            Assert.Equal( 3, all.Length );
            Assert.Contains( all, i => i.ProfileName == "Office" && i.FileName == Path.Combine( dir, "office.json" ) );
            // A folder that does not exist gives an empty array, not an exception.
            Assert.Empty( PaperlessSettings.LoadSettings( Path.Combine( dir, "missing" ) ) );

            string xdg = Environment.GetEnvironmentVariable( "XDG_CONFIG_HOME" );
            try
            {
                Environment.SetEnvironmentVariable( "XDG_CONFIG_HOME", dir );
                // On Unix, .NET resolves ApplicationData from XDG_CONFIG_HOME, so the default
                // profile folder becomes dir/PaperlessNGX/Profiles. Only office.json moves there;
                // home.json stays behind, which is why "Home" is not found below.
                File.Move( Path.Combine( dir, "office.json" ), Path.Combine( PaperlessDefaults.GetProfilePath( true ), "office.json" ) );

                // The lookup matches the alias "work" in any letter case, and the next line
                // matches the profile name "Office" the same way.
                Assert.Equal( "Office", PaperlessSettings.LoadProfile( "WORK" ).ProfileName );
                Assert.Equal( "work", PaperlessSettings.LoadProfile( "office" ).Alias );
                Assert.Null( PaperlessSettings.LoadProfile( "Home" ) );
                // An empty name is refused with ArgumentNullException instead of returning null
                // like an unknown one.
                Assert.Throws<ArgumentNullException>( () => PaperlessSettings.LoadProfile( "" ) );
            }
            finally
            {
                Environment.SetEnvironmentVariable( "XDG_CONFIG_HOME", xdg );
            }
        }

        /// <summary>
        /// A profile saved to a file and read back.
        /// </summary>
        [Fact]
        public void SaveAndFromFileRoundTrip()
        {
            string file = Path.Combine( NewFolder(), "profile.json" );
            PaperlessSettings settings = new PaperlessSettings
            {
                UserName = "anna",
                Password = "secret",
                ServerURL = "https://dms.example.org",
                Token = "abc",
                ProfileName = "Office",
                Alias = "work",
                FileName = "elsewhere.json"
            };
            settings.Properties[ "Timeout" ] = 30L;
            settings.Save( file );

            // FileName is not written into the file, so the value "elsewhere.json" never reaches
            // the disk.
            Assert.DoesNotContain( "elsewhere", File.ReadAllText( file ) );
            PaperlessSettings read = PaperlessSettings.FromFile( file );
            // FromFile sets FileName to the path it read, not to any stored value.
            Assert.Equal( file, read.FileName );
            // Comparing the two JSON forms checks every saved member at once, the Properties entry
            // included.
            Assert.Equal( settings.ToJson(), read.ToJson() );
        }

        /// <summary>
        /// Extended properties.
        /// </summary>
        [Fact]
        public void AssertPropertyReadsStoredValuesAndDefaults()
        {
            PaperlessSettings settings = PaperlessSettings.FromJson(
                "{\"Properties\":{\"Inbox\":\"scans\",\"Timeout\":30,\"Mapping\":{\"a\":\"b\",\"n\":2}}}" );

            // The key "inbox" finds the stored "Inbox", so lookup ignores letter case and the
            // default is not used.
            Assert.Equal( "scans", settings.AssertProperty<string>( "inbox", "fallback" ) );
            Assert.Equal( "fallback", settings.AssertProperty( "Outbox", "fallback" ) );
            // With no default given, a missing string property falls back to null and the call
            // throws ArgumentNullException.
            Assert.Throws<ArgumentNullException>( () => settings.AssertProperty<string>( "Outbox" ) );
            // The stored 30 is read back as an int, so the value is converted to the requested
            // type.
            Assert.Equal( 30, settings.AssertProperty<int>( "Timeout" ) );

            Dictionary<string, object> mapping = settings.AssertProperty<Dictionary<string, object>>( "Mapping" );
            Assert.Equal( "b", mapping[ "a" ] );
            // Numbers inside a nested object come back as long, so 2L and not 2 is expected.
            Assert.Equal( 2L, mapping[ "n" ] );
        }

        /// <summary>
        /// The server URL.
        /// </summary>
        [Fact]
        public void IsSecureAndGetHostNameReadServerUrl()
        {
            // The scheme is matched in any letter case, and the host name drops both the port 8443
            // and the path.
            PaperlessSettings secure = new PaperlessSettings { ServerURL = "HTTPS://dms.example.org:8443/api" };
            Assert.True( secure.IsSecure() );
            Assert.Equal( "dms.example.org", secure.GetHostName() );

            PaperlessSettings plain = new PaperlessSettings { ServerURL = "http://localhost:8000" };
            Assert.False( plain.IsSecure() );
            Assert.Equal( "localhost", plain.GetHostName() );

            PaperlessSettings empty = new PaperlessSettings { ServerURL = "" };
            Assert.False( empty.IsSecure() );
            // An empty URL is neither secure nor has a host, and GetHostName gives null rather
            // than throwing.
            Assert.Null( empty.GetHostName() );
        }

        /// <summary>
        /// Display names.
        /// </summary>
        [Fact]
        public void ToStringShowsDisplayNames()
        {
            Assert.Equal( "Office", new PaperlessSettings { ProfileName = "Office", Alias = "work" }.ToString() );
            // An empty ProfileName falls back to the alias for display.
            Assert.Equal( "work", new PaperlessSettings { ProfileName = "", Alias = "work" }.ToString() );
            Assert.Equal( "Invoice (5)", new PaperlessTagDefinition { Name = "Invoice", Id = 5 }.ToString() );
            // A tag without an Id still shows the parentheses, left empty.
            Assert.Equal( "Invoice ()", new PaperlessTagDefinition { Name = "Invoice" }.ToString() );
        }
    }
}
