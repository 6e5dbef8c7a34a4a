using System;
using System.IO;
using Autofac;
using Caliburn.Micro;
using Core.Configuration;
using Core.Configuration.Memory;
using Core.Plugins;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.CashRegister;
using SelfCheckout.Devices;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.ViewModels.Tools;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Controllers;
using WeightLearning;
using Xunit;

namespace SelfCheckout.SecurityScale.Tests
{
    /// <summary>The plug-ins as the kiosk loads them: Config.xml read by PluginManager, devices by 040's DeviceInstaller.</summary>
    public class PluginTests
    {
        [Fact]
        public void TheUniversalControllerLoadsFromConfigXmlAndRegistersItsServices()
        {
            var port = Lane.FreePort();
            using (var server = new WeightLearningServer(port))
            using (var container = Kiosk(port))
            {
                new System.Net.WebClient().UploadString(server.Url + "v1/weight/commit/5900000000048/410/1", "PUT", string.Empty);
                Assert.True(container.Resolve<IWeightManagementService>().IsWeightAcceptable(Receipt.AddRequest("5900000000048", 1000), 405).IsAcceptable);

                var scale = (SecurityScaleEmulator)global::CashRegister.Engine.Devices.Devices.Instance["SecurityScale"];
                var controller = container.Resolve<IWeighingController>();
                scale.IncrementWeight(410);
                Assert.True(System.Threading.SpinWait.SpinUntil(() => controller.GetCurrentWeight().Weight == 410, 5000));
                Assert.Equal("CheckItemMonitoringState", container.Resolve<ISecurityScaleStateFactory>().CreateCheckItemMonitoringState(SecurityLevel.Full).Name);
            }
        }

        private static IContainer Kiosk(int learningPort)
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            var config = Path.Combine(folder, "Config.xml");
            File.WriteAllText(config, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config.xml")).Replace("{learning}", learningPort.ToString()));
            Config.InitConfig(new XmlDocumentFileConfigSource(config));

            var builder = new ContainerBuilder();
            new DeviceInstaller(builder).InstallDevices(Config.Root["Devices"]);
            Fake unused;
            new PluginManager().LoadPlugins(builder, Fake.Of<IViewCatalogPopulator>(out unused));
            builder.RegisterInstance(new EventAggregator()).As<IEventAggregator>();
            builder.RegisterInstance(Fake.Of<LorleRelRegisterService>(out unused));
            builder.RegisterInstance(Fake.Of<IPaymentService>(out unused));
            builder.RegisterInstance(new TaskExecutor()).As<ITaskExecutor>();
            builder.RegisterInstance(Fake.Of<ISecurityScaleStateMachine>(out unused));
            return builder.Build();
        }
    }
}
