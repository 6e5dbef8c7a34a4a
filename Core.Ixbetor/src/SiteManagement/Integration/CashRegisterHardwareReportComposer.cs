/*
 * Builds a "WorkstationHardware" report from name/value properties fed in one at a time.
 * AddProperty routes each key by prefix or pattern into PCI, USB, fixed-name, partition or
 * per-drive collections. AddPeripheralDevices keeps XML fragments that parse. ComposeReport then
 * fills named brace tokens in the templates from what has been gathered. State only grows after
 * construction, so each report includes everything added so far.
 */
using Core.Ixbetor.SiteManagement.MessageUtils;
using Core.Types;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Linq;

namespace Core.Ixbetor.SiteManagement.Integration
{
	public class CashRegisterHardwareReportComposer
	{
		#region Private members

		/// <summary>
		/// Brace names here are replaced by ReplaceTokens through plain text substitution, not
		/// string.Format; a name missing from the token dictionary stays in the output.
		/// </summary>
		private const string MessageContentTemplate = @"
	<Processors>
		<Processor>
			<Model>{ProcessorModel}</Model>
			<Frequency>{Frequency}</Frequency>
			<Cache></Cache>
			<Cores>{NumberOfCores}</Cores>
		</Processor>
	</Processors>
	<Memory>
		<Capacity>{MemoryCapacity}</Capacity>
	</Memory>
	<Disks>
		{Disks}
	</Disks>
	<SystemInformation>
			<OperatingSystem>{OS}</OperatingSystem>
			<Manufacturer></Manufacturer>
			<ProductName>{ProductName}</ProductName>
			<Version>{ProductVersion}</Version>
			<SerialNumber>{ProductSerial}</SerialNumber>
	</SystemInformation>
	<MotherboardInformation>
		<Manufacturer></Manufacturer>
		<ProductName>{MotherboardName}</ProductName>
		<Version></Version>
		<SerialNumber>{MotherboardSerial}</SerialNumber>
	</MotherboardInformation>
	<Bios>{Bios}</Bios>
	<Devices>
		{PciDevices}
	</Devices>
	<PeripheralDevices>
		{PeripheralDevices}
	</PeripheralDevices>
	<UsbDevices>
		{UsbDevices}
	</UsbDevices>";

		/// <summary>
		/// Filled with string.Format through {0}, unlike DiskTemplate, which uses named tokens.
		/// </summary>
		private const string LogicalDiskFormat = @"<LogicalDisk>
	<LogicalId>{0}</LogicalId>
	<Capacity></Capacity>
	<FileSystem></FileSystem>
</LogicalDisk>";

		private const string DiskTemplate = @"<Disk>
	<Model>{Model}</Model>
	<Serial>{Serial}</Serial>
	<Firmware>{Firmware}</Firmware>
	<Capacity>{Capacity}</Capacity>
	{LogicalDisks}
</Disk>";

		/// <summary>
		/// Takes the digits after "drive", so "sata0drive1serialnumber" gives DriveNumber "1".
		/// </summary>
		private readonly Regex driveNumberRegex = new Regex(@"drive(?<DriveNumber>\d+)");
		/// <summary>
		/// Finds "d", a letter and a digit in a partition name, so "sdb2" gives the letter "b".
		/// </summary>
		private readonly Regex driveLetterRegex = new Regex(@"d(?<DriveLetter>[a-z])\d");

		/// <summary>
		/// Pre-filled with simplePropertiesNames in the constructor. AddProperty then accepts only
		/// those keys, and report lookups never miss.
		/// </summary>
		private readonly Dictionary<string, string> simpleProperties = new Dictionary<string, string>();

		private readonly List<string> pciDevices = new List<string>();
		private readonly List<string> usbDevices = new List<string>();
		private readonly List<string> peripheralDevices = new List<string>();

		/// <summary>
		/// Keys whose "drive" digits end at a word boundary are partitions. Because this check
		/// comes before the sata/ata branch, a key that ends in the digits goes here, while
		/// "sata0drive1serialnumber" does not match.
		/// </summary>
		private readonly Regex driveRegex = new Regex(@"drive\d+\b");
		private readonly List<string> partitions = new List<string>();

		/// <summary>
		/// Keyed by drive number. Each inner map starts with every name in drivePropertiesNames set
		/// to empty so GetDisks can index it; other suffixes are stored but never read.
		/// </summary>
		private readonly Dictionary<int, Dictionary<string, string>> driveProperties = new Dictionary<int, Dictionary<string, string>>();

		private readonly string[] drivePropertiesNames = new[] { "modelnumber", "serialnumber", "firmware", "size1024*1024" };
		private readonly string[] simplePropertiesNames = new[] { "bios_version", "bios_vendor", "memtotalram", "cpumodel", "board_serial", "board_name", "product_name", "product_version", "product_serial", "OS", "hostname" };

		/// <summary>
		/// Counts every "cpumodel" property added; the model text itself keeps only the last value.
		/// </summary>
		private int numberOfCores = 0;

		#endregion

		#region Constructor
		/// <summary>
		/// Initializes new instance of type <see cref="CashRegisterHardwareReportComposer">CashRegisterHardwareReportComposer</see>
		/// </summary>
		public CashRegisterHardwareReportComposer()
		{
			InitPropertiesHandlers();
		} 
		#endregion

		#region Public methods

		/// <summary>
		/// Adds property to the collection
		/// </summary>
		/// <param name="property">value to be added</param>
		public void AddProperty(KeyValuePair<string, string> property)
		{
			// Order of checks matters: lspci and lsusb prefixes win over every other rule.
			if (property.Key.StartsWith("lspci"))
			{
				pciDevices.Add(EscapeXml(property.Value));
				return;
			}
				
			if (property.Key.StartsWith("lsusb"))
			{
				usbDevices.Add(EscapeXml(property.Value));
				return;
			}

			if (simpleProperties.ContainsKey(property.Key))
			{
				simpleProperties[property.Key] = EscapeXml(property.Value);

				// Four "cpumodel" entries give a Cores value of 4.
				if (property.Key == "cpumodel")
					numberOfCores++;

				return;
			}

			if (driveRegex.IsMatch(property.Key))
			{
				// Kept raw; GetDisks escapes it when writing the LogicalId.
				partitions.Add(property.Value);
				return;
			}

			if (property.Key.StartsWith("sata") || property.Key.StartsWith("ata"))
			{
				var driveNumberString = driveNumberRegex.Match(property.Key).Groups["DriveNumber"].Value;
				// A key starting with "sata" or "ata" but lacking "drive" digits yields an empty
				// group, and int.Parse throws a FormatException.
				int driveNumber = int.Parse(driveNumberString);
				if (!driveProperties.ContainsKey(driveNumber))
				{
					driveProperties[driveNumber] = new Dictionary<string, string>();
					foreach (var propertyName in drivePropertiesNames)
					{
						driveProperties[driveNumber][propertyName] = string.Empty;
					}
				}

				// Everything after the matched drive number becomes the property key,
				// e.g. "sata0drive1serialnumber" with number "1" gives "serialnumber".
				int startIndex = driveNumberRegex.Match(property.Key).Groups["DriveNumber"].Index;
				var propertyKey = property.Key.Substring(startIndex + driveNumberString.Length);
				driveProperties[driveNumber][propertyKey] = EscapeXml(property.Value);
			}
		}

		/// <summary>
		/// Adds peripheral devices
		/// </summary>
		/// <param name="deviceXml">Xml-formatted device</param>
		public void AddPeripheralDevices([NotNull] string deviceXml)
		{
			// With a null resolver, external resources are not fetched during the check. LoadXml
			// throws on malformed input, so the fragment is added only when it parses.
			var xmlDocument = new XmlDocument { XmlResolver = null };
			xmlDocument.LoadXml(deviceXml); // Check if it loads correctly

			peripheralDevices.Add(deviceXml);
		}

		/// <summary>
		/// Composes report
		/// </summary>
		/// <returns></returns>
		[NotNull]
		public ReportMessageData ComposeReport()
		{
			// DeviceName is the trimmed "hostname" value, an empty string if none was added.
			return new ReportMessageData
				   {
				   		MessageType = "WorkstationHardware",
						MessageTitle = "CashRegister Hardware",
				   		MessageContentVersion = "1.0.0",
						MessageCreationTime = DateTime.Now,
				   		ReportContent = GetHardwareReportContent(),
				   		DeviceName = simpleProperties["hostname"].Trim()
				   };
		} 
		#endregion

		#region Private methods
		/// <summary>
		/// Seeding these keys decides which simple properties AddProperty will take.
		/// </summary>
		private void InitPropertiesHandlers()
		{
			foreach (var name in simplePropertiesNames)
			{
				simpleProperties[name] = string.Empty;
			}

			pciDevices.Clear();
			usbDevices.Clear();
		}

		private string GetHardwareReportContent()
		{
			// memtotalram is scaled by 1024*1024, so "2048" gives the value 2147483648. It is
			// parsed with the current culture and throws if the text is not numeric.
			var memoryCapacity = !string.IsNullOrEmpty(simpleProperties["memtotalram"].Trim())
							   ? (decimal.Parse(simpleProperties["memtotalram"]) * 1024.0m * 1024).ToString("G0")
							   : string.Empty;
			var processorFrequency = GetCpuFrequency();

			var systemDevices = string.Empty;
			// PCI entries are concatenated with no separator; USB entries below get a line break
			// after each tag.
			foreach (var deviceInfo in pciDevices)
				systemDevices += "<SystemDevice>" + deviceInfo + "</SystemDevice>";

			var usbDevicesValue = new StringBuilder();
			foreach (var deviceInfo in usbDevices)
				usbDevicesValue
					.AppendLine("<UsbDevice>")
						.Append("<Info>").Append(deviceInfo).Append("</Info>")
					.AppendLine("</UsbDevice>");

			// Each value is trimmed during replacement, so leading whitespace from the sources is
			// dropped.
			var tokens = new Dictionary<string, string>
						 {
						 	{ "MemoryCapacity", memoryCapacity },
						 	{ "ProcessorModel", simpleProperties["cpumodel"] },
						 	{ "Frequency", processorFrequency },
						 	{ "NumberOfCores", Convert.ToString(numberOfCores) },
							{ "Bios", (simpleProperties["bios_vendor"] + " " + simpleProperties["bios_version"]).Trim() },
							{ "MotherboardName", simpleProperties["board_name"] },
							{ "MotherboardSerial", simpleProperties["board_serial"] },
							{ "ProductName", simpleProperties["product_name"] },
							{ "ProductVersion", simpleProperties["product_version"] },
							{ "ProductSerial", simpleProperties["product_serial"] },
							{ "OS", simpleProperties["OS"] },
							{ "PciDevices", systemDevices },
							{ "PeripheralDevices", string.Join("\n", peripheralDevices.ToArray()) },
							{ "Disks", GetDisks() },
							{ "UsbDevices", usbDevicesValue.ToString() }
						 };

			var messageContent = ReplaceTokens(MessageContentTemplate, tokens);
			
			return messageContent;
		}

		private string GetCpuFrequency()
		{
			// Reads a "x.yyGHz" figure from the model text, parsed with the invariant culture; "@
			// 2.40GHz" gives 2.40, returned as 2400. Without a match the frequency is empty.
			var frequencyRegex = new Regex("(?'value'[0-9]([.][0-9]{1,3})?)GHz");
			var frequencyMatch = frequencyRegex.Match(simpleProperties["cpumodel"]);

			if (!frequencyMatch.Success)
				return string.Empty;

			decimal value;
			if (decimal.TryParse(frequencyMatch.Groups["value"].Value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out value))
				return (value * 1000).ToString("G0");

			return string.Empty;
		}

		private string GetDisks()
		{
			var disks = string.Empty;
			// One Disk element per drive number seen, in the dictionary's enumeration order.
			foreach ( var drive in driveProperties )
			{
				var logicalDisks = string.Empty;
				foreach (var partition in GetPartitionsForDrive(drive.Key))
				{
					logicalDisks += string.Format(LogicalDiskFormat, EscapeXml(partition));
				}
				// Size is scaled by 1024*1024 as in the memory figure; an empty size leaves
				// Capacity empty.
				var capacity = string.IsNullOrEmpty(drive.Value["size1024*1024"].Trim())
				             	? string.Empty
				             	: (decimal.Parse(drive.Value["size1024*1024"])*1024*1024).ToString("G0");
				var logicalDiskTokens = new Dictionary<string, string>
				             {
				             	{"LogicalDisks",logicalDisks},
				             	{"Model",drive.Value["modelnumber"]},
				             	{"Serial",drive.Value["serialnumber"]},
				             	{"Firmware",drive.Value["firmware"]},
				             	{"Capacity",capacity}
				             };
				disks += ReplaceTokens(DiskTemplate, logicalDiskTokens);
			}
			return disks;
		}

		[NotNull]
		private IEnumerable<string> GetPartitionsForDrive(int driveIndex)
		{
			// A partition belongs to a drive when its letter's position, counting "a" as 1, equals
			// the drive number. Drive number 0 therefore never gets partitions.
			foreach (var partition in partitions)
			{
				var match = driveLetterRegex.Match(partition);
				// A partition name without a match belongs to no drive and is skipped.
				if (!match.Success)
					continue;
				// Char arithmetic: for "sdc1", 'c' - 'a' + 1 = 3.
				var driveLetter = match.Groups["DriveLetter"].Value[0] - 'a' + 1;
				if (driveLetter == driveIndex )
					yield return partition;
			}
		}

		private string ReplaceTokens([NotNull] string template, [NotNull] Dictionary<string, string> tokens)
		{
			StringBuilder sb = new StringBuilder(template);
			foreach (var pair in tokens)
			{
				// The format string yields "{Key}", since doubled braces print single ones; a null
				// value becomes empty.
				sb.Replace(string.Format(@"{{{0}}}", pair.Key), pair.Value == null ? string.Empty :pair.Value.Trim());
			}

			return sb.ToString();
		}

		/// <summary>
		/// XText escapes &amp;, &lt; and &gt; for element text; null or empty input is returned as
		/// it is.
		/// </summary>
		private string EscapeXml([CanBeNull] string value)
		{
			if (string.IsNullOrEmpty(value))
				return value;

			return new XText(value).ToString();
		}
		#endregion
	}
}
