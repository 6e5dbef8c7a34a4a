/*
 * Builds a ping report whose type and title are both "Ping" and whose body is the device GUID
 * text. It hands the report to the send delegate on every call, with no condition checked.
 */
using System;
using Core.Ixbetor.SiteManagement.MessageUtils;
using Core.Types;

namespace Core.Ixbetor.SiteManagement.MessageUtils.Ping
{
  public class PingMessageUtil : IMessageUtil
  {
    public const string PingMessageType = "Ping";
    private readonly ReportMessageDataFactory reportMessageDataFactory;

    public PingMessageUtil([NotNull]ReportMessageDataFactory reportMessageDataFactory)
    {
    	this.reportMessageDataFactory = reportMessageDataFactory;
    }

    public void SendMessageIfNecessary([NotNull]Action<ReportMessageData> sendDelegate)
    {
    	var reportMessageData = reportMessageDataFactory.Create(PingMessageType, PingMessageType, "1.0.0");
    	reportMessageData.ReportContent = reportMessageData.DeviceGuid.ToString();
    	sendDelegate(reportMessageData);
    }
  }
}
