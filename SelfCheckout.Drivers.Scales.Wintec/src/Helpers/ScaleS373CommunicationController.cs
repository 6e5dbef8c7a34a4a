/*
 * Turns the incoming stream of scale response packets into blocking calls for weighing, taring and
 * updating settings. Packets enter through SignalScaleResponsePacket into one Subject, and their
 * text form is relayed to every observer of this object. Each GetWeight or ExecuteCommand call
 * attaches its own temporary pipeline to that Subject and maps packets to private ScaleRead types.
 * It then blocks the calling thread until a result, an error or a timeout arrives. The Subject
 * keeps no history, so only packets signalled after a call has subscribed can answer that call.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using CashRegister.Base.Interfaces;
using Core.LowLevelTools;
using Core.Multithreading;
using Core.Types;
using log4net;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.Devices.Interfaces;
using SelfCheckout.Devices.Interfaces.Scales;
using SelfCheckout.Drivers.Scales.Wintec.Commands;
using SelfCheckout.Drivers.Scales.Wintec.Entities;
using SelfCheckout.Drivers.Scales.Wintec.ResponsePackets;

namespace SelfCheckout.Drivers.Scales.Wintec.Helpers {
    internal class ScaleS373CommunicationController : IAllowMonitoring, IObservable<string>, IDisposable {
        /// <summary>
        /// Hot source of every incoming packet. The string relay, the optional logger and each
        /// per-call pipeline subscribe here, and a packet is seen only by those subscribed when it
        /// arrives.
        /// </summary>
        private readonly Subject<ScaleResponsePacket> broadcaster = new Subject<ScaleResponsePacket>();
        private readonly Subject<string> strBroadcaster = new Subject<string>();
        private readonly IConcurrencyProvider concurrencyProvider;
        private readonly IScaleCommandProcessor commandProcessor;

        private readonly ScaleSettings settings;
        private readonly IDisposable loggingSubscription;

        public ScaleS373CommunicationController([NotNull]IConcurrencyProvider concurrencyProvider, [NotNull]IScaleCommandProcessor commandProcessor, [NotNull]ScaleSettings settings, bool isCommandsProcessingSynchronous) {
            this.concurrencyProvider = concurrencyProvider;
            this.commandProcessor = commandProcessor;
            this.settings = settings;

            if (isCommandsProcessingSynchronous) {
                // Only in synchronous mode are responses logged. Consecutive packets with
                // identical text are skipped, so a scale repeating the same reading does not flood
                // the log.
                loggingSubscription = broadcaster.DistinctUntilChanged(rp => rp.ToString()).Subscribe(rp => LoggingHelper.GetLogger().Info($"Response packet: {rp}"));
            }

            // Relays each packet's text to outside observers. This subscription is not stored, so
            // Dispose does not end it.
            broadcaster.Subscribe(x => strBroadcaster.OnNext(x.ToString()));
        }

        public void Dispose() {
            // Only the optional logging subscription is released; neither Subject is completed
            // here.
            loggingSubscription?.Dispose();
        }

        public void SignalScaleResponsePacket([NotNull]ScaleResponsePacket packet) {
            broadcaster.OnNext(packet);
        }

        public int GetWeight() {
            return GetWeight(wr => wr.NetWeight);
        }

        /// <summary>
        /// Tares in three blocking steps. First a stable gross reading (net plus tare) is taken.
        /// That value is sent as the new tare through YTARE. Then a second stable reading supplies
        /// the tare the scale now reports. Any failed step throws ScaleException.
        /// </summary>
        public int Tare() {
            var realWeight = GetWeight(wr => wr.NetWeight + wr.TareWeight);

            var result = ExecuteCommand(() => commandProcessor.Tare(realWeight));
            if (!result.Success) {
                throw new ScaleException(result.ErrorCode);
            }

            return GetWeight(wr => wr.TareWeight);
        }

        public void ResumeSendingWeights() {
            commandProcessor.ResumeSendingWeights();
        }

        public void UpdateSettings([NotNull]ScaleSettings inSettings) {
            var result = ExecuteCommand(() => commandProcessor.WriteScaleSettings(inSettings));
            if (!result.Success) {
                throw new ScaleException(result.ErrorCode);
            }
        }

        public void SendDirectCommand(string command) {
            commandProcessor.SendDirectCommand(command);
        }

        public IDisposable Subscribe(IObserver<string> observer) {
            return strBroadcaster.Subscribe(observer);
        }

        /// <summary>
        /// Blocks until the first of three sources wins the Amb race. A stable weight is passed on
        /// at once. An unstable, unknown or overloaded read only comes out at a ReadTimeout
        /// sampling tick, so a stable weight arriving first still wins. Otherwise the cancel value
        /// comes out at 1.1 × ReadTimeout. With ReadTimeout 1000, only a bad read seen before the
        /// 1000 ms tick can beat the cancel at 1100 ms.
        /// </summary>
        private int GetWeight(Func<WeightRead, Decimal> weightProvider) {
            var resultAwaiter = new BlockingQueue<GetWeightResult>();


            var obs = broadcaster.DistinctUntilChanged(rp => rp.ToString()).Select(Transform);

            var weight = obs.Where(sr => sr is WeightRead && ((WeightRead) sr).IsReadStable).Cast<WeightRead>()
                .Select(wr => new GetWeightResult((int)Decimal3.ConvertWithRoundingDown(weightProvider(wr) * settings.WeightConversionRatio).ToDBStorageType()));

            var over = obs.Where(sr => sr is OverloadRead).Select(wr => new GetWeightResult(ScaleErrorCode.Overload));
            var unknown = obs.Where(sr => sr is UnknownRead).Select(wr => new GetWeightResult(ScaleErrorCode.ScaleMalfunction));
            var unstable = obs.Where(sr => sr is WeightRead && !((WeightRead) sr).IsReadStable).Select(wr => new GetWeightResult(ScaleErrorCode.TimeoutStableRead));

            // Observable.Return emits immediately, but Sample holds the value until its first
            // tick, which turns it into the timeout result.
            var cancel = Observable.Return(new GetWeightResult(ScaleErrorCode.WeightReadCancelled));

            // An error inside the pipeline becomes DeviceCommunicationFailure, so Get does not
            // stay blocked.
            var subscription = Observable.Amb(weight, unstable.Merge(unknown).Merge(over).Sample(TimeSpan.FromMilliseconds(settings.ReadTimeout), concurrencyProvider.ShortPeriodOperationsScheduler), cancel.Sample(TimeSpan.FromMilliseconds(settings.ReadTimeout * 1.1), concurrencyProvider.ShortPeriodOperationsScheduler)).Subscribe(gwr => resultAwaiter.Put(gwr), e => resultAwaiter.Put(new GetWeightResult(ScaleErrorCode.DeviceCommunicationFailure)));
            var res = resultAwaiter.Get();
            // Disposing after the result stops the sampling timers and detaches from the
            // broadcaster, so a finished call no longer receives packets.
            subscription.Dispose();

            if (!res.Success) {
                throw new ScaleException(res.ErrorCode);
            }

            return res.NetWeight;
        }

        /// <summary>
        /// Invalid packets become UnknownRead before any type check. A packet that is neither a
        /// weight nor a command response is handled as a settings response.
        /// </summary>
        private ScaleRead Transform([NotNull]ScaleResponsePacket packet) {
            if (!packet.IsValid()) {
                return new UnknownRead(packet.ToString());
            }

            var wrp = packet as WeightResponsePacket;
            if (wrp != null) {
                return Transform(wrp);
            }

            var crp = packet as CommandResponsePacket;
            if (crp != null) {
                return Transform(crp);
            }

            return Transform(packet as SettingsResponsePacket);
        }

        private ScaleRead Transform(CommandResponsePacket packet) {
            return new CommandResponseRead(packet.GetSuccess());
        }

        private ScaleRead Transform(SettingsResponsePacket packet) {
            return new SettingsRead();
        }

        private ScaleRead Transform(WeightResponsePacket packet) {
            var stable = (packet.GetConditionFlags() & WeightResponsePacket.ScaleConditionFlags.WeightStable) != 0;
            // Overload is checked before stability, so an overloaded packet never yields a weight
            // even if its stable flag is set.
            if (packet.IsOverloaded()) {
                return new OverloadRead(packet.ToString());
            }
            return new WeightRead(packet.GetNetWeight(), packet.GetTareWeight(), stable);
        }

        private CommandExecutionResult ExecuteCommand(Action executor) {
            var resultAwaiter = new BlockingQueue<CommandExecutionResult>();
        
            var obs = broadcaster.DistinctUntilChanged(rp => rp.ToString()).Select(Transform);
        
            var commandResults = obs.Where(sr => sr is CommandResponseRead).Cast<CommandResponseRead>().Select(crr => crr.IsSuccess? new CommandExecutionResult() : new CommandExecutionResult(ScaleErrorCode.DeviceCommunicationFailure));
            var unknown = obs.Where(sr => sr is UnknownRead).Select(wr => new CommandExecutionResult(ScaleErrorCode.ScaleMalfunction));
            
            var cancel = Observable.Return(new CommandExecutionResult(ScaleErrorCode.WeightReadCancelled));
        
            // Same race as GetWeight but without a weight stream. A command acknowledgement wins
            // at once, mapping a negative one to DeviceCommunicationFailure. An unknown packet can
            // only win at a ReadTimeout tick. Otherwise WeightReadCancelled arrives at 1.1 ×
            // ReadTimeout.
            var subscription = Observable.Amb(commandResults, unknown.Sample(TimeSpan.FromMilliseconds(settings.ReadTimeout), concurrencyProvider.ShortPeriodOperationsScheduler), cancel.Sample(TimeSpan.FromMilliseconds(settings.ReadTimeout * 1.1), concurrencyProvider.ShortPeriodOperationsScheduler)).Subscribe(tr => resultAwaiter.Put(tr), e => resultAwaiter.Put(new CommandExecutionResult(ScaleErrorCode.DeviceCommunicationFailure)));
            // The command is sent only after subscribing, so a quick reply is not lost on the
            // history-less Subject.
            executor();
            var res = resultAwaiter.Get();
            subscription.Dispose();
        
            return res;
        }

        private abstract class ScaleRead {
            /// <summary>
            /// Set when the read object is built in Transform, not when the scale measured the
            /// weight.
            /// </summary>
            public DateTime ReadTime { get; } = DateTime.Now;
        }

        private class UnknownRead : ScaleRead {
            public UnknownRead([NotNull]string scaleResponse) {
                ScaleResponse = scaleResponse;
            }

            public string ScaleResponse { get; }

            public override string ToString() {
                return GetType().Name ?? "";
            }
        }

        private class OverloadRead : ScaleRead {
            public OverloadRead([NotNull]string scaleResponse) {
                ScaleResponse = scaleResponse;
            }

            public string ScaleResponse { get; }

            public override string ToString() {
                return GetType().Name ?? "";
            }
        }

        private class SettingsRead : ScaleRead {
        }

        private class CommandResponseRead : ScaleRead {
            public CommandResponseRead(bool isSuccess) {
                IsSuccess = isSuccess;
            }

            public bool IsSuccess { get; }

            public override string ToString() {
                return $"{GetType().Name} - IsSuccess: {IsSuccess}";
            }
        }

        /// <summary>
        /// IsReadStable decides whether GetWeight accepts this read as a result or treats it as a
        /// TimeoutStableRead error.
        /// </summary>
        private class WeightRead : ScaleRead {
            public WeightRead(decimal netWeight, decimal tareWeight, bool isReadStable) {
                NetWeight = netWeight;
                TareWeight = tareWeight;
                IsReadStable = isReadStable;
            }

            public bool IsReadStable { get; }
            public decimal NetWeight { get; }
            public decimal TareWeight { get; }

            public override string ToString() {
                return $"{GetType().Name} - IsReadStable: {IsReadStable}; net weight: {NetWeight}; tare weight: {TareWeight}";
            }
        }
    }
}
