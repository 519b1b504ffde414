using System;
using System.Collections.Generic;

using Nokia.CareSuite.Configuration;
using Nokia.CareSuite.Connectivity;
using Nokia.CareSuite.MultiTools.Primitives;

namespace Nokia.CareSuite.PlugIns.MultiSoftwareUpdate
{
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Sends each connection to the updater registered for its product adaptation.
    /// </summary>
    public class MultiSoftwareUpdateContainer : IMultiSoftwareUpdate
    {
        private readonly IProductConfiguration productConfiguration;

        private Dictionary<string, IMultiSoftwareUpdate> softwareUpdates;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="productConfiguration">Product configuration</param>
        public MultiSoftwareUpdateContainer(IProductConfiguration productConfiguration)
        {
            this.productConfiguration = productConfiguration;
            // Adaptation names match regardless of case.
            this.softwareUpdates = new Dictionary<string, IMultiSoftwareUpdate>(4, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Adds the support for specified product type.
        /// </summary>
        /// <param name="adaptation">Adaptation of the product type</param>
        /// <param name="multiSoftwareUpdates">IMultiSoftwareUpdate implementations for for specified adaptation</param>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1407:ArithmeticExpressionsMustDeclarePrecedence", Justification = "Not needed here.")]
        public void AddSupport(IProductAdaptation adaptation, IMultiSoftwareUpdate multiSoftwareUpdates)
        {
            // A second registration for the same adaptation type replaces the first.
            this.softwareUpdates[adaptation.AdaptationType] = multiSoftwareUpdates;
        }

        /// <summary>
        /// Retreieves the software updater of the connection
        /// </summary>
        /// <param name="connection">Connection of the product</param>
        /// <returns>Software updater.</returns>
        public ISoftwareUpdate GetSoftwareUpdate(IConnection connection)
        {
            // Returns null when the product type is empty, unsupported or has no registered
            // updater.
            IMultiSoftwareUpdate multiSwUpdate = this.GetMultiSoftwareUpdateAdaptation(connection);

            if (multiSwUpdate != null)
            {
                return multiSwUpdate.GetSoftwareUpdate(connection);
            }

            return null;
        }

        /// <summary>
        /// Retreieves the product info reader of the connection.
        /// </summary>
        /// <param name="connection">Connection of the product.</param>
        /// <returns>Product info reader.</returns>
        public IProductInfoReader GetProductInfoReader(IConnection connection)
        {
            IMultiSoftwareUpdate multiSwUpdate = this.GetMultiSoftwareUpdateAdaptation(connection);

            if (multiSwUpdate != null)
            {
                return multiSwUpdate.GetProductInfoReader(connection);
            }

            return null;
        }

        private IMultiSoftwareUpdate GetMultiSoftwareUpdateAdaptation(IConnection connection)
        {
            string productType = connection.ProductType;

            // A connection with no product type cannot be mapped, so it gets no updater.
            if (string.IsNullOrEmpty(productType))
            {
                return null;
            }

            // Lookup is by product type alone, with the other two arguments left empty.
            var productInfo = this.productConfiguration.GetProductSupport(productType, string.Empty, string.Empty);
            // ContainsKey guards the indexer, which would throw on an unregistered adaptation.
            if (productInfo.IsProductSupported && this.softwareUpdates.ContainsKey(productInfo.ProductAdaptationName))
            {
                return this.softwareUpdates[productInfo.ProductAdaptationName];
            }

            return null;
        }
    }
}
