/*
 * For the Solvonor chain, sets AbandonedReceiptCancellation to CustomerSingleConfirmation. A
 * missing section is created with SkipAttendantConfirmation true; an existing one is rebuilt while
 * keeping its SkipAttendantConfirmation text. Other chains return without loading or saving the
 * configuration.
 */
namespace ScoInstaller.UpdatesManager.Updates
{
	using System.Xml.Linq;
	using System.Xml.XPath;
	using Entities;
	using Helpers;

	/// <summary>
	/// Update Scenario: Added abandoned receipt cancellation node with mode CustomerSingleConfirmation
	/// </summary>
	[UpdateNumber(81)]
	public class Update0081 : IUpdate
	{
		public void Execute(UpdateContext context)
		{
			if (!context.ChainNameHelper.IsSolvonor)
				return;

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
							new XElement("Mode", "CustomerSingleConfirmation"),
							new XElement("SkipAttendantConfirmation", "true")
						)
					);
				}
				else
				{
					XElement skipAttendantConfirmationNode = abandonedReceiptCancellationNode.XPathSelectElement("SkipAttendantConfirmation");

					// Defaults to "true" when the node is missing; an existing value is carried
					// over unchanged, whatever its text.
					string skipAttendantConfirmation = "true";
					if (skipAttendantConfirmationNode != null)
						skipAttendantConfirmation = skipAttendantConfirmationNode.Value;

					// Rebuilding drops every other child of the old section, such as a leftover
					// Enabled element, and moves the section to the end of the root.
					abandonedReceiptCancellationNode.Remove();

					root.Add(
						new XElement("AbandonedReceiptCancellation",
							new XComment(" Mode: Disabled, CustomerSingleConfirmation, CustomerDoubleConfirmation "),
							new XElement("Mode", "CustomerSingleConfirmation"),
							new XElement("SkipAttendantConfirmation", skipAttendantConfirmation)
						)
					);
				}
			}

			Singleton<Configuration>.Instance.Save(doc);
		}
	}
}
