/*
 * For the IsEvletro chain, adds WeightningRequired to the semicolon-separated list in
 * Root/Flow/ErrorAllowCustomerConfirm.
 */
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(3)]
    public class Update0003 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            if (context.ChainNameHelper.IsEvletro)
            {
                var doc = Singleton<Configuration>.Instance.GetXmlDocument();
                var errorAllowCustomerConfirmNode = doc["Root"]["Flow"]["ErrorAllowCustomerConfirm"];
                string textInNode = errorAllowCustomerConfirmNode.InnerText;
                // The text is appended without checking the current value. "A;B" becomes
                // "A;B;WeightningRequired", and an empty value becomes ";WeightningRequired".
                textInNode += ";WeightningRequired";
                errorAllowCustomerConfirmNode.InnerText = textInNode;

                Singleton<Configuration>.Instance.Save(doc);
            }
        }
    }
}
