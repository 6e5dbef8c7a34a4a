/*
 * Migrates the AbandonedReceiptCancellation section from a boolean Enabled flag to a Mode value
 * while keeping SkipAttendantConfirmation. A missing section is created; an existing one is read,
 * removed and rebuilt at the end of the root. Ixlavan always gets CustomerSingleConfirmation with
 * SkipAttendantConfirmation true; other chains map Enabled to CustomerDoubleConfirmation or
 * Disabled.
 */
namespace ScoInstaller.UpdatesManager.Updates
{
	using System.Xml.Linq;
	using System.Xml.XPath;
	using Entities;
	using Helpers;

	/// <summary>
	/// Update: Add abandoned receipt cancellation node
	/// New available modes: Disabled, CustomerSingleConfirmation, CustomerDoubleConfirmation
	/// </summary>
	[UpdateNumber(78)]
	class Update0078 : IUpdate
	{
		public void Execute(UpdateContext context)
		{
			XDocument doc = Singleton<Configuration>.Instance.GetXDocument();

			XElement root = doc.Root;

			if (root != null)
			{
				// search for AbandonedReceiptCancellation node
				XElement abandonedReceiptCancellationNode = root.XPathSelectElement("//AbandonedReceiptCancellation");
				if (abandonedReceiptCancellationNode == null)
				{
					root.Add(
						new XElement("AbandonedReceiptCancellation",
							new XComment(" Mode: Disabled, CustomerSingleConfirmation, CustomerDoubleConfirmation "),
							new XElement("Mode", context.ChainNameHelper.IsIxlavan ? "CustomerSingleConfirmation" : "Disabled"),
							new XElement("SkipAttendantConfirmation", "true")
						)
					);
				}
				else
				{
					// if the node exists take old value from that node and create a new one
					XElement enabledXNode = abandonedReceiptCancellationNode.XPathSelectElement("Enabled");
					// TryParse ignores case and sets enabled to false on failure, so "True" maps
					// to CustomerDoubleConfirmation while "yes" or an empty value maps to
					// Disabled.
					bool enabled = false;
					if (enabledXNode != null)
					{
						bool.TryParse(enabledXNode.Value, out enabled);
					}

					XElement skipAttendantConfirmationNode = abandonedReceiptCancellationNode.XPathSelectElement("SkipAttendantConfirmation");

					// Take the previous SkipAttendantConfirmation value if it exist
					string skipAttendantConfirmation = "false";
					// The old text is copied verbatim without validation; a missing node falls
					// back to "false".
					if (skipAttendantConfirmationNode != null)
						skipAttendantConfirmation = skipAttendantConfirmationNode.Value;

					// Both values must be read before this Remove, because the section is rebuilt
					// from scratch and every other child of the old node, including Enabled, is
					// dropped.
					abandonedReceiptCancellationNode.Remove();

					root.Add(
						new XElement("AbandonedReceiptCancellation",
							new XComment(" Mode: Disabled, CustomerSingleConfirmation, CustomerDoubleConfirmation "),
							new XElement("Mode", context.ChainNameHelper.IsIxlavan ? "CustomerSingleConfirmation" : enabled ? "CustomerDoubleConfirmation" : "Disabled"),
							new XElement("SkipAttendantConfirmation", context.ChainNameHelper.IsIxlavan ? "true" : skipAttendantConfirmation)
						)
					);
				}
			}

			// Saved even when the document has no root.
			Singleton<Configuration>.Instance.Save(doc);
		}
	}
}
