using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Belveza.ECM.PaperlessNGX
{
    /// <summary>
    /// Represents configuration settings for connecting and authenticating with the Paperless server.
    /// </summary>
    public class PaperlessSettings : IExtendedProperties
    {
        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets the paperless server URL.
        /// </summary>
        public string ServerURL { get; set; }

        /// <summary>
        /// Gets or sets the session token used for authentication.
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// Gets or sets the name of this configuration profile.
        /// </summary>
        public string ProfileName { get; set; }

        /// <summary>
        /// Gets or sets an alternative alias for this configuration profile.
        /// </summary>
        public string Alias { get; set; }

        /// <summary>
        /// Gets or sets the path to the settings file (not serialized).
        /// </summary>
        [JsonIgnore]
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets a dictionary of extended properties, initialized with case-insensitive comparer.
        /// </summary>
        public Dictionary<string, object> Properties { get; set; } = 
            new Dictionary<string, object> ( System.StringComparer.CurrentCultureIgnoreCase );

        /// <summary>
        /// Asserts (retrieves or provides a default value for) a custom property in the extended Properties dictionary.
        /// If the property exists and is a JSON object, it is converted to a dictionary of type T.
        /// </summary>
        /// <typeparam name="T">
        /// The type to which the property should be converted if it is a JSON object.
        /// </typeparam>
        /// <param name="propName">
        /// The name of the property to assert.
        /// </param>
        /// <param name="defValue">
        /// The default value to return if the property does not exist.
        /// </param>
        /// <returns>
        /// The custom property value if found, otherwise the default value.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// Thrown if the property cannot be found or resolves to null.
        /// </exception>
        public T AssertProperty<T>( string propName, T defValue = default )
        {
            // The default value survives only when the key is absent; a stored value replaces it,
            // even a stored null.
            T result = defValue;
            if ( Properties.ContainsKey( propName ) )
            {
                object obj = Properties[ propName ];

                // Nested objects from a profile file arrive as JObject. In that case T must be a
                // dictionary type with a parameterless constructor, because the instance is
                // created by reflection and cast to IDictionary.
                if ( obj is JObject jObject )
                {
                    System.Collections.IDictionary dic = ( System.Collections.IDictionary ) System.Activator.CreateInstance( typeof( T ) );

                    foreach ( KeyValuePair<string, JToken> prop in jObject )
                    {
                        // Only the top level is flattened. A nested object value stays a JSON
                        // token inside the new dictionary.
                        dic[ prop.Key ] = prop.Value.ToObject<object>();
                    }
                    result = ( T ) dic;
                }
                else if ( ( obj is long || obj is double ) && !( obj is T ) )
                {
                    // Newtonsoft reads JSON integers into object as long and other numbers as
                    // double, so a number asked for as another type, such as int, is converted.
                    result = ( T ) System.Convert.ChangeType( obj, System.Nullable.GetUnderlyingType( typeof( T ) ) ?? typeof( T ) );
                }
                else
                {
                    // Other non-object values are cast directly.
                    result = ( T ) Properties[ propName ];
                }
            }

            // A missing key with no default and a stored null both end here. For value types T the
            // result is never null, so a missing key silently yields the default.
            if ( result == null )
            {
                throw new System.ArgumentNullException( "Cannot find property " + propName + " in configration" );
            }

            return result;
        }

        /// <summary>
        /// Determines if the server URL uses a secure protocol (https).
        /// </summary>
        /// <returns>
        /// True if the URL starts with "https:", otherwise false.
        /// </returns>
        public bool IsSecure()
        {
            if ( !string.IsNullOrEmpty( ServerURL ) && 
                 ServerURL.StartsWith( "https:", System.StringComparison.CurrentCultureIgnoreCase ) )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the hostname from the server URL.
        /// </summary>
        /// <returns>
        /// The host portion of the ServerURL if present; otherwise, null.
        /// </returns>
        public string GetHostName()
        {
            string result = null;
            if ( !string.IsNullOrEmpty( ServerURL ) )
            {
                // ServerURL must be an absolute URI. A bare host name such as "myserver" makes the
                // Uri constructor throw.
                result = new System.Uri( ServerURL ).Host;
            }

            return result;
        }

        /// <summary>
        /// Loads a settings profile by either name or alias from all stored profiles.
        /// </summary>
        /// <param name="profileNameOrAlias">
        /// The profile name or alias to load.
        /// </param>
        /// <returns>
        /// The settings instance corresponding to the specified profile or alias.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// Thrown if the provided profile name or alias is empty.
        /// </exception>
        public static PaperlessSettings LoadProfile( string profileNameOrAlias )
        {
            if ( string.IsNullOrEmpty( profileNameOrAlias ) )
            {
                throw new System.ArgumentNullException( "ProfileName/Alias is empty" );
            }

            // Both names are compared case-insensitively, and alias matches are checked before
            // profile names. The first file in directory enumeration order that matches wins, and
            // null is returned when none matches.
            return LoadSettings().FirstOrDefault
                        ( i => string.Compare( i.Alias, profileNameOrAlias, true ) == 0 ||
                        string.Compare( i.ProfileName, profileNameOrAlias, true ) == 0 );
        }

        /// <summary>
        /// Loads all settings from the JSON files of a profile directory.
        /// </summary>
        /// <param name="dir">
        /// The directory to load settings from. If null, uses default profile directory.
        /// </param>
        /// <returns>
        /// An array of loaded settings.
        /// </returns>
        /// <remarks>
        /// If the parameter <paramref name="dir" /> is null, the directory returned by
        /// <see cref="PaperlessDefaults.GetProfilePath"/> is used.
        /// Each profile is stored in an individual json file.
        /// If the directory does not exist, an empty array is returned.
        /// </remarks>
        public static PaperlessSettings[] LoadSettings( string dir = null )
        {
            List<PaperlessSettings> result = new List<PaperlessSettings>();

            if ( dir == null )
            {
                // The default profile directory is used only when no directory is passed; an empty
                // string is passed through as given.
                dir = PaperlessDefaults.GetProfilePath( false );
            }

            if ( System.IO.Directory.Exists( dir ) )
            {
                // Every *.json file in the directory is read. One unreadable or malformed file
                // makes the whole load throw rather than being skipped.
                foreach ( string f in System.IO.Directory.GetFiles( dir, "*.json" ) )
                {
                    result.Add( FromFile( f ) );
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Deserializes a PaperlessSettings instance from a JSON string.
        /// </summary>
        /// <param name="json">
        /// The JSON string to deserialize.
        /// </param>
        /// <returns>
        /// A PaperlessSettings instance populated from the JSON.
        /// </returns>
        public static PaperlessSettings FromJson( string json )
        {
            // This uses Newtonsoft's default naming, not PaperlessSerializer's snake-case rules,
            // so profile files keep Pascal-case member names such as "ServerURL".
            return JsonConvert.DeserializeObject<PaperlessSettings>( json );
        }

        /// <summary>
        /// Loads settings from a file and populates the FileName property.
        /// </summary>
        /// <param name="fileName">
        /// The path to the settings file.
        /// </param>
        /// <returns>
        /// A PaperlessSettings instance loaded from the file.
        /// </returns>
        public static PaperlessSettings FromFile( string fileName )
        {
            using ( System.IO.FileStream fs = System.IO.File.OpenRead( fileName ) )
            {
                using ( System.IO.StreamReader sr = new System.IO.StreamReader( fs, Encoding.UTF8 ) )
                {
                    // An empty file deserializes to null and is read as an empty profile.
                    PaperlessSettings result = FromJson( sr.ReadToEnd() ) ?? new PaperlessSettings();
                    // FileName is marked JsonIgnore, so it is never in the file and is filled in
                    // here from the path that was read.
                    result.FileName = fileName;
                    return result;
                }
            }
        }

        /// <summary>
        /// Saves the settings instance to a file.
        /// </summary>
        /// <param name="fileName">
        /// The path where the settings file will be saved.
        /// </param>
        public void Save( string fileName )
        {
            // FileMode.Create truncates an existing file before writing.
            using ( System.IO.FileStream fs = new System.IO.FileStream( fileName, 
                System.IO.FileMode.Create, System.IO.FileAccess.Write ) )
            {
                Save( fs );
            }
        }

        /// <summary>
        /// Saves the settings instance to a writable stream.
        /// </summary>
        /// <param name="stm">
        /// The output stream to which the settings will be saved.
        /// </param>
        public void Save( System.IO.Stream stm )
        {
            // Disposing the writer also closes the caller's stream. Encoding.UTF8 writes a byte
            // order mark at the start.
            using ( System.IO.StreamWriter sw = new System.IO.StreamWriter( stm, Encoding.UTF8 ) )
            {
                Save( sw );
            }
        }

        /// <summary>
        /// Saves the settings instance to a writable text stream.
        /// </summary>
        /// <param name="sw">
        /// The output text writer to which the settings will be saved.
        /// </param>
        public void Save( System.IO.StreamWriter sw )
        {
            sw.Write( ToJson() );
        }

        /// <summary>
        /// Serializes the settings instance to a JSON string.
        /// </summary>
        /// <returns>
        /// The JSON string representing the settings instance.
        /// </returns>
        public string ToJson()
        {
            // The output includes UserName, Password and Token as plain JSON strings. FileName is
            // excluded.
            return JsonConvert.SerializeObject( this );
        }

        /// <summary>
        /// Returns a string representation of the settings instance, 
        /// preferring ProfileName over Alias if available.
        /// </summary>
        /// <returns>
        /// The profile name or alias.
        /// </returns>
        public override string ToString()
        {
            string result = ProfileName;
            // A null or empty ProfileName falls back to Alias, which may itself be null.
            if ( string.IsNullOrEmpty ( result ) )
            {
                result = Alias;
            }

            return result;
        }
    }
}
