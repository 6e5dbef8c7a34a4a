/*
 * Wraps a sensor driver and passes each driver state change into a replaying subject, which
 * subscribers see as SensorStateChange values carrying this sensor. Init picks the driver: if a
 * Driver node names the Emulator class, it installs an emulator and assembles from a copy of the
 * node without Driver nodes; otherwise it assembles from the node as given. It then starts the
 * driver.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using CashRegister.Base.Interfaces;
using Core.Configuration;
using Core.Plugins;
using Core.Types;
using log4net;
using SelfCheckout.Devices.Interfaces.Sensors;
using SelfCheckout.Drivers.Others.Sensors;

namespace SelfCheckout.Devices.Sensors
{
    /// <inheritdoc />
    public abstract class Sensor<TSignal> : ISensor<TSignal>
    {
        /// <summary>
        /// Seeded with null, which Subscribe filters out, so a new subscriber first gets the latest
        /// real change, or nothing until one arrives.
        /// </summary>
        private readonly BehaviorSubject<SensorDriverStateChange<TSignal>> stateChangeSubject =
            new BehaviorSubject<SensorDriverStateChange<TSignal>>(null);
        private ISensorDriver<TSignal> driver;

        private IDisposable subscription;

        [UsedImplicitly]
        public ISensorDriver<TSignal> Driver
        {
            get { return driver; }
            set
            {
                driver = value;
                // Setting the driver subscribes to it at once, so changes reach stateChangeSubject
                // from the moment Init later calls Start.
                this.subscription = this.driver.Subscribe(change =>
                {
                    LogManager.GetLogger(GetType()).Debug(
                        string.Format("SensorDriverStateChanged: OldState={0}, NewState={1}",
                            change.OldState, change.NewState));
                    this.stateChangeSubject.OnNext(change);
                });
                
            }
        }

        public IDisposable Subscribe(IObserver<SensorStateChange<TSignal>> observer)
        {
            // Where drops the null seed; Select rewraps each change with this sensor as its
            // source.
            return stateChangeSubject
                .Where(change => change != null)
                .Select(change =>
                new SensorStateChange<TSignal>(this, change.NewState, change.OldState))
                .Subscribe(observer);
        }

        public void Dispose()
        {
            // The null check covers a sensor whose Driver was never set.
            this.subscription?.Dispose();
        }

        public void Init(Node node)
        {
            // Look for an emulator driver
            var config = node.Nodes("Driver").FirstOrDefault(n => n.Attribute("classname").GetString() == typeof(Emulator).FullName);

            // If Device configuration does NOT have an emulator driver, create a normal (traditional) driver
            if (config == null)
            {
                Autoconf.Assemble(this, node);
            }
            else
            {
                // Create emulator driver and assemble from a copy of the config node without driver nodes
                this.Driver = Emulator.CreateDriverEmulator<TSignal>();
                Autoconf.Assemble(this, CopyNode(node));
            }

            // Start driver
            this.Driver?.Start();
        }

        /// <summary>
        /// Recursive: copies the name and every attribute, and drops children named Driver at each
        /// depth, e.g. a Device with Driver and Settings children becomes a Device with only
        /// Settings.
        /// </summary>
        private Core.Configuration.Memory.MemoryNode CopyNode(Node sourceNode)
        {
            // clone Device node
            var result = new Core.Configuration.Memory.MemoryNode(((ValueNode)sourceNode).Name);
            
            // copy all attributes of Device node
            sourceNode.AttributesNames.ToList().ForEach(a => result.AppendAttribute(a, sourceNode.Attribute(a).GetString()));

            // copy all children nodes from Device node
            sourceNode.Children.Where(ch => ((ValueNode)ch).Name != "Driver").ToList().ForEach(ch => result.AddChildNode(CopyNode(ch)));

            // Done
            return result;
        }
    }
}
