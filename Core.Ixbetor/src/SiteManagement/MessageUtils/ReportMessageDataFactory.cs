/*
 * Produces report messages from a prototype that fixes per-device fields once. The constructor
 * copies the prototype, derives DeviceGuid from SiteId and the local IP address when SiteId is
 * set, and sets DeviceName to the machine name. Create then copies that prototype again for each
 * message and stamps the type, title, type version and local creation time.
 */
using System;
using System.Net;
using Core.Ixbetor.SiteManagement.MessageUtils;
using Core.Types;

namespace Core.Ixbetor.SiteManagement.MessageUtils
{
  public class ReportMessageDataFactory : IReportMessageDataFactory
  {
    private readonly ReportMessageData prototype;

    public ReportMessageDataFactory([NotNull]ReportMessageData prototype)
    {
      this.prototype = prototype.Clone();
      if (prototype.SiteId != null)
      {
        this.prototype.DeviceGuid = GetDeviceGuid(prototype.SiteId);
      }
      this.prototype.DeviceName = Environment.MachineName;
    }

		public ReportMessageData Create([NotNull]string messageType, [CanBeNull]string messageTitle, [NotNull]string messageTypeVersion)
    {
      var reportMessageData = prototype.Clone();
      reportMessageData.MessageTitle = messageTitle;
      reportMessageData.MessageType = messageType;
	    reportMessageData.MessageTypeVersion = messageTypeVersion;
      reportMessageData.MessageCreationTime = DateTime.Now;
      return reportMessageData;
    }

    public static IPAddress GetDeviceIp()
    {
      // An empty host name makes DNS resolve the local machine. The first address in list order
      // that is not IPv6 link-local is taken.
      var hostEntry = Dns.GetHostEntry(string.Empty);

      foreach (var localIp in hostEntry.AddressList)
      {
        if (!localIp.IsIPv6LinkLocal)
        {
          return localIp;
        }
      }

      throw new InvalidOperationException("No usable IP address found for this device");
    }

    public static Guid GetDeviceGuid([NotNull] string siteNumber)
    {
      return GetDeviceGuid(siteNumber, GetDeviceIp());
    }

    public static Guid GetDeviceGuid([NotNull] string siteNumber, [NotNull] IPAddress ipAddress)
    {
      var guidSitePart = CashRegisterDeviceGuidCalculator.GetSiteGuidPart(siteNumber);
      var ipBytes = ipAddress.GetAddressBytes();

      // Each of the first four address bytes is written in decimal: after five zeros and padded to
      // three digits in the first group, and padded to four digits in the next three. A byte of 20
      // therefore gives "00000020" or "0020", and the site part forms the last group.
      return new Guid(string.Format("00000{0:000}-{1:0000}-{2:0000}-{3:0000}-{4}", ipBytes[0], ipBytes[1], ipBytes[2], ipBytes[3], guidSitePart));
    }
  }
}
