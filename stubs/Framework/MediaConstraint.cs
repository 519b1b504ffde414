// Stand-in for the host application's framework: the connectivity media constraint of a feature.
namespace Nokia.CareSuite.PlugIns.ConnectivityMediaConstraintExtension
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The media (USB, WLAN, ...) over which a feature may be used.
    /// </summary>
    public class ConnectivityMediaConstraint
    {
        private readonly string[] supportedMedia;

        public ConnectivityMediaConstraint(IEnumerable<string> supportedMedia)
        {
            this.supportedMedia = supportedMedia.ToArray();
        }

        public bool IsMediaSupported(string mediaType)
        {
            return this.supportedMedia.Contains(mediaType, StringComparer.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// A connection that tells the medium it runs over.
    /// </summary>
    public interface IMediaTypeProvider
    {
        string MediaType { get; }
    }
}
