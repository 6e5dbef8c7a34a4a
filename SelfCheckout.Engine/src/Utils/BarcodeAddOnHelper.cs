/*
 * Splits a scanned barcode into its main code and an add-on. The regular expressions come once
 * from the BarcodeAddonRegexps configuration node, and each is expected to define groups named
 * main and addon.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Core.Configuration;
using Core.Configuration.SafeAccess;
using log4net;

namespace SelfCheckout.Engine.Utils
{
	public static class BarcodeAddOnHelper
	{
		private static readonly List<Regex> regexps;

		static BarcodeAddOnHelper()
		{
			regexps = new List<Regex>();

			// Without the node the list stays empty, and every barcode passes through unchanged
			// with an empty add-on.
			if (!Config.Root.HasNode("BarcodeAddonRegexps"))
				return;

			foreach (ValueNode node in Config.Root["BarcodeAddonRegexps"].Nodes("Regex"))
			{
				string str = node.GetString();
				regexps.Add(new Regex(str));
			}
		}

		public static void ExtractAddOnFromBarcode(string rawBarcode, out string barcode, out string addon)
		{
			barcode = rawBarcode;
			addon = string.Empty;

			// The first expression that matches and yields both groups decides the split; later
			// ones are not tried.
			foreach (var regexp in regexps)
			{
				Match match = regexp.Match(rawBarcode);
				if (match.Success)
				{
					var main = match.Groups["main"];
					var addonGroup = match.Groups["addon"];
					if (main != null && addonGroup != null)
					{
						barcode = main.Value;
						addon = addonGroup.Value;
						break;
					}
				}
			}
		}
	}
}
