/*
 * Collects the parts of a self-checkout status snapshot through write-only setters and converts
 * each to a serializable entity as soon as it is assigned. Build then assembles the stored parts
 * into a ScoStatus. List setters map null or empty input to null. State commands become absolute
 * URLs that point back at this machine's command listener. The listener host is resolved once and
 * cached.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Entities.PosAction;
using SelfCheckout.Engine.AttendantNotification.Patterns;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;
using SelfCheckout.Engine.Interfaces.Configurations;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.RemoteManagement.Configuration;
using SelfCheckout.RemoteManagement.Entities;
using SelfCheckout.RemoteManagement.Interfaces;

namespace SelfCheckout.RemoteManagement {
    public class ScoStatusBuilder : IScoStatusBuilder {
        public string ScoId { private get; set; }
        public ScoStateType State { private get; set; }

        public IReadOnlyList<ReceiptPosition> ProcessingPositions {
            // The List constructor enumerates the Select straight away, so conversion happens at
            // assignment. An empty list stores null; three positions store three
            // SerializableReceiptPositions.
            set { processingPositions = value != null && value.Count() > 0 ? new List<SerializableReceiptPosition>(value.Select(CreateSerializableReceiptPosition)) : null; }
        }

        public IReadOnlyList<IRemotelyExecutableAttendantCommandCreator> StateCommands {
            // Each href is built now, so the configured port and the cached host are read at
            // assignment time, not in Build.
            set { stateCommands = value != null && value.Count() > 0 ? new List<SerializableCommand>(value.Select(CreateSerializableCommand)) : null; }
        }

        public BeamPatternDescription Lights {
            // Each bulb keeps its color. Blinking maps to Blinking and anything else to On, so
            // this mapping never yields another bulb state.
            set { this.lights = value == null ? null : new LightPole {
                
                    Bulbs = value.Bulbs.Select(bb => new LightPole.Bulb(bb.Color, bb.IsBlinking ? LightPole.Bulb.BulbState.Blinking : LightPole.Bulb.BulbState.On)).ToList()
                };
            
            }
        }

        public Receipt Receipt {
            set { receipt = value != null ? CreateSerializableReceipt(value) : null; }
        }

        public IList<Alert> Alerts {
            set { this.alerts = value != null && value.Count() > 0 ? new List<SerializableAlert>(value.Select(CreateSerializableAlert)) : null; }
        }

        private readonly Dictionary<string, object> extensions = new Dictionary<string, object>();

        private List<SerializableReceiptPosition> processingPositions;
        private LightPole lights;
        private SerializableReceipt receipt;
        private List<SerializableAlert> alerts;
        private List<SerializableCommand> stateCommands;
        private string localMachineIpAddress;
        private readonly ListenerConfiguration configuration;

        public ScoStatusBuilder(ListenerConfiguration configuration) {
            this.configuration = configuration;
        }

        public void SetExtension(string extensionId, object value) {
            // A repeated id overwrites the earlier value instead of throwing, as Dictionary.Add
            // would.
            if (extensions.ContainsKey(extensionId)) {
                extensions[extensionId] = value;
            } else {
                extensions.Add(extensionId, value);
            }
        }

        /// <summary>
        /// Build only reads the current fields, so it can be called repeatedly. SnapshotTime is
        /// taken in local time at each call, and NativePayment is always null.
        /// </summary>
        public ScoStatus Build() {
            return new ScoStatus {
                ScoId = ScoId,
                SnapshotTime = DateTime.Now,
                NativePayment = null,
                State = State,
                ProcessingPositions = processingPositions,
                StateCommands = this.stateCommands,
                Lights = this.lights,
                Extensions = extensions,
                Receipt = this.receipt,
                Alerts = this.alerts
            };
        }


        /// <summary>
        /// Unlike the list setters, this keeps empty payment or position lists as empty read-only
        /// collections rather than null.
        /// </summary>
        private SerializableReceipt CreateSerializableReceipt(Receipt inReceipt) {
            return new SerializableReceipt() {
                TotalDiscountValue = inReceipt.TotalDiscountValue,
                NativePaymentTotalValue = inReceipt.NativePaymentTotalValue,
                Payments = new ReadOnlyCollection<SerializableReceiptPayment>(inReceipt.Payments.Payments.Select(CreateSerializableReceiptPayment).ToList()),
                Positions = new ReadOnlyCollection<SerializableReceiptPosition>(inReceipt.Positions.Select(CreateSerializableReceiptPosition).ToList()),
            };
        }

        private SerializableReceiptPayment CreateSerializableReceiptPayment(ReceiptPayment receiptPayment) {
            return new SerializableReceiptPayment {
                Value = receiptPayment.Value,
                Type = receiptPayment.PaymentType,
                Name = receiptPayment.DisplayName
            };
        }

        /// <summary>
        /// Age restriction is derived from MinimumCustomerAge: any value above 0, such as 18, marks
        /// the article as age restricted, and 0 does not.
        /// </summary>
        private SerializableReceiptPosition CreateSerializableReceiptPosition(ReceiptPosition receiptPosition) {
            return new SerializableReceiptPosition() {
                ArticleName = receiptPosition.Article.ArticleName,
                Plu = receiptPosition.Plu,
                Quantity = receiptPosition.Quantity,
                UnitPrice = receiptPosition.UnitPrice,
                PositionValue = receiptPosition.PositionValue,
                DiscountValue = receiptPosition.DiscountValue,
                IsAgeRestrictedArticle = receiptPosition.Article.MinimumCustomerAge > 0,
                IsWeightedArticle = receiptPosition.IsWeightedOrValuePosition,
                IsLightArticle = receiptPosition.Article.IsLightArticle
            };
        }

        private SerializableCommand CreateSerializableCommand(IRemotelyExecutableAttendantCommandCreator commandProvider) {
            var scoUrl = new Uri(string.Format("http://{0}:{1}", this.GetLocalMachineIpAddress(), configuration.Port));
            var baseUri = new Uri(scoUrl, RemoteManagementConfiguration.Instance.UriPath);
            var relativeUri = new Uri("commands/command/" + commandProvider.CommandId, UriKind.Relative);
            var commandUri = new Uri(baseUri, relativeUri);

            return new SerializableCommand {
                Id = commandProvider.CommandId,
                Type = commandProvider.CommandType,
                Description = commandProvider.CommandDescription,
                HRef = commandUri.ToString()
            };
        }

        /// <summary>
        /// The message text comes from GetText(null). Only the alert's type, text and time are
        /// copied.
        /// </summary>
        private SerializableAlert CreateSerializableAlert(Alert alert) {
            return new SerializableAlert() {
                Type = alert.Type,
                Message = alert.Message.GetText(null),
                Time = alert.Time,
            };
        }

        private string GetLocalMachineIpAddress() {
            // The host is resolved on first use and then reused for the lifetime of this builder.
            if (!string.IsNullOrEmpty(this.localMachineIpAddress)) {
                return this.localMachineIpAddress;
            }
            try {
                // A configured RemoteCommandExecutionHost takes precedence. Otherwise the first
                // IPv4 address of the local host entry is used. If there is no IPv4 address, First
                // throws, and a failing DNS lookup also throws. In both cases the catch falls back
                // to localhost.
                this.localMachineIpAddress = !string.IsNullOrEmpty(RemoteManagementConfiguration.Instance.RemoteCommandExecutionHost) ? RemoteManagementConfiguration.Instance.RemoteCommandExecutionHost : Dns.GetHostEntry(Dns.GetHostName()).AddressList.First(address => address.AddressFamily == AddressFamily.InterNetwork).ToString();
            } catch (Exception) {
                this.localMachineIpAddress = "localhost";
            }
            return this.localMachineIpAddress;
        }
    }
}
