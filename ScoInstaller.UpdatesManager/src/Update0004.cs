/*
 * For every chain, moves the learning-mode switch of SecurityScaleConfiguration into new
 * unknown-weight settings under Behaviors/CheckItem. The old IsLearningModeEnabled element is read
 * and then removed. CheckItem then gets an UnknownWeightUnmannedAcceptor naming the auto acceptor
 * or the auto rejector, plus an UnknownWeightItemHistoryAwareAutoAcceptor block with the fixed
 * values 20 and 80.
 */
using ScoInstaller.UpdatesManager.Entities;
using System;
using System.Collections.Generic;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml.Linq;
using System.Xml.XPath;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(4)]
    public class Update0004 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            var doc = Singleton<Configuration>.Instance.GetXDocument();
            var securityScaleConfig = doc.XPathSelectElement(@"//SecurityScaleConfiguration");

            // Without a SecurityScaleConfiguration the update returns without saving, but it is
            // still recorded as executed.
            if (securityScaleConfig == null)
                return;

            var learningModeEnableNode = securityScaleConfig.XPathSelectElement("IsLearningModeEnabled");
            var learningModeEnabled = false;
            if (learningModeEnableNode != null)
            {
                // Convert.ToBoolean accepts "true" or "false" in any case, and any other text
                // throws. A missing element leaves false, which selects the rejector.
                learningModeEnabled = Convert.ToBoolean(learningModeEnableNode.Value);
                learningModeEnableNode.Remove();
            }
            securityScaleConfig
                .XPathSelectElement("Behaviors/CheckItem")
                .Add(
                    new XElement("UnknownWeightUnmannedAcceptor",
                            learningModeEnabled ? "UnknownWeightAutoAcceptor" : "UnknownWeightAutoRejector"),
                    new XElement("UnknownWeightItemHistoryAwareAutoAcceptor",
                        new XElement("NumberOfWeighingsToNameWeightModelMature", 20),
                        new XElement("WeightTolerance", 80))
                );

            Singleton<Configuration>.Instance.Save(doc);
        }
    }
}
