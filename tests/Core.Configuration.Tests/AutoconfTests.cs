using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using Core.Configuration.Memory;
using Core.Plugins;
using Xunit;

namespace Core.Configuration.Tests
{
    public class AutoconfTests
    {
        [Fact]
        public void BuildsDeviceDriverAndPortFromDevicesXml()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file,
                @"<Devices>
                    <Device classname='Core.Configuration.Tests.PoleDevice' assembly='Core.Configuration.Tests'>
                      <Provides>Beam</Provides>
                      <Driver classname='Core.Configuration.Tests.PoleDriver' assembly='Core.Configuration.Tests'>
                        <Port classname='System.IO.Ports.SerialPort' assembly='System'>
                          <PortName>pty/pole</PortName><BaudRate>19200</BaudRate><Parity>2</Parity><StopBits>One</StopBits>
                        </Port>
                        <Diodes><Diode><Id>1</Id><Color>Red</Color></Diode><Diode><Id>2</Id><Color>Green</Color></Diode></Diodes>
                        <Settings><ConversionRatio>0.5</ConversionRatio></Settings>
                        <Signals><Signal>Strong</Signal></Signals>
                      </Driver>
                      <ErrorAllowCustomerConfirm>A;B</ErrorAllowCustomerConfirm>
                    </Device>
                  </Devices>");
            Node device = new XmlDocumentFileConfigSource(file).Root["Device"];

            var pole = (PoleDevice)System.Activator.CreateInstance(
                AssemblyLoader.Load(device.Attribute("assembly").GetString()).GetType(device.Attribute("classname").GetString()));
            Autoconf.Assemble(pole, device);

            var driver = (PoleDriver)pole.Driver;
            Assert.Equal("pty/pole", driver.PortNameWhenAssigned);
            Assert.Equal(19200, driver.Port.BaudRate);
            Assert.Equal(Parity.Even, driver.Port.Parity);
            Assert.Equal(StopBits.One, driver.Port.StopBits);
            Assert.Equal(new[] { 1, 2 }, driver.Diodes.ConvertAll(d => d.Id));
            Assert.Equal(BeamColor.Green, driver.Diodes[1].Color);
            Assert.Same(driver.InitialSettings, driver.Settings);
            Assert.Equal(0.5m, driver.Settings.ConversionRatio);
            Assert.Equal(3, driver.Settings.Attempts);
            Assert.Equal("A;B", pole.Raw.ErrorAllowCustomerConfirm);
        }
    }

    public enum BeamColor
    {
        Red,
        Green
    }

    public interface IPoleDriver
    {
    }

    public class PoleDevice : IAutoconfPropertiesTargetProvider
    {
        public IPoleDriver Driver { get; set; }

        public RawTextConfig Raw { get; } = new RawTextConfig();

        public object GetAutoconfPropertiesTarget() => Raw;

        public class RawTextConfig
        {
            public string ErrorAllowCustomerConfirm { get; set; }
        }
    }

    internal class PoleDriver : IPoleDriver
    {
        private SerialPort port;

        public PoleDriver()
        {
            InitialSettings = Settings;
        }

        public SerialPort Port
        {
            get { return port; }
            set
            {
                port = value;
                PortNameWhenAssigned = value.PortName;
            }
        }

        public string PortNameWhenAssigned { get; private set; }

        public List<DiodeConfiguration> Diodes { get; set; }

        public DriverSettings Settings { get; set; } = new DriverSettings();

        public DriverSettings InitialSettings { get; }
    }

    public class DiodeConfiguration
    {
        public int Id { get; set; }

        public BeamColor Color { get; set; }
    }

    public class DriverSettings
    {
        public decimal ConversionRatio { get; set; } = 1;

        public int Attempts { get; set; } = 3;
    }
}
