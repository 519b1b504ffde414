// Stand-in for the host application: its product configuration, read from a data file
// (stubs/products.txt).
namespace Host
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using Nokia.CareSuite.Configuration;
    using Nokia.CareSuite.PlugIns.ConnectivityMediaConstraintExtension;

    /// <summary>
    /// One product a line: product type; model name; adaptation name; the features enabled; the
    /// media that the "Software Update" feature allows; the software versions, newest first. Lists
    /// are comma-separated; lines starting with # are comments. A type not in the file is not
    /// supported.
    /// </summary>
    public sealed class HostProductConfiguration : IProductConfiguration
    {
        private const string SoftwareUpdateFeature = "Software Update";

        /// <summary>
        /// What a type that is not in the file gets: not supported, no features, media or versions.
        /// </summary>
        private static readonly Product Unsupported = new Product { Features = List(string.Empty), Media = List(string.Empty), SoftwareVersions = List(string.Empty) };

        private readonly Dictionary<string, Product> products = new Dictionary<string, Product>(StringComparer.OrdinalIgnoreCase);

        public HostProductConfiguration(string path)
        {
            foreach (string line in File.ReadAllLines(path))
            {
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#", StringComparison.Ordinal))
                {
                    continue;
                }

                string[] fields = line.Split(';').Select(field => field.Trim()).ToArray();
                Product product = new Product
                {
                    IsProductSupported = true,
                    ModelName = fields[1],
                    ProductAdaptationName = fields[2],
                    Features = List(fields[3]),
                    Media = List(fields[4]),
                    SoftwareVersions = List(fields[5]),
                };
                this.products[fields[0]] = product;
            }
        }

        public IProductSupportInfo GetProductSupport(string productType, string productCode, string softwareVersion)
        {
            return this.Find(productType);
        }

        public IFeatureSupportConfiguration GetFeatureSupportConfiguration(string productType, string productCode, string softwareVersion)
        {
            return this.Find(productType);
        }

        /// <summary>
        /// The versions that the product type may be updated to, newest first.
        /// </summary>
        public ReadOnlyCollection<string> GetSoftwareVersions(string productType)
        {
            return this.Find(productType).SoftwareVersions;
        }

        private static ReadOnlyCollection<string> List(string field)
        {
            return field.Split(',').Select(item => item.Trim()).Where(item => item.Length > 0).ToList().AsReadOnly();
        }

        private Product Find(string productType)
        {
            Product product;
            return productType != null && this.products.TryGetValue(productType, out product) ? product : Unsupported;
        }

        private sealed class Product : IProductSupportInfo, IFeatureSupportConfiguration
        {
            public bool IsProductSupported { get; set; }

            public string ModelName { get; set; }

            public string ProductAdaptationName { get; set; }

            public ReadOnlyCollection<string> Features { get; set; }

            public ReadOnlyCollection<string> Media { get; set; }

            public ReadOnlyCollection<string> SoftwareVersions { get; set; }

            public bool IsFeatureSupported(string featureName)
            {
                return this.Features.Contains(featureName);
            }

            /// <summary>
            /// The only setting held is the media constraint of the "Software Update" feature.
            /// </summary>
            public T Read<T>(string name)
            {
                if (name != SoftwareUpdateFeature || typeof(T) != typeof(ConnectivityMediaConstraint))
                {
                    throw new KeyNotFoundException("no setting " + name + " of type " + typeof(T).Name);
                }

                return (T)(object)new ConnectivityMediaConstraint(this.Media);
            }
        }
    }
}
