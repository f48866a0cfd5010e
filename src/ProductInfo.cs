/*
 * Reads product facts from the attributes of the assembly that contains this class, giving an
 * empty string where an attribute is absent.
 */
using System.Reflection;

namespace App.Connections
{
    /// <summary>
    /// Product facts read from the program's assembly attributes.
    /// </summary>
    public static class ProductInfo
    {
        private static readonly Assembly ProductAssembly = typeof(ProductInfo).Assembly;

        public static string Version
        {
            get { return ProductAssembly.GetName().Version.ToString(); }
        }

        public static string AssemblyProduct
        {
            get { return ProductAssembly.GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? string.Empty; }
        }

        public static string AssemblyCopyright
        {
            get { return ProductAssembly.GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright ?? string.Empty; }
        }

        /// <summary>
        /// The support address, from the assembly's "Support" metadata.
        /// </summary>
        public static string AssemblySupport
        {
            get
            {
                // The first metadata entry whose key is exactly "Support", matched
                // case-sensitively, wins; without one the result is empty.
                foreach (AssemblyMetadataAttribute metadata in ProductAssembly.GetCustomAttributes<AssemblyMetadataAttribute>())
                {
                    if (metadata.Key == "Support")
                    {
                        return metadata.Value;
                    }
                }
                return string.Empty;
            }
        }
    }
}
