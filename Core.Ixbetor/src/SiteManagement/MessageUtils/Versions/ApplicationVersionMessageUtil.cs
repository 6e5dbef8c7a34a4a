/*
 * Reports an application's version together with a fingerprint of its files.
 * SendMessageIfNecessary asks the version delegate first; with no version it calls the optional
 * LogNotFoundVersion callback and sends nothing. Otherwise it fills the body with the name, GUID
 * and version, plus one File element per listed file. Each File element holds the file name, MD5,
 * local timestamps and size, gathered through the replaceable FileUtils and sorted by full path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Core.Ixbetor.Services;

namespace Core.Ixbetor.SiteManagement.MessageUtils.Versions
{
	public class ApplicationVersionMessageUtil : IMessageUtil
	{
		private readonly IApplicationVersionFileListProvider applicationVersionFileListProvider;
		private readonly IReportMessageDataFactory reportMessageDataFactory;
		private readonly string applicationName;
		private readonly GetVersionApplicationStringDelegate getVersionApplicationString;
		public const string VersionElementFormatVersion = "1.0.0";
		/// <summary>
		/// The body is a run of sibling elements with no single root, which IxbetorMessageBuilder
		/// can still take because InnerXml accepts a fragment.
		/// </summary>
		private const string VersionElementFormat =
			"\n\t<ApplicationName>{0}</ApplicationName>" +
			"\n\t<ApplicationGuid>{1}</ApplicationGuid>" +
			"\n\t<ApplicationVersion>{2}</ApplicationVersion>" +
			"\n\t<Files>{3}</Files>";

		private const string LibraryElementFormat =
			"<File>" +
			"\n\t<Name>{0}</Name>" +
			"\n\t<MD5>{1}</MD5>" +
			"\n\t<ModificationDate>{2}</ModificationDate>" +
			"\n\t<CreationDate>{3}</CreationDate>" +
			"\n\t<Size>{4}</Size>" +
			"\n</File>";

		public ApplicationVersionMessageUtil(IApplicationVersionFileListProvider applicationVersionFileListProvider, IReportMessageDataFactory reportMessageDataFactory, string applicationName, Guid applicationGuid, GetVersionApplicationStringDelegate getVersionApplicationString)
		{
			this.applicationVersionFileListProvider = applicationVersionFileListProvider;
			this.reportMessageDataFactory = reportMessageDataFactory;
			this.applicationName = applicationName;
			ApplicationGuid = applicationGuid;
			this.getVersionApplicationString = getVersionApplicationString;

			// Settable after construction, so a FileUtils subclass can replace the file system
			// calls.
			FileUtils = new FileUtils();
		}

		public FileUtils FileUtils { get; set; }

		public void SendMessageIfNecessary(Action<ReportMessageData> sendDelegate)
		{
			// The message is created before the version check, so an empty version simply discards
			// it.
			var reportMessageData = reportMessageDataFactory.Create("ApplicationVersion", ApplicationName + " Version", VersionElementFormatVersion);
			var versionString = getVersionApplicationString();

			if (string.IsNullOrEmpty(versionString))
			{
				if (LogNotFoundVersion != null)
				{
					LogNotFoundVersion();
				}
				return;
			}

			// GetFileHashReportString hashes every listed file at this point, so each call reads
			// every file in full.
			reportMessageData.ReportContent = string.Format(VersionElementFormat, ApplicationName, ApplicationGuid, versionString,  GetFileHashReportString());
			reportMessageData.MessageContentVersion = VersionElementFormatVersion;

			sendDelegate(reportMessageData);
		}

		public LogNotFoundVersionDelegate LogNotFoundVersion { get; set; }

		public Guid ApplicationGuid { get; private set; }

		public string ApplicationName
		{
			get { return applicationName; }
		}

		private string GetFileHashReportString()
		{
			var sb = new StringBuilder();
			var fileHashInfos = GetFileHashInfos();
			// string.Compare is culture-sensitive, so paths sort by the current culture's rules.
			// Only the file name is written, so same-named files from different folders appear as
			// separate entries.
			Array.Sort(fileHashInfos, new ComparisonUtil<FileHashInfo>((x, y) => string.Compare(x.FileName, y.FileName)));
			foreach (var info in fileHashInfos)
			{
				sb.AppendFormat(LibraryElementFormat,
					Path.GetFileName(info.FileName),
					info.FileHash,
					DateTimeUtils.ToXmlDateTime(info.ModificationTime),
					DateTimeUtils.ToXmlDateTime(info.CreationDate),
					info.Size);
			}
			return sb.ToString();
		}

		internal FileHashInfo[] GetFileHashInfos()
		{
			var result = new List<FileHashInfo>();
			foreach (var file in applicationVersionFileListProvider.GetFiles())
			{
				// An I/O error on any file propagates and stops the whole report.
				var modificationTime = FileUtils.GetFileModificationTime(file);

				result.Add(new FileHashInfo
				{
					FileName = file,
					ModificationTime = modificationTime,
					FileHash = FileUtils.GetMD5HashFromFile(file),
					Size = FileUtils.GetFileSize(file),
					CreationDate = FileUtils.GetCreationTime(file)
				});
			}

			return result.ToArray();
		}
	}
}
