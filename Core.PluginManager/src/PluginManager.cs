/*
 * Loads the kiosk's plug-ins named in Config.xml:
 *   <Plugins><Plugin assembly="SelfCheckout.GarvoTix" enabled="true">…settings…</Plugin></Plugins>
 * A Plugin whose enabled attribute is false is skipped; without the attribute it is loaded. Every
 * IScoPlugin class of the assembly is created, gets its Plugin node (OnCreate) and registers its
 * services (OnConfigure), and the assembly becomes a source of views. StartPlugins then starts them in
 * the same order, once the container is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autofac;
using Core.Configuration;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Utils;

namespace Core.Plugins
{
    public class PluginManager
    {
        private readonly List<IScoPlugin> plugins = new List<IScoPlugin>();

        public void LoadPlugins(ContainerBuilder containerBuilder, IViewCatalogPopulator viewCatalogPopulator)
        {
            if (!Config.Root.HasNode("Plugins"))
            {
                return;
            }

            foreach (ValueNode pluginNode in Config.Root["Plugins"].Nodes("Plugin"))
            {
                if (pluginNode.HasAttribute("enabled") && !pluginNode.Attribute("enabled").GetBool())
                {
                    continue;
                }

                Assembly assembly = AssemblyLoader.Load(pluginNode.Attribute("assembly").GetString());
                foreach (Type type in Registrations.LoadableTypes(assembly).Where(t => t.IsClass && !t.IsAbstract && t.GetInterfaces().Contains(typeof(IScoPlugin))))
                {
                    var plugin = (IScoPlugin)Activator.CreateInstance(type);
                    plugin.OnCreate(pluginNode);
                    plugin.OnConfigure(containerBuilder);
                    plugins.Add(plugin);
                }

                viewCatalogPopulator.RegisterSource(assembly);
            }
        }

        public void StartPlugins(ILifetimeScope container)
        {
            plugins.ForEach(p => p.OnStart(container));
        }
    }
}
