using Autofac;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Controllers;
using Xunit;

namespace SelfCheckout.SecurityScale.Tests
{
    /// <summary>The plug-ins as the kiosk loads them: Config.xml read by PluginManager, devices by 040's DeviceInstaller.</summary>
    public class PluginTests
    {
        [Fact]
        public void TheUniversalControllerLoadsFromConfigXmlAndRegistersItsServices()
        {
            using (var kiosk = new Kiosk())
            {
                SecurityScaleTests.Learn(kiosk, "5900000000048", 410);
                Assert.True(kiosk.Container.Resolve<IWeightManagementService>().IsWeightAcceptable(Receipt.AddRequest("5900000000048", 1000), 405).IsAcceptable);

                var controller = kiosk.Container.Resolve<IWeighingController>();
                kiosk.Scale.IncrementWeight(410);
                Assert.True(System.Threading.SpinWait.SpinUntil(() => controller.GetCurrentWeight().Weight == 410, 5000));
                Assert.Equal("CheckItemMonitoringState", kiosk.Container.Resolve<ISecurityScaleStateFactory>().CreateCheckItemMonitoringState(SecurityLevel.Full).Name);
            }
        }
    }
}
