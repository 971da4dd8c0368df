using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Net.Http;
using System.Text;

namespace Belveza.ECM.PaperlessNGX
{
    /// <summary>
    /// Provides helper methods for serializing and deserializing JSON to and from Paperless data structures.
    /// </summary>
    public class PaperlessSerializer
    {
        /// <summary>
        /// Creates a StringContent instance for HTTP requests based on the specified object.
        /// </summary>
        /// <param name="obj">
        /// The object to be serialized as JSON in the StringContent.
        /// </param>
        /// <returns>
        /// A StringContent instance representing the JSON content.
        /// </returns>
        public static StringContent MakeContent(object obj)
        {
            // The body goes out as UTF-8 with the JSON media type and uses the same snake-case
            // rules as ToJson, so a property such as DocumentCount is sent as "document_count".
            return new StringContent(ToJson(obj), Encoding.UTF8, "application/json");
        }

        /// <summary>
        /// Serializes an object to a JSON string.
        /// </summary>
        /// <param name="obj">
        /// The object to serialize.
        /// </param>
        /// <param name="prettyPrint">
        /// Indicates whether to format the JSON string with indentation.
        /// </param>
        /// <returns>
        /// A JSON string representing the serialized object.
        /// </returns>
        public static string ToJson( object obj, bool prettyPrint = false )
        {
            // The settings are rebuilt on every call. Null properties are left out, so a new tag
            // whose Id is null is sent without an "id" member.
            JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings
            {
                ContractResolver = new DefaultContractResolver
                {
                    NamingStrategy = new SnakeCaseNamingStrategy()
                },
                NullValueHandling = NullValueHandling.Ignore,
                Formatting = prettyPrint ? Formatting.Indented : Formatting.None
            };

            // With prettyPrint false the output is a single line with no indentation.
            return JsonConvert.SerializeObject( obj, jsonSerializerSettings );
        }

        /// <summary>
        /// Deserializes a JSON string to a specified object type, excluding errors.
        /// </summary>
        /// <typeparam name="T">
        /// The type to which the JSON string is deserialized.
        /// </typeparam>
        /// <param name="json">
        /// The JSON string to deserialize.
        /// </param>
        /// <returns>
        /// An instance of type T that was deserialized from the JSON string.
        /// </returns>
        public static T FromJson<T>( string json )
        {
            // Uses the same snake-case mapping as ToJson, so "pngx_version" in a response fills
            // PngxVersion.
            JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings
            {
                ContractResolver = new DefaultContractResolver
                {
                    NamingStrategy = new SnakeCaseNamingStrategy()
                },
                Error = ( sender, args ) =>
                {
                    // Ignore parse errors
                    args.ErrorContext.Handled = true;
                }
            };

            return JsonConvert.DeserializeObject<T>( json, jsonSerializerSettings );
        }
    }
}
