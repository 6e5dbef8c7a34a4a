/*
 * Small contracts grouped by namespace: sending report messages, supplying the application's
 * configuration, creating report messages and sending them only when needed, tracking file
 * versions through a file list and stored file hashes, and the request schedule.
 */
using System;
using System.Collections.Generic;
using Core.Ixbetor.SiteManagement.MessageUtils;
using Core.Ixbetor.SiteManagement.MessageUtils.Versions;

namespace Core.Ixbetor.SiteManagement.Integration.Services
{
	public interface IIxbetorService
	{
		void SendMessage(ReportMessageData reportMessageData);
	}
}

namespace Core.Ixbetor.SiteManagement.Integration.Providers
{
	public interface IApplicationConfigurationProvider
	{
		/// <summary>
		/// The application's configuration as XML.
		/// </summary>
		string GetConfiguration();
	}
}

namespace Core.Ixbetor.SiteManagement.MessageUtils
{
	public interface IMessageUtil
	{
		/// <summary>
		/// The caller passes in the send action, so this decides whether to send and the caller
		/// decides how.
		/// </summary>
		void SendMessageIfNecessary(Action<ReportMessageData> sendDelegate);
	}

	public interface IReportMessageDataFactory
	{
		ReportMessageData Create(string messageType, string messageTitle, string messageTypeVersion);
	}
}

namespace Core.Ixbetor.SiteManagement.MessageUtils.Versions
{
	public interface IApplicationVersionFileListProvider
	{
		IList<string> GetFiles();
	}

	public interface IFileHashDao
	{
		FileHashInfo[] GetAll();

		/// <summary>
		/// Both methods work on whole arrays of FileHashInfo rather than on single entries.
		/// </summary>
		void SaveAll(FileHashInfo[] fileModificationInfos);
	}

	public delegate string GetVersionApplicationStringDelegate();

	public delegate void LogNotFoundVersionDelegate();
}

namespace Core.Ixbetor.Schedule
{
	/// <summary>
	/// The daily window in which requests run, every MinuteSpan minutes.
	/// </summary>
	public class IxbetorRequestSchedule
	{
		public TimeSpan StartTime { get; set; }

		public TimeSpan EndTime { get; set; }

		/// <summary>
		/// Plain int minutes, while the window bounds are TimeSpans.
		/// </summary>
		public int MinuteSpan { get; set; }
	}
}
