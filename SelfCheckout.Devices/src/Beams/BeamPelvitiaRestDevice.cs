/*
 * Drives a signal light through a REST service. Each TurnOn, Blink or TurnOff updates a local
 * record of which of red, yellow and green are lit, turns that combination into one colour code
 * and queues a GET request. A background task started in the constructor takes queued requests in
 * order and executes them. It retries failures up to the configured count and logs errors through
 * a repetition sink; callers never wait for or see a result. Init must run before the worker
 * executes a request, because the service address, device name, tries and timeout come from
 * configuration. Dispose closes the queue so that the worker drains it and stops.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using log4net;
using Autofac;
using Core.Configuration.Memory;
using Core.Plugins;
using RestSharp;
using RestSharp.Deserializers;
using RestSharp.Serialization.Json;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.Devices.Interfaces;
using SelfCheckout.Devices.Interfaces.Beams;
using SelfCheckout.Tools.Communication;
using SelfCheckout.Tools.ErrorHandlers;

namespace SelfCheckout.Devices.Beams
{
    internal class BeamPelvitiaRestDevice : IBeam
    {
        /// <summary>
        /// Thrown exceptions and failed responses from Execute all report through this sink, which
        /// ends in logger.Error.
        /// </summary>
        private readonly RepetitionActionSink restErrorSink;

        private readonly Configuration configuration = new Configuration();
        /// <summary>
        /// Lit colours are kept here because every request sends the full combination rather than a
        /// single change.
        /// </summary>
        private readonly StateHolder stateHolder = new StateHolder();

        /// <summary>
        /// The public methods add requests here and the one worker task takes them in arrival
        /// order, so changes reach the service in the order they were made.
        /// </summary>
        private readonly BlockingCollection<IRestRequest> requests = new BlockingCollection<IRestRequest>();

        readonly ILog logger = LogManager.GetLogger(typeof (BeamPelvitiaRestDevice));

        public BeamPelvitiaRestDevice()
        {
            restErrorSink = new RepetitionActionSink(message => logger.Error(message));

            // GetConsumingEnumerable blocks while the queue is empty and ends once CompleteAdding
            // has been called and the queue is drained.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    foreach (var request in requests.GetConsumingEnumerable())
                    {
                        Execute<OperationResponse>(request);
                    }
                });
        }

        public void Dispose()
        {
            // Requests already queued are still sent, but a later TurnOn, Blink or TurnOff throws
            // from Add, since the collection no longer accepts items.
            requests.CompleteAdding();
        }

        public void Init(Core.Configuration.Node node)
        {
            // This must run before the worker executes the first request, because Execute and the
            // URL builders read configuration each time.
            Autoconf.Assemble(configuration, node);
        }

        public void TurnOn(BeamColor beamColor)
        {
            stateHolder.Enable(beamColor);
            // The whole state is sent. For example, enabling Green while Red is lit sends
            // GreenAndRed (5) with no blinking.
            TurnOn(stateHolder.GetStateAsPelvitiaBeamColor(), PelvitiaBeamBlinkingPattern.None);
        }

        public void Blink(BeamColor beamColor, int blinkingTimeInMilliseconds)
        {
            stateHolder.Enable(beamColor);
            // The blinking pattern goes with the combined colour, not only the newly enabled one,
            // and is always Pattern1.
            TurnOn(stateHolder.GetStateAsPelvitiaBeamColor(), PelvitiaBeamBlinkingPattern.Pattern1);
        }

        public void TurnOff(BeamColor beamColor)
        {
            stateHolder.Disable(beamColor);
            // SwitchOff is queued first, then SwitchOn re-lights what is still on. With red and
            // green lit, TurnOff(Red) sends SwitchOff and then SwitchOn with Green (4). When
            // nothing remains, SwitchOn carries None (0).
            TurnOff();
            TurnOn(stateHolder.GetStateAsPelvitiaBeamColor(), PelvitiaBeamBlinkingPattern.None);
        }

        private void TurnOn(PelvitiaBeamColor beamColor, PelvitiaBeamBlinkingPattern blinkingPattern)
        {
            var restRequest = new RestRequest("SwitchOn/{deviceName}/{color}/{blinking}/0", Method.GET);
            restRequest.AddParameter("deviceName", configuration.Provides, ParameterType.UrlSegment);
            restRequest.AddParameter("color", (int)beamColor, ParameterType.UrlSegment);
            restRequest.AddParameter("blinking", (int)blinkingPattern, ParameterType.UrlSegment);
            // Every request gets a fresh GUID as its messageid query parameter.
            restRequest.AddParameter("messageid", CreateMessageId(), ParameterType.QueryString);

            requests.Add(restRequest);
        }

        private void TurnOff()
        {
            var restRequest = new RestRequest("SwitchOff/{deviceName}", Method.GET);
            restRequest.AddParameter("deviceName", configuration.Provides, ParameterType.UrlSegment);
            restRequest.AddParameter("messageid", CreateMessageId(), ParameterType.QueryString);

            requests.Add(restRequest);
        }
        
        private void Execute<T>(IRestRequest request) where T : OperationResponse, new()
        {
            // A new client is built for each request, so the configuration is read at execution
            // time rather than when the request is queued.
            var restClient = new RestClient(configuration.ScoaadRestServiceUrl);
            restClient.ClearHandlers();
            restClient.Timeout = configuration.TimeoutToCheckForResponse;
            restClient.AddHandler("application/json", new JsonDeserializer());

            // The loop runs while counter is at most tries, so a request is attempted up to tries
            // plus one times. For example, tries 2 allows three attempts, after which the request
            // is dropped. A negative value means the request is never sent.
            var tryCounter = configuration.ScoaadRestServiceConnectionTries;
            var counter = 0;

            while (counter <= tryCounter)
            {
                try
                {
                    var response = restClient.Execute<T>(request);
                    logger.Debug(string.Format("\nREQUEST: {0}\nRESPONSE: {1}", restClient.BuildUri(response.Request), response.Content));

                    // Only 200 ends the loop; the deserialized body is not examined.
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        break;
                    }

                    // RestSharp reports transport failures such as timeouts or refused connections
                    // in ErrorException instead of throwing.
                    if (response.ErrorException != null)
                    {
                        restErrorSink.Execute(string.Format("Rest error for address: '{0}/{1}' because {2}", configuration.ScoaadRestServiceUrl, restClient.BuildUri(request), response.ErrorException.Message));
                        ++counter;
                    }
                    else if (response.StatusCode == HttpStatusCode.InternalServerError) // 500
                    {
                        // The body of a 500 response is parsed as InternalExceptionData so that
                        // the service's message is logged.
                        var internalServerException = new JsonDeserializer().Deserialize<InternalExceptionData>(response);
                        restErrorSink.Execute(string.Format("Rest error: {0}", internalServerException.Message));
                        ++counter;
                    }
                    else
                    {
                        restErrorSink.Execute(string.Format("Status code {0} is not supported", response.StatusCode));
                        ++counter;
                    }
                }
                catch (Exception ex)
                {
                    // An exception thrown during an attempt also counts as one failed try.
                    var logMessage =  string.Format("\nREQUEST: {0}\nERROR: {1}", restClient.BuildUri(request), ex.Message);
                    logger.Debug(logMessage);
                    restErrorSink.Execute(string.Format("Rest error: {0}", ex.Message));
                    ++counter;
                }
            }
        }

        private string CreateMessageId()
        {
            return Guid.NewGuid().ToString();
        }

        private class OperationResponse
        {
            public int OperationState { get; set; }
            public List<OperationError> Errors { get; set; }

            public class OperationError
            {
                public int ErrorCode { get; set; }
                public string ErrorText { get; set; }
                public string ExtendedError { get; set; }
            }

            public enum OperationStateType
            {
                Unknown = 0,
                Failed = 1,
                NotSupported = 2,
                PartiallySuccess = 4,
                InProgress = 8,
                Success = 16
            }
        }

        private class StateHolder
        {
            readonly Dictionary<PelvitiaBeamColor, bool> state = new Dictionary<PelvitiaBeamColor, bool>();

            public void Enable(BeamColor beamColor)
            {
                var color = GetPelvitiaBeamColor(beamColor);
                Update(color, true);
            }

            public void Disable(BeamColor beamColor)
            {
                var color = GetPelvitiaBeamColor(beamColor);
                Update(color, false);
            }

            /// <summary>
            /// Red is checked first, then yellow, then green, and each step moves to the
            /// combination that includes what came before. For example, red and green lit without
            /// yellow goes from Red to GreenAndRed, and all three give All.
            /// </summary>
            public PelvitiaBeamColor GetStateAsPelvitiaBeamColor()
            {
                var result = PelvitiaBeamColor.None;

                if (IsOn(PelvitiaBeamColor.Red))
                {
                    result = PelvitiaBeamColor.Red;
                }

                if (IsOn(PelvitiaBeamColor.Yellow))
                {
                    result = result == PelvitiaBeamColor.Red ? PelvitiaBeamColor.RedAndYellow : PelvitiaBeamColor.Yellow;
                }

                if (IsOn(PelvitiaBeamColor.Green))
                {
                    switch (result)
                    {
                        case PelvitiaBeamColor.Red:
                            result = PelvitiaBeamColor.GreenAndRed;
                            break;
                        case PelvitiaBeamColor.Yellow:
                            result = PelvitiaBeamColor.GreenAndYellow;
                            break;
                        case PelvitiaBeamColor.RedAndYellow:
                            result = PelvitiaBeamColor.All;
                            break;
                        default:
                            result = PelvitiaBeamColor.Green;
                            break;
                    }
                }

                return result;
            }

            private void Update(PelvitiaBeamColor beamColor, bool newValue)
            {
                // BeamColor.All sets all three lamps, so TurnOff(All) clears the whole state.
                if (beamColor == PelvitiaBeamColor.All)
                {
                    InternalUpdate(PelvitiaBeamColor.Green, newValue);
                    InternalUpdate(PelvitiaBeamColor.Yellow, newValue);
                    InternalUpdate(PelvitiaBeamColor.Red, newValue);
                }
                else
                {
                    InternalUpdate(beamColor, newValue);
                }
            }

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

            private PelvitiaBeamColor GetPelvitiaBeamColor(BeamColor color)
            {
                switch (color)
                {
                    case BeamColor.All:
                        return PelvitiaBeamColor.All;
                    case BeamColor.Green:
                        return PelvitiaBeamColor.Green;
                    case BeamColor.Orange:
                        return PelvitiaBeamColor.Yellow;
                    case BeamColor.Red:
                        return PelvitiaBeamColor.Red;
                }
                // Any other BeamColor maps to None. Update then stores it under a key that IsOn
                // never reads, so the lit colours do not change.
                return PelvitiaBeamColor.None;
            }

            private bool IsOn(PelvitiaBeamColor beamColor)
            {
                // A colour that has never been set reads as off.
                return state.ContainsKey(beamColor) && state[beamColor];
            }
        }

        private class Configuration
        {
            /// <summary>
            /// The device name sent as the first URL segment of every request.
            /// </summary>
            public string Provides { get; set; }
            public string ScoaadRestServiceUrl { get; set; }
            /// <summary>
            /// The retry count; Execute shows how it maps to attempts.
            /// </summary>
            public int ScoaadRestServiceConnectionTries { get; set; }
            public int TimeoutToCheckForResponse { get; set; }
        }

        /// <summary>
        /// Declared in order from None 0 to All 7, each combination equals the sum of Red 1, Yellow
        /// 2 and Green 4. This int is what goes into the URL.
        /// </summary>
        private enum PelvitiaBeamColor
        {
            None,
            Red,
            Yellow,
            RedAndYellow,
            Green,
            GreenAndRed,
            GreenAndYellow,
            All
        }

        /// <summary>
        /// Cast to int for the blinking segment: None is 0 and Pattern1 is 1.
        /// </summary>
        private enum PelvitiaBeamBlinkingPattern
        {
            None,
            Pattern1,
            Pattern2,
            Pattern3,
            Pattern4
        }

        private enum PelvitiaBeamAlarmPattern
        {
            None,
            Pattern1,
            Pattern2,
            Pattern3,
            Pattern4
        }
    }
}
