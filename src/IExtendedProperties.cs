using System.Collections.Generic;

namespace Belveza.ECM.PaperlessNGX
{
    /// <summary>
    /// Represents an object that carries extended properties beside its own members.
    /// </summary>
    public interface IExtendedProperties
    {
        /// <summary>
        /// Gets or sets the dictionary of extended properties.
        /// </summary>
        Dictionary<string, object> Properties { get; set; }

        /// <summary>
        /// Retrieves a property from the extended Properties dictionary, or the default value
        /// when it does not exist.
        /// </summary>
        /// <typeparam name="T">
        /// The type of the property value.
        /// </typeparam>
        /// <param name="propName">
        /// The name of the property to assert.
        /// </param>
        /// <param name="defValue">
        /// The default value to return if the property does not exist.
        /// </param>
        /// <returns>
        /// The property value if found, otherwise the default value.
        /// </returns>
        T AssertProperty<T>( string propName, T defValue = default );
    }
}
