/*
 * Loads a small Config XML into the configuration tree and lets Autoconf.Assemble fill
 * ApplicationConfiguration.Instance from it. It then checks how each value was converted and that
 * the tree answers path queries.
 */
using System.IO;
using Core.Configuration.Memory;
using Core.Plugins;
using SelfCheckout.CashRegister.Responses;
using SelfCheckout.Engine.Interfaces.Configurations;
using SelfCheckout.Tools.Helpers;
using Xunit;

namespace SelfCheckout.Base.Tests
{
    public class ConfigurationTests
    {
        [Fact]
        public void ConfigXmlFillsTheEngineConfiguration()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file,
                @"<Config>
                    <Flow><ErrorAllowCustomerConfirm>ItemNotFound;ScoBusy</ErrorAllowCustomerConfirm><QuantityInputMode>WithDecimalPart</QuantityInputMode></Flow>
                    <PaidBags><AskForAmountMode>3</AskForAmountMode><BagBarcodes>2001;2002</BagBarcodes><ButtonsLayout>ConfirmSkip</ButtonsLayout></PaidBags>
                    <AssistedMode><OperatingScope>Transaction</OperatingScope></AssistedMode>
                    <MessageServer><Port>8085</Port></MessageServer>
                  </Config>");
            // Paths such as PaidBags/BagBarcodes are given relative to this root node.
            var root = new XmlDocumentFileConfigSource(file).Root;
            var configuration = ApplicationConfiguration.Instance;

            Autoconf.Assemble(configuration, root);

            // Semicolon-separated lists are split into arrays, of enum values or of strings.
            Assert.Equal(new[] { ErrorType.ItemNotFound, ErrorType.ScoBusy }, configuration.Flow.ErrorsAllowedToBeConfirmedByCustomer);
            // Values map onto differently named enum members: WithDecimalPart to Decimal3, 3 to
            // OnReceiptView, ConfirmSkip to Skip, and Transaction to CustomerTransaction.
            Assert.Equal(FlowConfiguration.AmountInputMode.Decimal3, configuration.Flow.QuantityInputMode);
            Assert.Equal(PaidBagsConfiguration.AskForPaidBagsMode.OnReceiptView, configuration.PaidBags.AskForAmountMode);
            Assert.Equal(PaidBagsConfiguration.ButtonsLayoutType.Skip, configuration.PaidBags.ButtonsLayout);
            Assert.Equal(new[] { "2001", "2002" }, configuration.PaidBags.PaidBagBarcodeList);
            Assert.Equal(AssistedModeConfiguration.OperatingScopeType.CustomerTransaction, configuration.AssistedMode.OperatingScope);
            Assert.Equal(8085, configuration.MessageServer.Port);
            // The tree itself keeps the raw text. Only paths present in the file resolve, and
            // BagBarcodes reads back unsplit.
            Assert.True(root.IsPathValid("PaidBags/BagBarcodes"));
            Assert.False(root.IsPathValid("PaidBags/Missing"));
            Assert.Equal("2001;2002", ((Core.Configuration.ValueNode)root.GetPathNode("PaidBags/BagBarcodes")).GetString());
        }
    }
}
