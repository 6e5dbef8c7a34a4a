/*
 * Checks config loading with patch files: each *.ModifyConfig file found in the folder is applied
 * to Config.xml before the config is read. A patch with a failing step is renamed with the .Bad
 * suffix, and none of its changes remains. Typed reads then fall back to defaults on missing or
 * unparsable values.
 */
using System.IO;
using System.Linq;
using Core.Configuration;
using Core.Configuration.Memory;
using Core.Configuration.SafeAccess;
using Xunit;

namespace Core.Configuration.Tests
{
    /// <summary>
    /// Tests in the same named collection run one after another, as Config.Root is static.
    /// </summary>
    [Collection("Config.Root")]
    public class ConfigTests
    {
        [Fact]
        public void ReadsConfigAfterApplyingPatchesAndSetsBadPatchesAside()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            File.WriteAllText(Path.Combine(dir, "Config.xml"),
                @"<Config>
                    <CashRegisterConnection><Address>127.0.0.1</Address><Port>8080</Port></CashRegisterConnection>
                    <Parameters><PrintLogin>true</PrintLogin><IdleTime>x</IdleTime></Parameters>
                    <Plugins>
                      <Plugin assembly='SelfCheckout.GarvoTix' enabled='true' />
                    </Plugins>
                    <IdlenessDetector><Enabled>true</Enabled></IdlenessDetector>
                  </Config>");
            // Uses each operation once: Set on an element and on an attribute, Add of a new
            // element, and Remove.
            File.WriteAllText(Path.Combine(dir, "1.ModifyConfig"),
                @"<Modifications>
                    <Set xpath='/Config/CashRegisterConnection/Port'>8081</Set>
                    <Set xpath=""//Plugin[@assembly='SelfCheckout.GarvoTix']/@enabled"">false</Set>
                    <Add xpath='/Config/Plugins'><Plugin assembly='SelfCheckout.Plugins.StatusReport' /></Add>
                    <Remove xpath='/Config/IdlenessDetector' />
                  </Modifications>");
            // Removing a node that does not exist makes this whole file fail, so its Set of
            // Address is undone as well, and Address stays 127.0.0.1.
            File.WriteAllText(Path.Combine(dir, "2.ModifyConfig"),
                @"<Modifications>
                    <Set xpath='/Config/CashRegisterConnection/Address'>127.0.0.9</Set>
                    <Remove xpath='/Config/Missing' />
                  </Modifications>");

            var source = new XmlDocumentFileConfigSource(Path.Combine(dir, "Config.xml"));
            new ModifyConfig(source, productType: "*.ModifyConfig", badFileSuffix: ".ModifyConfig.Bad")
                .FindAndExecuteModifications(dir, SearchOption.TopDirectoryOnly);
            // Reads the patched source into Config.Root.
            Config.InitConfig(source);

            Assert.Equal("127.0.0.1", Config.Root["CashRegisterConnection"]["Address"].GetString());
            Assert.Equal(8081, Config.Root["CashRegisterConnection"]["Port"].GetInt());
            Assert.False(Config.Root.HasNode("IdlenessDetector"));
            Assert.Equal(2, Config.Root["Plugins"].NodesCount("Plugin"));
            // The first Plugin is the original, whose enabled flag the first patch set to false;
            // the added one has no enabled attribute.
            Assert.False(Config.Root["Plugins"]["Plugin"].Attribute("enabled").GetBool());
            Assert.False(Config.Root["Plugins"].Nodes("Plugin").Last().HasAttribute("enabled"));
            Assert.True(File.Exists(Path.Combine(dir, "1.ModifyConfig")));
            Assert.True(File.Exists(Path.Combine(dir, "2.ModifyConfig.Bad")));
            Assert.False(File.Exists(Path.Combine(dir, "2.ModifyConfig")));

            Assert.True(Config.Root.GetBoolOrDefault(n => n["Parameters"]["PrintLogin"], false));
            // IdleTime holds "x", which is no integer, so the default 20 is returned.
            Assert.Equal(20, Config.Root.GetIntOrDefault(n => n["Parameters"]["IdleTime"], 20));
            Assert.Equal(3, Config.Root.GetIntOrDefault(n => n["FarewellScreenTimeout"], 3));
            // A missing node gives the default through the getter, while the indexer throws
            // KeyNotFoundException.
            Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => Config.Root["FarewellScreenTimeout"]);
        }
    }
}
