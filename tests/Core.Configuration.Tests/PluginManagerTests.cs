using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Autofac;
using Core.Configuration.Memory;
using Core.Plugins;
using SelfCheckout.Engine.Interfaces;
using Xunit;

namespace Core.Configuration.Tests
{
    [Collection("Config.Root")]
    public class PluginManagerTests
    {
        [Fact]
        public void LoadsEnabledPluginsAndSkipsDisabledOnes()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file,
                @"<Config>
                    <Plugins>
                      <Plugin assembly='Core.Configuration.Tests.Disabled' enabled='false' />
                      <Plugin assembly='Core.Configuration.Tests' enabled='true'><Greeting>hello</Greeting></Plugin>
                    </Plugins>
                  </Config>");
            Config.InitConfig(new XmlDocumentFileConfigSource(file));
            var populator = new Populator();
            var builder = new ContainerBuilder();
            var manager = new PluginManager();

            manager.LoadPlugins(builder, populator);
            Assert.Equal(new[] { typeof(PluginManagerTests).Assembly }, populator.Sources);
            Assert.Null(GreetingPlugin.Started);

            manager.StartPlugins(builder.Build());
            Assert.Equal("hello", GreetingPlugin.Started);
        }

        private class Populator : IViewCatalogPopulator
        {
            public List<Assembly> Sources { get; } = new List<Assembly>();

            public void RegisterSource(Assembly assembly) => Sources.Add(assembly);

            public void Populate()
            {
            }
        }
    }

    public class GreetingPlugin : IScoPlugin
    {
        private string greeting;

        public static string Started { get; private set; }

        public void OnCreate(Node config) => greeting = config["Greeting"].GetString();

        public void OnConfigure(ContainerBuilder containerBuilder) => containerBuilder.RegisterInstance(greeting).Named<string>("greeting");

        public void OnStart(IComponentContext componentContext) => Started = componentContext.ResolveNamed<string>("greeting");
    }
}
