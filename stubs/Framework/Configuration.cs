// Stand-in for the host application's framework: product and feature configuration.
namespace Nokia.CareSuite.Configuration
{
    using System;

    /// <summary>
    /// The host's knowledge of product types and the features enabled for each.
    /// </summary>
    public interface IProductConfiguration
    {
        IProductSupportInfo GetProductSupport(string productType, string productCode, string softwareVersion);

        IFeatureSupportConfiguration GetFeatureSupportConfiguration(string productType, string productCode, string softwareVersion);
    }

    public interface IProductSupportInfo
    {
        bool IsProductSupported { get; }

        string ModelName { get; }

        /// <summary>
        /// Name of the product adaptation that serves the product type.
        /// </summary>
        string ProductAdaptationName { get; }
    }

    public interface IFeatureSupportConfiguration
    {
        bool IsFeatureSupported(string featureName);

        /// <summary>
        /// Reads the named setting of the product's feature configuration.
        /// </summary>
        T Read<T>(string name);
    }

    /// <summary>
    /// Marks a plug-in page as a feature of the host; the display name and icon are keys into
    /// the resources of the given type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class FeatureAttribute : Attribute
    {
        public FeatureAttribute(string featureName, string group, Type resourceType, string displayNameKey, string iconKey)
        {
            this.FeatureName = featureName;
            this.ResourceType = resourceType;
            this.DisplayNameKey = displayNameKey;
            this.IconKey = iconKey;
        }

        public string FeatureName { get; private set; }

        public Type ResourceType { get; private set; }

        public string DisplayNameKey { get; private set; }

        public string IconKey { get; private set; }
    }
}
