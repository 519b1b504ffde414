/*
 * Holds one connected product's row data for a software update list: a connection, product text
 * and status, plus display values derived once from optional product information. Every
 * constructor ends in the six-argument one, which checks its arguments and then calls
 * SetProductInfo to fill each derived property. All setters are private, so nothing outside the
 * class changes these values afterward. ConnectionListItemEventArgs wraps one such item for event
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Nokia.CareSuite.Configuration;
using Nokia.CareSuite.Connectivity;
using Nokia.CareSuite.MultiTools.Primitives;

namespace Nokia.CareSuite.PlugIns.MultiSoftwareUpdate
{
    using System.Collections.ObjectModel;

    internal class ConnectionListItem
    {
        /// <summary>
        /// Defaults to no product information, feature not supported and refresh button enabled, so
        /// the start button ends up disabled.
        /// </summary>
        public ConnectionListItem(IConnection connection, string productInfo, StatusEntry status)
            : this(connection, productInfo, status, null, false)
        {
        }

        /// <summary>
        /// Leaves the refresh button enabled.
        /// </summary>
        public ConnectionListItem(IConnection connection, string productInfo, StatusEntry status, IProductInfo productInformation, bool featureSupported)
            : this(connection, productInfo, status, productInformation, featureSupported, true)
        {
        }

        /// <summary>
        /// Status is stored without a null check; only the connection and the product text are
        /// required.
        /// </summary>
        public ConnectionListItem(IConnection connection, string productInfo, StatusEntry status, IProductInfo productInformation, bool featureSupported, bool refreshButtonEnabled)
        {
            if (connection == null)
            {
                throw new ArgumentNullException("connection");
            }
            if (productInfo == null)
            {
                throw new ArgumentNullException("productInfo");
            }

            this.Connection = connection;
            this.ProductInfo = productInfo;
            this.Status = status;
            this.RefreshButtonEnabled = refreshButtonEnabled;

            SetProductInfo(productInformation, featureSupported);
        }

        public IConnection Connection { get; private set; }

        /// <summary>
        /// Read from the connection on every access rather than copied at construction.
        /// </summary>
        public string ConnectionName
        {
            get { return this.Connection.ConnectionName; }
        }

        public string ProductInfo { get; private set; }

        public string ProductCode { get; private set; }

        public string CurrentSoftwareInfo { get; private set; }

        public string CurrentSoftwareVersion { get; private set; }

        public Color CurrentSoftwareColor { get; private set; }

        public ReadOnlyCollection<string> NewSoftwareInfo { get; private set; }

        public string SelectedSoftwareInfo { get; private set; }

        public StatusEntry Status { get; private set; }

        public bool StartButtonEnabled { get; private set; }

        public bool RefreshButtonEnabled { get; private set; }

        /// <summary>
        /// Only UpToDate gives green; every other status, including NotApplicable, gives red.
        /// </summary>
        private static Color GetSoftwareInfoColor(SoftwareStatus softwareStatus)
        {
            if (softwareStatus == SoftwareStatus.UpToDate)
            {
                return Color.Green;
            }

            return Color.Red;
        }

        /// <summary>
        /// Maps a status to its resource text; PerhapsOutOfDate and NotUpToDate share one text, and
        /// any status not listed returns an empty string.
        /// </summary>
        private static string GetSoftwareInfo(SoftwareStatus softwareStatus)
        {
            string info = string.Empty;

            switch (softwareStatus)
            {
                case SoftwareStatus.UpToDate:
                    info = Properties.Resources.SoftwareInfoUpToDate;
                    break;

                case SoftwareStatus.OutOfDate:
                    info = Properties.Resources.SoftwareInfoOutOfDate;
                    break;

                case SoftwareStatus.NotAvailable:
                    info = Properties.Resources.SoftwareInfoNotAvailable;
                    break;

                case SoftwareStatus.NotApplicable:
                    info = Properties.Resources.SoftwareInfoNotApplicable;
                    break;

                case SoftwareStatus.PerhapsOutOfDate:
                case SoftwareStatus.NotUpToDate:
                    info = Properties.Resources.SoftwareInfoNotUpgradeable;
                    break;
            }

            return info;
        }

        /// <summary>
        /// Allows flashing only when at least one version is offered and the status is UpToDate or
        /// OutOfDate; for example, NotUpToDate with two versions offered gives false.
        /// </summary>
        private static bool EnableFlashing(ReadOnlyCollection<string> availableSoftwareVersions, SoftwareStatus status)
        {
            return availableSoftwareVersions.Count > 0 && (status == SoftwareStatus.UpToDate || status == SoftwareStatus.OutOfDate);
        }

        /// <summary>
        /// With product information, the fields come from it and the start button also requires
        /// featureSupported; without it, every text is empty, the version list is empty, the color
        /// is black and start is off.
        /// </summary>
        private void SetProductInfo(IProductInfo info, bool featureSupported)
        {
            if (info != null)
            {
                ProductCode = info.ProductCode;
                NewSoftwareInfo = info.AvailableSoftwareVersions;
                CurrentSoftwareInfo = GetSoftwareInfo(info.Status);
                CurrentSoftwareVersion = info.SoftwareVersion;
                CurrentSoftwareColor = GetSoftwareInfoColor(info.Status);
                StartButtonEnabled = featureSupported && EnableFlashing(info.AvailableSoftwareVersions, info.Status);
                // Preselects the first offered version, or an empty string when none is offered.
                SelectedSoftwareInfo = info.AvailableSoftwareVersions.Count > 0 ? info.AvailableSoftwareVersions[0] : string.Empty;
            }
            else
            {
                ProductCode = string.Empty;
                NewSoftwareInfo = new List<string>().AsReadOnly();
                CurrentSoftwareInfo = string.Empty;
                CurrentSoftwareVersion = string.Empty; 
                CurrentSoftwareColor = Color.Black;
                StartButtonEnabled = false;
                SelectedSoftwareInfo = string.Empty;
            }
        }
    }

    /// <summary>
    /// Event data carrying one list item; null is rejected at construction.
    /// </summary>
    internal sealed class ConnectionListItemEventArgs : EventArgs
    {
        public ConnectionListItemEventArgs(ConnectionListItem connectionListItem)
        {
            if (connectionListItem == null)
            {
                throw new ArgumentNullException("connectionListItem");
            }

            this.ConnectionListItem = connectionListItem;
        }

        public ConnectionListItem ConnectionListItem { get; private set; }
    }
}
