namespace ScoInstaller.UpdatesManager.Updates
{
	using System.Xml.Linq;
	using System.Xml.XPath;
	using Entities;
	using Helpers;

	/// <summary>
	/// Update: Remove option for disabling availability to IdlenessDetector and OneButtonMode configuration and replace with ButtonsLayout configuration
	/// Modify timeout value for IdlenessDetector
	/// New available modes: Confirm, ConfirmSkip, ConfirmCancel, ConfirmSkipCancel
	/// </summary>
	[UpdateNumber(79)]
	class Update0079 : IUpdate
	{
		public void Execute(UpdateContext context)
		{
			bool isIxlavan = context.ChainNameHelper.IsIxlavan;

			XDocument doc = Singleton<Configuration>.Instance.GetXDocument();

			XElement root = doc.Root;

			if (root != null)
			{
				if (isIxlavan)
				{
					var idlenessDetector = root.XPathSelectElement("//IdlenessDetector");
					idlenessDetector?.Remove();

					root.Add(
						new XElement("IdlenessDetector",
							new XElement("Enabled", "true"),
							new XElement("IdleTimeInSeconds", "20")
						)
					);
				}

				XElement paidBagsNode = root.XPathSelectElement("//PaidBags");
				if (paidBagsNode != null)
				{
					// search for OneButtonMode node
					XElement oneButtonModeNode = paidBagsNode.XPathSelectElement("OneButtonMode");
					bool enabled = false;
					if (oneButtonModeNode != null)
					{
						// parse if it exists
						bool.TryParse(oneButtonModeNode.Value, out enabled);
					}

					// remove OneButtonMode node if it exists
					oneButtonModeNode?.Remove();

					// at the end add the new ButtonsLayout node
					paidBagsNode.Add(
						new XComment(" ButtonsLayout: Confirm, ConfirmSkip, ConfirmCancel, ConfirmSkipCancel "),
						new XElement("ButtonsLayout", isIxlavan ? "ConfirmCancel" : enabled ? "Confirm" : "ConfirmSkip")
					);
				}
			}

			Singleton<Configuration>.Instance.Save(doc);
		}
	}
}
