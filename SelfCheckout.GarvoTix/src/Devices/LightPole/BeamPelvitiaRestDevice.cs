/*
 * Drives a light pole through a REST service. Public calls update a local record of the lit
 * colours, fold it into one combined colour, and queue a GET request instead of sending it. A
 * single background task started in the constructor takes requests from the blocking queue in FIFO
 * order and sends each one, retrying and reporting failures but never throwing them back to
 * callers. Dispose closes the queue, and that loop ends after the remaining requests are sent.
 * Init fills the configuration from a node.
 */
namespace SelfCheckout.GarvoTix.Devices.LightPole
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Net;
    using System.Threading.Tasks;

    using Core.Configuration;
    using Core.Plugins;
    using Core.Types;

    using log4net;

    using RestSharp;
    using RestSharp.Serialization.Json;

    using SelfCheckout.Base.Interfaces;
    using SelfCheckout.Devices.Interfaces.Beams;
    using SelfCheckout.GarvoTix.Configurations;
    using SelfCheckout.Tools;
    using SelfCheckout.Tools.Communication;
    using SelfCheckout.Tools.ErrorHandlers;

    internal class BeamPelvitiaRestDevice : IBeam
    {
        /// <summary>
        /// Read whenever a request is built or sent, so the device name, URL, timeout and try count
        /// in use are whatever it holds at that moment.
        /// </summary>
        private readonly LightPoleConfiguration configuration;

        /// <summary>
        /// Every failed send attempt is reported here, and the sink passes the message to
        /// logger.Error.
        /// </summary>
        private readonly RepetitionActionSink restErrorSink;

        /// <summary>
        /// Changed only on the threads that call TurnOn, Blink and TurnOff; the sending task sees
        /// only the finished requests.
        /// </summary>
        private readonly StateHolder stateHolder = new StateHolder();

        /// <summary>
        /// Public methods add requests on the caller's thread and the background task consumes
        /// them, so commands reach the device in the order they were issued.
        /// </summary>
        private readonly BlockingCollection<IRestRequest> requests = new BlockingCollection<IRestRequest>();

        private readonly ILog logger = LogManager.GetLogger(typeof(BeamPelvitiaRestDevice));

        public BeamPelvitiaRestDevice([NotNull] LightPoleConfiguration configuration)
        {
            this.configuration = configuration;
            this.restErrorSink = new RepetitionActionSink(message => this.logger.Error(message));
            // GetConsumingEnumerable blocks while the queue is empty. It ends only after
            // CompleteAdding has been called and every queued request has been taken.
            Task.Factory.StartNew(
                () =>
                {
                    foreach (var request in requests.GetConsumingEnumerable())
                    {
                        Execute<OperationResponse>(request);
                    }
                });
        }

        public void Dispose()
        {
            // Requests already queued are still sent. BlockingCollection throws
            // InvalidOperationException for any Add after this, so TurnOn, Blink or TurnOff called
            // after Dispose throw.
            requests.CompleteAdding();
        }

        public void Init(Node node)
        {
            Autoconf.Assemble(this.configuration, node);
        }

        /// <summary>
        /// Adds the colour to the lit set and sends the whole combination, not just the new colour.
        /// For example, turning on Green while Red is lit sends GreenAndRed (5) with blinking None
        /// (0).
        /// </summary>
        public void TurnOn(BeamColor beamColor)
        {
            this.stateHolder.Enable(beamColor);
            this.TurnOn(
                this.stateHolder.GetStateAsPelvitiaBeamColor(),
                PelvitiaBeamBlinkingPattern.None);
        }

        /// <summary>
        /// Works like TurnOn but sends blinking Pattern1 (1). The pattern applies to the whole
        /// combined colour, so colours that were already lit blink too.
        /// </summary>
        public void Blink(BeamColor beamColor, int blinkingTimeInMilliseconds)
        {
            this.stateHolder.Enable(beamColor);
            this.TurnOn(
                this.stateHolder.GetStateAsPelvitiaBeamColor(),
                PelvitiaBeamBlinkingPattern.Pattern1);
        }

        /// <summary>
        /// Removes the colour, queues SwitchOff, then queues SwitchOn for what remains, in that
        /// order. When nothing is left, the second request carries colour None (0).
        /// </summary>
        public void TurnOff(BeamColor beamColor)
        {
            this.stateHolder.Disable(beamColor);
            this.TurnOff();
            this.TurnOn(
                this.stateHolder.GetStateAsPelvitiaBeamColor(),
                PelvitiaBeamBlinkingPattern.None);
        }

        private void TurnOn(PelvitiaBeamColor beamColor, PelvitiaBeamBlinkingPattern blinkingPattern)
        {
            // The colour and pattern go into the path as their enum integers, and the last segment
            // is always 0. With Red and Yellow lit and no blinking, the path is
            // SwitchOn/{deviceName}/3/0/0.
            var request = new RestRequest("SwitchOn/{deviceName}/{color}/{blinking}/0", Method.GET);

            request.AddParameter("deviceName", this.configuration.DeviceName, ParameterType.UrlSegment);
            request.AddParameter("color", (int)beamColor, ParameterType.UrlSegment);
            request.AddParameter("blinking", (int)blinkingPattern, ParameterType.UrlSegment);
            request.AddParameter("messageid", this.CreateMessageId(), ParameterType.QueryString);

            this.requests.Add(request);
        }

        private void TurnOff()
        {
            var request = new RestRequest("SwitchOff/{deviceName}", Method.GET);

            request.AddParameter("deviceName", this.configuration.DeviceName, ParameterType.UrlSegment);
            request.AddParameter("messageid", this.CreateMessageId(), ParameterType.QueryString);

            this.requests.Add(request);
        }

        /// <summary>
        /// Runs only on the background task. A new client on each call picks up the current
        /// configuration. The loop makes at most RestServiceConnectionTries + 1 attempts because of
        /// &lt;=, and it stops early only on HTTP 200. With 2 tries, up to three sends happen.
        /// Every failure goes to the error sink and none is thrown, so the consumer loop continues.
        /// </summary>
        private void Execute<T>(IRestRequest request)
            where T : OperationResponse, new()
        {
            var client = new RestClient(this.configuration.RestServiceUrl);
            client.ClearHandlers();
            // RestSharp counts this timeout in milliseconds, and it applies to each attempt
            // separately.
            client.Timeout = this.configuration.TimeoutToCheckForResponse;
            // Only a JSON handler is registered after the defaults are cleared, so the reply is
            // deserialized into T only for that content type.
            client.AddHandler("application/json", new JsonDeserializer());

            var numberOfTries = this.configuration.RestServiceConnectionTries;
            for (var i = 0; i <= numberOfTries; i++)
            {
                try
                {
                    var response = client.Execute<T>(request);
                    this.logger.DebugFormat("\nREQUEST: {0}\nRESPONSE: {1}", client.BuildUri(response.Request), response.Content);
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        break;
                    }

                    // RestSharp stores transport and deserialization errors in ErrorException. The
                    // error is reported and the request is sent again.
                    if (response.ErrorException != null)
                    {
                        this.restErrorSink.Execute($"Rest error for address: '{this.configuration.RestServiceUrl}/{client.BuildUri(request)}' because {response.ErrorException.Message}");
                        continue;
                    }

                    // The body of a 500 reply is read as InternalExceptionData for its message,
                    // and then the request is retried.
                    if (response.StatusCode == HttpStatusCode.InternalServerError)
                    {
                        var status = new JsonDeserializer().Deserialize<InternalExceptionData>(response);
                        this.restErrorSink.Execute($"Rest error: {status.Message}");
                        continue;
                    }

                    // Any other status is reported and, reaching the end of the loop body, retried
                    // as well.
                    this.restErrorSink.Execute($"Status code {response.StatusCode} is not supported");
                }
                catch (Exception e)
                {
                    var logMessage = $"\nREQUEST: {client.BuildUri(request)}\nERROR: {e.Message}";
                    this.logger.Debug(logMessage);
                    this.restErrorSink.Execute($"Rest error: {e.Message}");
                }
            }
        }

        /// <summary>
        /// The id is attached when the request is built, so every retry of one request in Execute
        /// carries the same id.
        /// </summary>
        private string CreateMessageId()
        {
            return Guid.NewGuid().ToString();
        }

        // ReSharper disable once ClassNeverInstantiated.Local
        private class OperationResponse
        {
            /// <summary>
            /// Apart from Unknown (0), each value is a separate bit: 1, 2, 4, 8, 16. OperationState
            /// holds the raw int as the service returned it.
            /// </summary>
            public enum OperationStateType
            {
                Unknown = 0,
                Failed = 1,
                NotSupported = 2,
                PartiallySuccess = 4,
                InProgress = 8,
                Success = 16
            }

            public int OperationState { get; set; }

            public List<OperationError> Errors { get; set; }

            // ReSharper disable once ClassNeverInstantiated.Local
            public class OperationError
            {
                public int ErrorCode { get; set; }

                public string ErrorText { get; set; }

                public string ExtendedError { get; set; }
            }
        }

        /// <summary>
        /// Keeps one flag for each single colour: Red, Yellow and Green. Combined BeamColors are
        /// split into their parts when stored, and GetStateAsPelvitiaBeamColor folds the flags back
        /// into one PelvitiaBeamColor.
        /// </summary>
        private class StateHolder
        {
            private readonly Dictionary<PelvitiaBeamColor, bool> state = new Dictionary<PelvitiaBeamColor, bool>();

            public void Enable(BeamColor beamColor)
            {
                var pelvitiaBeamColor = GetPelvitiaBeamColor(beamColor);

                Update(pelvitiaBeamColor, true);
            }

            public void Disable(BeamColor beamColor)
            {
                var pelvitiaBeamColor = GetPelvitiaBeamColor(beamColor);

                Update(pelvitiaBeamColor, false);
            }

            /// <summary>
            /// Folds the flags in the order Red, Yellow, Green, and a colour never stored counts as
            /// off. Red with Green goes Red, then GreenAndRed. All three go Red, then RedAndYellow,
            /// then All. No lit colour gives None.
            /// </summary>
            public PelvitiaBeamColor GetStateAsPelvitiaBeamColor()
            {
                var returnValue = PelvitiaBeamColor.None;

                if (state.ContainsKey(PelvitiaBeamColor.Red) && state[PelvitiaBeamColor.Red])
                {
                    returnValue = PelvitiaBeamColor.Red;
                }

                if (state.ContainsKey(PelvitiaBeamColor.Yellow) && state[PelvitiaBeamColor.Yellow])
                {
                    // Yellow alongside Red becomes RedAndYellow; without Red it stays Yellow.
                    returnValue = returnValue == PelvitiaBeamColor.Red ? PelvitiaBeamColor.RedAndYellow : PelvitiaBeamColor.Yellow;
                }

                if (state.ContainsKey(PelvitiaBeamColor.Green) && state[PelvitiaBeamColor.Green])
                {
                    switch (returnValue)
                    {
                        case PelvitiaBeamColor.Red:
                            returnValue = PelvitiaBeamColor.GreenAndRed;
                            break;

                        case PelvitiaBeamColor.Yellow:
                            returnValue = PelvitiaBeamColor.GreenAndYellow;
                            break;

                        case PelvitiaBeamColor.RedAndYellow:
                            returnValue = PelvitiaBeamColor.All;
                            break;

                        // Reached when returnValue is still None, so a lit Green on its own gives
                        // Green.
                        default:
                            returnValue = PelvitiaBeamColor.Green;
                            break;
                    }
                }

                return returnValue;
            }

            /// <summary>
            /// GreenAndRed and All are expanded into single colours so the flags stay per colour.
            /// Any other value is stored under its own key. That includes None from an unmapped
            /// BeamColor, which the folding never reads, so such a colour changes nothing that is
            /// sent.
            /// </summary>
            private void Update(PelvitiaBeamColor beamColor, bool newValue)
            {
                if (beamColor == PelvitiaBeamColor.GreenAndRed)
                {
                    this.InternalUpdate(PelvitiaBeamColor.Green, newValue);
                    this.InternalUpdate(PelvitiaBeamColor.Red, newValue);
                    return;
                }

                if (beamColor != PelvitiaBeamColor.All)
                {
                    this.InternalUpdate(beamColor, newValue);
                    return;
                }

                this.InternalUpdate(PelvitiaBeamColor.Green, newValue);
                this.InternalUpdate(PelvitiaBeamColor.Yellow, newValue);
                this.InternalUpdate(PelvitiaBeamColor.Red, newValue);
            }

            /// <summary>
            /// The key is added the first time it is used and overwritten after that, so the
            /// dictionary never holds more than one entry per colour.
            /// </summary>
            private void InternalUpdate(PelvitiaBeamColor beamColor, bool newValue)
            {
                if (state.ContainsKey(beamColor))
                {
                    state[beamColor] = newValue;
                }
                else
                {
                    state.Add(beamColor, newValue);
                }
            }

            /// <summary>
            /// RedAndGreen maps to GreenAndRed, which Update then splits. Any BeamColor not listed
            /// here becomes None.
            /// </summary>
            private PelvitiaBeamColor GetPelvitiaBeamColor(BeamColor color)
            {
                switch (color)
                {
                    case BeamColor.RedAndGreen:
                        return PelvitiaBeamColor.GreenAndRed;
                    case BeamColor.Green:
                        return PelvitiaBeamColor.Green;
                    case BeamColor.Yellow:
                        return PelvitiaBeamColor.Yellow;
                    case BeamColor.Red:
                        return PelvitiaBeamColor.Red;
                    default:
                        return PelvitiaBeamColor.None;
                }
            }
        }

        // ReSharper disable once ClassNeverInstantiated.Local
        private class Configuration
        {
            public string Provides { get; set; }

            public string ScoaadRestServiceUrl { get; set; }

            public int ScoaadRestServiceConnectionTries { get; set; }

            public int TimeoutToCheckForResponse { get; set; }
        }

        // ReSharper disable UnusedMember.Local
        // ReSharper disable InconsistentNaming
        // ReSharper disable IdentifierTypo
        private enum PelvitiaBeamColor
        {
            /// <summary>
            /// The value is cast to int for the URL, so declaration order is the value sent: None
            /// 0, Red 1, Yellow 2, RedAndYellow 3, Green 4, GreenAndRed 5, GreenAndYellow 6, All 7.
            /// Inserting or reordering members changes what the device receives.
            /// </summary>
            None,
            Red,
            Yellow,
            RedAndYellow,
            Green,
            GreenAndRed,
            GreenAndYellow,
            All,
        }

        private enum PelvitiaBeamBlinkingPattern
        {
            /// <summary>
            /// The value is cast to int for the URL as well. This class only ever sends None (0)
            /// and Pattern1 (1).
            /// </summary>
            None,
            Pattern1,
            Pattern2,
            Pattern3,
            Pattern4,
        }

        private enum PelvitiaBeamAlarmPattern
        {
            None,
            Pattern1,
            Pattern2,
            Pattern3,
            Pattern4,
        }

        // ReSharper restore UnusedMember.Local
        // ReSharper restore InconsistentNaming
        // ReSharper restore IdentifierTypo
    }
}
