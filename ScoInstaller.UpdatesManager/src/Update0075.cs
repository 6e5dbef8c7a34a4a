/*
 * Runs only when IsSolvonor is true, and writes a fixed set of settings into the configuration. In
 * an existing first Flow element, AllowCustomerVoidEntries becomes All and
 * AskForLoyaltyCardBeforePayment becomes true, each created if missing. The IdlenessDetector and
 * AbandonedReceiptCancellation sections are replaced by new ones under the root, and
 * UserTrainingAppPath is set or added. Flow itself is not created when absent, so in that case the
 * two flow settings are skipped. The document is saved afterwards.
 */
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml.Linq;
using System.Xml.XPath;

namespace ScoInstaller.UpdatesManager.Updates
{
    /// <summary>
    /// Solvonor aktualizacja konfiguracji
    /// w domyślnym flow dla solvonora
    /// Allow Customer Void Entries = All
    /// Ask for loyalty card before payment = Yes
    /// 
    /// Dodajemy usypianie z powodu braku reakcji na ekranie
    /// Dodajemy anulowanie do zasilania z powodu braku reakcji, paragon nie został odnaleziony (-99)
    /// 
    /// Ścieżka do programu szkoleniowego
    /// </summary>
    [UpdateNumber(75)]
    class Update0075 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            if (!context.ChainNameHelper.IsSolvonor)
            {
                return;
            }

            var xml = Singleton<Configuration>.Instance.GetXDocument();
            var root = xml.Root;

            if (root != null)
            {
                var flow = root.XPathSelectElement("//Flow");

                if (flow != null)
                {
                    var allowCustomerVoidEntries = flow.XPathSelectElement("AllowCustomerVoidEntries");

                    if (allowCustomerVoidEntries != null)
                    {
                        allowCustomerVoidEntries.SetValue("All");
                    }
                    else
                    {
                        flow.Add(new XElement("AllowCustomerVoidEntries", "All"));
                    }


                    var askForLoyaltyCardBeforePayment = flow.XPathSelectElement("AskForLoyaltyCardBeforePayment");

                    if (askForLoyaltyCardBeforePayment != null)
                    {
                        askForLoyaltyCardBeforePayment.SetValue("true");
                    }
                    else
                    {
                        flow.Add(new XElement("AskForLoyaltyCardBeforePayment", "true"));
                    }
                }

                // The query matches only elements named exactly IdlenessDetector, not
                // PaymentIdlenessDetector. Only the first match is removed, wherever it sits, and
                // the replacement with Enabled true and IdleTimeInSeconds 90 is always appended
                // directly under the root.
                root.XPathSelectElement("//IdlenessDetector")?.Remove();
                root.Add(new XElement(
                    "IdlenessDetector",
                    new XElement("Enabled", "true"),
                    new XElement("IdleTimeInSeconds", "90")
                    )
                );

                // Removing before adding keeps a single section after repeated runs when at most
                // one existed. The new section enables cancellation and skips attendant
                // confirmation.
                root.XPathSelectElement("//AbandonedReceiptCancellation")?.Remove();
                root.Add(new XElement(
                    "AbandonedReceiptCancellation",
                    new XElement("Enabled", "true"),
                    new XElement("SkipAttendantConfirmation", "true")
                    ));


                // Only the first UserTrainingAppPath found is updated; when there is none, a new
                // one is added under the root.
                var userTrainingAppPath = root.XPathSelectElement("//UserTrainingAppPath");

                if (userTrainingAppPath != null)
                {
                    userTrainingAppPath.SetValue("C:\\Szkolenie\\nw.exe");
                }
                else
                {
                    root.Add(new XElement("UserTrainingAppPath", "C:\\Szkolenie\\nw.exe"));
                }
            }

            Singleton<Configuration>.Instance.Save(xml);
        }
    }
}
