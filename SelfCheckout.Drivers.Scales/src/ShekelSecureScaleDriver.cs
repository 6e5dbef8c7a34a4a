/*
 * Drives a serial-port security scale by sending short text commands and waiting for each reply,
 * then turning replies into weights, plate statuses, firmware text or operation results. Command
 * writes under a static lock and blocks on Monitor.Wait until Port_DataReceived or
 * Port_ErrorReceived stores a reply in pendingData and pulses, or until 3000 ms pass. Higher-level
 * operations hold a second static lock, BusyStateSyncObject, so one exchange runs at a time across
 * all driver instances. Opening the port through Open raises ConnectionOpened, which reads all
 * data, asks for the version and sets the filter; a failed filter sets isErrorState, so the next
 * weight read closes the device. Weight reads retry while the scale is busy, then optionally
 * compare successive readings until two differ by less than 5 units.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Text.RegularExpressions;
using System.Threading;
using CashRegister.Base.Interfaces;
using Core.Types;
using SelfCheckout.Drivers.Scales.ShekelSecurityScale;
using log4net;
using SelfCheckout.Devices.Interfaces.Scales;
using CommunicationResponse = SelfCheckout.Drivers.Scales.ShekelSecurityScale.CommunicationResponse;

namespace SelfCheckout.Drivers.Scales
{
    /// <summary>
    /// Driver for shekel safe scale.
    /// </summary>
    [UsedImplicitly]
    public class ShekelSecureScaleDriver : ISecurityScaleDriver, IShekelScaleCommunication
    {
        private readonly ILog log = LoggingHelper.GetLogger();

        /// <summary>
        /// Signalling this event ends any retry or stabilization wait at once and stops further
        /// attempts.
        /// </summary>
        private readonly AutoResetEvent hardwareInterruptEvent = new AutoResetEvent(false);

        /// <summary>
        /// Static, so all driver instances share one serial lock; Command waits on this object,
        /// which lets the port event handlers enter it and pulse.
        /// </summary>
        private static readonly object ComPortSyncObj = new object();

        private readonly string versionRequest = Convert.ToChar(0x1b).ToString() + "V";

        private readonly string readAllDataRequest = Convert.ToChar(0x1b).ToString() + "X";

        private readonly string reboot = Convert.ToChar(0x1b).ToString() + "R";

        private readonly Subject<string> strBroadcaster = new Subject<string>();

        /// <summary>
        /// Static and shared by all instances; it keeps a whole request/response exchange from
        /// interleaving with another.
        /// </summary>
        private static readonly object BusyStateSyncObject = new object();

        /// <summary>
        /// Written by the port event handlers and read by Command after it wakes; Command clears it
        /// before each write, so a stale reply is not returned.
        /// </summary>
        private ComPortData pendingData;

        private SerialPort port;

        private const string WeightPattern = @".*\x02(\d{3}\.\d{2})S{0,1}\x0d.*";

        private const string StatusPattern = @".*\x02\?(.)\x0d.*";

        private const string WeightRequest = "W";

        private const string ZeroScaleRequest = "Z";

        private const string StateRequest = "Q";

        /// <summary>
        /// Retry counters are fields, not locals, so recursive retries share them; the innermost
        /// call resets each one to zero.
        /// </summary>
        private int readWeightAttemptNumber;

        private int softZeroAttemptNumber;

        private int stabilizationAttemptNumber;

        /// <summary>
        /// Set when filter setup fails after the port opens; cleared only by CloseDevice.
        /// </summary>
        private bool isErrorState;

        /// <summary>
        /// Raised only from Open, not from the Port setter, so setup commands run the first time
        /// Open runs, for example from OpenDevice or from Write finding the port closed.
        /// </summary>
        private event EventHandler ConnectionOpened;

        #region ISecurityScaleDriver

        public ShekelSecureScaleSettings Settings { get; set; } = new ShekelSecureScaleSettings();

        /// <summary>
        /// Throws when the read fails; a read that succeeds with no weight, such as an interrupted
        /// read, gives 0.
        /// </summary>
        int ISecurityScaleDriver.GetWeight()
        {
            ReadWeightResult ret = ReadWeight();
            if (!ret.OperationSuccess)
            {
                throw new ScaleException(ScaleErrorCode.EnvironmentError);
            }

            return ret.Weight ?? 0;
        }

        /// <summary>
        /// Returns the weight read before zeroing; the result of that read is not checked, only the
        /// soft zero decides whether this throws.
        /// </summary>
        int ISecurityScaleDriver.Tare()
        {
            ReadWeightResult ret = ReadWeight();
            OperationResult softZeroRes = SoftZero();
            if (!softZeroRes.OperationSuccess)
            {
                throw new ScaleException(ScaleErrorCode.EnvironmentError, "Tare not succesful");
            }

            return ret.Weight ?? 0;
        }

        #endregion

        #region IDriver

        /// <summary>
        /// Closing goes through CloseDevice, so it takes the busy lock and clears the error flag
        /// before the event and port are disposed.
        /// </summary>
        public void Dispose()
        {
            CloseDevice();
            hardwareInterruptEvent?.Dispose();
            port?.Dispose();
        }

        #endregion

        #region IAllowDirectCommunication

        public void SendCommand(string command)
        {
            CommunicationResponse response = Command(command);
            // Replies are decoded with Encoding.Default; when no bytes came back, observers get
            // the status name instead.
            strBroadcaster.OnNext(response.Data != null ? System.Text.Encoding.Default.GetString(response.Data) : response.Status.ToString());
        }

        #endregion

        #region IAllowMonitoring

        /// <summary>
        /// Every string broadcast by the monitoring methods below reaches the observers subscribed
        /// here.
        /// </summary>
        public IDisposable Subscribe(IObserver<string> observer)
        {
            return strBroadcaster.Subscribe(observer);
        }

        #endregion

        public void GetWeight()
        {
            ReadWeightResult res = ReadWeight();
            string weightText = "";
            if (res.Weight != null)
            {
                // The weight is already converted by the settings ratio here; each error text is
                // appended after it, followed by a space.
                weightText = string.Format("{0}", res.Weight);
            }

            foreach (var error in res.Errors)
            {
                weightText = weightText + error.ErrorText + " ";
            }

            strBroadcaster.OnNext(weightText);
        }

        public void Tare()
        {
            ReadWeightResult res = ReadWeight();
            SoftZero();
            // Broadcasts the weight read before the soft zero; an empty string is sent when no
            // weight was read.
            strBroadcaster.OnNext(res.Weight.ToString());
        }

        public void Reboot()
        {
        }

        public void GetVersion()
        {
            GetFirmwareResult res = GetFirmware();
            strBroadcaster.OnNext(res.Firmware);
        }

        public void ReadAllData()
        {
            CommunicationResponse readAll = Command(readAllDataRequest);
            strBroadcaster.OnNext(readAll.Data != null ? System.Text.Encoding.Default.GetString(readAll.Data).Trim() : readAll.Status.ToString());
        }

        [UsedImplicitly]
        public SerialPort Port
        {
            get
            {
                return port;
            }

            set
            {
                port = value;

                // Read timeouts below 100 ms are raised to 100, because ReadInternal treats a
                // timeout as the end of a partial frame.
                if (port.ReadTimeout < 100)
                {
                    port.ReadTimeout = 100;
                }

                // The port is opened directly here, so ConnectionOpened is not raised; the
                // handlers are attached after opening.
                port.Open();
                port.DataReceived += Port_DataReceived;
                port.ErrorReceived += Port_ErrorReceived;

                Initialize();
            }
        }

        /// <summary>
        /// Initializes scale driver. Subscribes on events.
        /// </summary>
        public void Initialize()
        {
            // Each call adds the handler again, so every call to Initialize adds one more run of
            // the setup commands per Open.
            ConnectionOpened += CommunicationManager_ConnectionOpened;

            readWeightAttemptNumber = 0;
            softZeroAttemptNumber = 0;
        }

        public CommunicationResponse Write(string cmd)
        {
            if (port == null)
            {
                log.Error("COM port is not initialized");
                return new CommunicationResponse() { Status = CommunicationStatus.ImpossibleWrite };
            }

            lock (ComPortSyncObj)
            {
                // Reopening a closed port from here goes through Open, which sleeps 1 s and raises
                // ConnectionOpened.
                if (!port.IsOpen)
                {
                    CommunicationResponse openResult = Open();
                    if (openResult.Status != CommunicationStatus.Successful)
                    {
                        return openResult;
                    }
                }

                try
                {
                    log.Info("Write string command to com port: " + cmd);
                    // Only writes; any reply arrives through Port_DataReceived, so callers that
                    // need the reply use Command.
                    port.Write(cmd);

                    return new CommunicationResponse { Status = CommunicationStatus.Successful };
                }
                catch (Exception exception)
                {
                    log.Error($"Error during writing data to comport. Write data: {cmd},  error: {exception.InnerException ?? exception}");
                    return new CommunicationResponse() { Status = CommunicationStatus.ImpossibleWrite };
                }
            }
        }

        public CommunicationResponse Command(string cmd)
        {
            #region FromOriginalDriver
            // Timeout in milliseconds for the reply wait below.
            var timeout = 3000;

            lock (ComPortSyncObj)
            {
                pendingData = null;
                CommunicationResponse ret = Write(cmd);
                if (ret.Status == CommunicationStatus.Successful)
                {
                    // Monitor.Wait releases ComPortSyncObj while waiting, which lets the port
                    // event handlers lock it, store pendingData and pulse; it returns false when
                    // no pulse comes within the timeout.
                    var waitResult = Monitor.Wait(ComPortSyncObj, timeout);
                    if (waitResult)
                    {
                        if (pendingData != null)
                        {
                            ret = pendingData.Response;
                            if (ret.Status == CommunicationStatus.Successful)
                            {
                                log.Info("SendCommand: " + cmd + "; Result: " + System.Text.Encoding.Default.GetString(ret.Data));
                            }
                        }
                        else
                        {
                            // A pulse with no stored reply is reported as an empty read rather
                            // than a timeout.
                            ret = new CommunicationResponse { Status = CommunicationStatus.EmptyDataToRead };
                        }
                    }
                    else
                    {
                        // On timeout the successful write response is reused with its status
                        // replaced, so Data stays null.
                        ret.Status = CommunicationStatus.TimeoutError;
                        log.Error($"Timeout waiting response from COM port, Timeout: {timeout}");
                    }
                }

                return ret;
            }

            #endregion
        }

        public CommunicationResponse Open()
        {
            if (port == null)
            {
                log.Error("COM port is not initialized");
                return new CommunicationResponse() { Status = CommunicationStatus.ImpossibleOpen };
            }

            var ret = new CommunicationResponse();
            try
            {
                if (!port.IsOpen)
                {
                    port.Open();
                    // Gives the device 1 s after opening before any command is sent.
                    Thread.Sleep(1000);
                }
                ret.Status = CommunicationStatus.Successful;
                log.Info("The port " + port.PortName + " is opened successfully");
                // Raised after every successful call, also when the port was already open.
                ConnectionOpened?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception e)
            {
                log.Error($"Impossible to open port: {port.PortName}. Error:{e}");
                ret.Status = CommunicationStatus.ImpossibleOpen;
            }

            return ret;
        }

        public CommunicationResponse Close()
        {
            if (port == null)
            {
                log.Error("COM port is not initialized");
                return new CommunicationResponse() { Status = CommunicationStatus.ImpossibleClose };
            }

            var ret = new CommunicationResponse();
            try
            {
                if (port != null && port.IsOpen)
                {
                    // Pending input is discarded before closing.
                    port.ReadExisting();
                    port.Close();
                    ret.Status = CommunicationStatus.Successful;
                    log.Info("The port " + port.PortName + " is closed successfully");
                }
                else
                {
                    log.Warn($"Impossible to close port: {port.PortName}, because it was not opened.");
                    ret.Status = CommunicationStatus.ImpossibleClose;
                }
            }
            catch (Exception e)
            {
                log.Error($"Impossible to close port: {port.PortName}. Error:{e}");
                ret.Status = CommunicationStatus.ImpossibleClose;
            }

            return ret;
        }

        public ReadWeightResult ReadWeight()
        {
            // The stabilization counter is reset on each call; ReadWeightInternal keeps its own
            // retry counter.
            stabilizationAttemptNumber = 0;
            ReadWeightResult previousResult = ReadWeightInternal();

            // Without a first weight, or with the filter off, the first reading is returned as it
            // is.
            if (!previousResult.Weight.HasValue || !Settings.StabilizationFilterEnabled)
            {
                return previousResult;
            }

            // Each pass waits WeightStabilizationInterval and reads again; a signalled interrupt
            // event or reaching MaxAttemptsCount ends the loop and gives the unstable-weight
            // failure.
            while (stabilizationAttemptNumber < Settings.MaxAttemptsCount && !hardwareInterruptEvent.WaitOne(Settings.WeightStabilizationInterval))
            {
                stabilizationAttemptNumber++;
                ReadWeightResult result = ReadWeightInternal();
                if (!result.Weight.HasValue || !previousResult.Weight.HasValue)
                {
                    return previousResult;
                }

                // Readings are compared after conversion; for example 1250 then 1253 differ by 3,
                // so 1253 is returned, while 1250 then 1260 makes 1260 the new reference.
                if (Math.Abs((int)previousResult.Weight - (int)result.Weight) < 5)
                {
                    return result;
                }

                previousResult = result;
            }

            return OperationResult.Failed<ReadWeightResult>("The weight on scales' platform is unstable", "Number of attempts exceeded");
        }

        public GetFirmwareResult GetFirmware()
        {
            GetFirmwareResult ret = GetFirmwareResult.Success<GetFirmwareResult>();

            CommunicationResponse response;

            lock (BusyStateSyncObject)
            {
                response = Command(versionRequest);
            }

            if (response.Status == CommunicationStatus.Successful && response.Data.Length > 0)
            {
                // ESC characters at either end are trimmed first, then whitespace.
                ret.Firmware = System.Text.Encoding.Default.GetString(response.Data).Trim('\u001B').Trim();
            }
            else
            {
                // This text marks a failed or empty reply; FinalizeCommunicationResult then marks
                // the result failed when the status was not successful.
                ret.Firmware = "<null>";
            }

            log.Info("Get firmware " + ret.Firmware);
            FinalizeCommunicationResult(response, ret);

            return ret;
        }

        public OperationResult OpenDevice()
        {
            OperationResult ret = OperationResult.Success<OperationResult>();

            CommunicationResponse response;

            lock (BusyStateSyncObject)
            {
                response = Open();
            }

            FinalizeCommunicationResult(response, ret);

            return ret;
        }

        public OperationResult SetFilter()
        {
            byte[] resendFilter = new byte[3];

            // Sets the scale filter by sending ESC, the filter character and CR.
            resendFilter[0] = 0x1B; // ESC
            resendFilter[1] = (byte)'3'; // <Filter1>
            resendFilter[2] = 0x0D; // CR

            CommunicationResponse response;

            lock (BusyStateSyncObject)
            {
                response = Command(System.Text.Encoding.Default.GetString(resendFilter));

                // wait some time for action on port
                Thread.Sleep(1000);
            }

            if (response.Status == CommunicationStatus.Successful)
            {
                return OperationResult.Success<OperationResult>();
            }

            return OperationResult.Failed<OperationResult>("Communication response is unsuccessful", "Scales error. Set filter was not successful");
        }

        public OperationResult CloseDevice()
        {
            OperationResult ret = OperationResult.Success<OperationResult>();

            CommunicationResponse response;

            lock (BusyStateSyncObject)
            {
                response = Close();
                // Clearing the flag under the busy lock lets the next read reopen the port and
                // rerun the setup commands.
                isErrorState = false;
            }

            FinalizeCommunicationResult(response, ret);

            return ret;
        }

        public OperationResult SoftZero()
        {
            lock (BusyStateSyncObject)
            {
                // The reboot reply is not checked, and the 5 s pause runs while the busy lock is
                // held.
                if (Settings.RebootBeforeSoftZero)
                {
                    // perfom reboot before soft zero (WORKAROUND for proximity drop on platform)
                    Command(reboot);
                    Thread.Sleep(5000);
                }

                var ret = SoftZeroInternal();

                FinalizeCommunicationResult(ret.Item2, ret.Item1);

                return ret.Item1;
            }
        }

        /// <summary>
        /// Applies ConversionRatio to the raw weight and rounds it; for example raw 125 with ratio
        /// 10 gives 1250. A converted weight at or above MaxWeight marks the result failed but
        /// keeps the weight, and one between MaxWeightWarning and MaxWeight is only logged.
        /// </summary>
        protected void CheckForOverloadAndConvertWeight(ReadWeightResult result)
        {
            if (!result.Weight.HasValue)
            {
                return;
            }

            result.Weight = (int)Math.Round(result.Weight.Value * Settings.ConversionRatio);

            var weight = result.Weight;

            if (weight < Settings.MaxWeightWarning)
            {
                return;
            }

            if (weight >= Settings.MaxWeight)
            {
                result.OperationSuccess = false;
                result.Errors.Add(new OperationResult.Error(errorText: "Scales error, plate is overloaded"));
                log.Warn("Secure scale plate is software overloaded");

                return;
            }

            log.Info("Soon overload warning generated");
        }

        /// <summary>
        /// Reads data from port.
        /// </summary>
        /// <returns>CommunicationResponse</returns>
        private CommunicationResponse ReadInternal()
        {
            if (port == null)
            {
                log.Error("COM port is not initialized");
                return new CommunicationResponse() { Status = CommunicationStatus.ImpossibleRead };
            }

            var ret = new CommunicationResponse();

            var readBuffer = new List<byte>();
            try
            {
                int readByte;
                while ((readByte = port.ReadByte()) >= 0)
                {
                    readBuffer.Add((byte)readByte);
                    if (readByte == 0x0D)
                    {
                        break;
                    }
                }

                ret.Data = readBuffer.ToArray();
                ret.Status = ret.Data.Length != 0 ? CommunicationStatus.Successful : CommunicationStatus.EmptyDataToRead;
            }
            catch (TimeoutException e)
            {
                ret.Data = readBuffer.ToArray();
                // A timeout after some bytes counts as success with the partial frame; a timeout
                // with no bytes is a timeout error.
                if (ret.Data.Length == 0)
                {
                    ret.Status = CommunicationStatus.TimeoutError;
                    log.Error($"Timeout waiting response from COM port, ReadBufferTimeout: {port.ReadTimeout}. Exception: {e}");
                }
                else
                {
                    ret.Status = CommunicationStatus.Successful;
                }
            }
            catch (Exception exception)
            {
                log.Error($"Error during reading from comport. Error: {exception.InnerException ?? exception}");
                ret.Status = CommunicationStatus.ImpossibleRead;
            }

            return ret;
        }

        private ReadWeightResult ReadWeightInternal()
        {
            var ret = ReadWeightResult.Success<ReadWeightResult>();

            // Failed filter setup ends the read here; closing clears the flag, so the next call
            // reopens the port through Write and Open and reruns setup.
            if (isErrorState)
            {
                CloseDevice();
                return OperationResult.Failed<ReadWeightResult>("Communication response is unsuccessful", "Scales error, com port not initialized");
            }
            
            lock (BusyStateSyncObject)
            {
                CommunicationResponse commandResponse = Command(WeightRequest);

                if (commandResponse.Status == CommunicationStatus.Successful)
                {
                    var isWeightReadingCanBeContinued = false;

                    string respData = System.Text.Encoding.Default.GetString(commandResponse.Data);
                    // A reply that does not match the status pattern gives Undefined, which is
                    // then tried as a weight frame.
                    WeightPlateStatus plateStatus = GetStatus(respData);
                    log.Info($"Plate buffer data: {respData}. Secure scale status: {plateStatus}");

                    if (plateStatus == WeightPlateStatus.Undefined)
                    {
                        Match match = Regex.Match(respData, WeightPattern);
                        if (match.Success)
                        {
                            // Only digits are kept and parsed as an integer; for example a frame
                            // with 001.25 gives 125 before conversion.
                            string parsedValue = new string(match.Groups[1].Value.Where(char.IsDigit).ToArray());
                            ret.Weight = int.Parse(parsedValue, CultureInfo.InvariantCulture);
                            log.Info($"ReadWeight return: {ret.Weight}.");
                        }
                        else
                        {
                            isWeightReadingCanBeContinued = true;
                            log.Warn("Scales returned undetermined or empty result");
                        }
                    }
                    else if (plateStatus.HasFlag(WeightPlateStatus.OverCapacity) &&
                        !plateStatus.HasFlag(WeightPlateStatus.TransmissionInMotion))
                    {
                        log.Warn($"Secure scale plate is hardware overloaded. Status: {plateStatus}");
                        ret.OperationSuccess = false;
                        ret.Errors.Add(new OperationResult.Error(errorText: "Scales error, plate is overloaded"));
                    }
                    else if (plateStatus.HasFlag(WeightPlateStatus.UnderZero) && !plateStatus.HasFlag(WeightPlateStatus.TransmissionInMotion))
                    {
                        log.Warn($"Secure scale returned a negative weight. Status: {plateStatus}");
                        ret.OperationSuccess = false;
                        ret.Errors.Add(new OperationResult.Error(errorText: "Scales returned a negative weight. Please call SoftZero method."));
                    }
                    else if (plateStatus.HasFlag(WeightPlateStatus.CenterOfZero) && !plateStatus.HasFlag(WeightPlateStatus.TransmissionInMotion))
                    {
                        log.Warn($"Secure scale in a center of zero state. Status: {plateStatus}");
                        ret.OperationSuccess = false;
                        ret.Errors.Add(new OperationResult.Error(errorText: "Scales returned a center of zero status. Please call SoftZero method."));
                    }
                    else
                    {
                        isWeightReadingCanBeContinued = true;
                        log.Info("Scaling in progress");
                    }

                    // Retries wait 300 ms and recurse; the recursive result is returned directly,
                    // so conversion and counter reset run once, in the innermost call.
                    if (isWeightReadingCanBeContinued && readWeightAttemptNumber < Settings.MaxAttemptsCount
                        && !hardwareInterruptEvent.WaitOne(300))
                    {
                        readWeightAttemptNumber++;
                        log.Info("re-reading");
                        return ReadWeightInternal();
                    }
                    
                    // Reaching MaxAttemptsCount marks the result failed.
                    if (isWeightReadingCanBeContinued && readWeightAttemptNumber >= Settings.MaxAttemptsCount)
                    {
                        ret.OperationSuccess = false;
                        log.Warn("Scales returned undetermined result or scaling in progress.");
                        ret.Errors.Add(new OperationResult.Error(errorText: "Scales error, can't read weight"));
                    }
                    else if (isWeightReadingCanBeContinued)
                    {
                        log.Warn("ReadWeight operation is interrupted");
                        ret.Errors.Add(new OperationResult.Error(errorText: "The operation is interrupted"));
                    }
                }
                else
                {
                    FinalizeCommunicationResult(commandResponse, ret);
                    log.Warn("ReadWeight is not successful. Returned null.");
                }

                // Reset here so the next call starts with a fresh retry budget.
                readWeightAttemptNumber = 0;
            }

            CheckForOverloadAndConvertWeight(ret);

            return ret;
        }

        /// <summary>
        /// Runs after each successful Open: reads all data, asks for the version and sets the
        /// filter, stopping at the first failed command; only a failed filter sets isErrorState.
        /// </summary>
        private void CommunicationManager_ConnectionOpened(object sender, EventArgs e)
        {
            lock (BusyStateSyncObject)
            {
                CommunicationResponse readAllRes = Command(readAllDataRequest);
                if (readAllRes.Status != CommunicationStatus.Successful)
                {
                    log.Error($"Communication error: {readAllRes.Status}");
                    return;
                }

                CommunicationResponse versionRes = Command(versionRequest);
                if (versionRes.Status != CommunicationStatus.Successful)
                {
                    log.Error($"Communication error: {versionRes.Status}");
                    return;
                }

                var filterRes = SetFilter();
                if (filterRes.OperationSuccess)
                {
                    log.Info("The filter configured successfully to value 51");
                }
                else
                {
                    log.Warn("An error occured while the filter was configuring");
                    isErrorState = true;
                }
            }
        }

        private void Port_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            log.Error($"Error during reading from COM port. Error: {e.EventType}");
            lock (ComPortSyncObj)
            {
                var ret = ReadInternal();
                // Whatever was read is passed on but always marked as a failed read, together with
                // the reported error type.
                ret.Status = CommunicationStatus.ImpossibleRead;

                pendingData = new ComPortData { Response = ret, ErrorType = e.EventType };

                // Wakes the Command call waiting on this object, if any.
                Monitor.Pulse(ComPortSyncObj);
            }
        }

        private void Port_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            lock (ComPortSyncObj)
            {
                var ret = ReadInternal();
                if (ret.Data == null || ret.Data.Length == 0)
                {
                    // An empty read neither replaces pendingData nor pulses, so Command keeps
                    // waiting until its timeout.
                    return;
                }

                log.Info(ComPortMessageHelper.FormatBufferForLog("Data received from port " + port.PortName, "msg:", ret.Data));

                pendingData = new ComPortData { Response = ret };

                Monitor.Pulse(ComPortSyncObj);
            }
        }

        private Tuple<OperationResult, CommunicationResponse> SoftZeroInternal()
        {
            OperationResult result = OperationResult.Success<OperationResult>();

            // The zero request is only written; its reply is not awaited, and the 1 s pause gives
            // the scale time before the state query.
            Write(ZeroScaleRequest);

            // sleep 1 sec (to do the softzero, normal interval between execution it and getting response)
            Thread.Sleep(1000);

            CommunicationResponse response = Command(StateRequest);
            if (response.Status == CommunicationStatus.Successful)
            {
                WeightPlateStatus plateStatus = GetStatus(System.Text.Encoding.Default.GetString(response.Data));

                log.Info($"Secure scale status: {plateStatus}");
                // Only a status exactly equal to CenterOfZero counts as zeroed; any other flag set
                // with it causes a retry.
                if (plateStatus != WeightPlateStatus.CenterOfZero)
                {
                    if (softZeroAttemptNumber < Settings.MaxAttemptsCount)
                    {
                        softZeroAttemptNumber++;
                        // Each retry waits 500 ms and recurses until MaxAttemptsCount retries are
                        // spent; an interrupt adds an error but leaves OperationSuccess true.
                        if (!hardwareInterruptEvent.WaitOne(500))
                        {
                            log.Info("re-trying");
                            return SoftZeroInternal();
                        }
                        else
                        {
                            log.Warn("SoftZero operation is interrupted");
                            result.Errors.Add(new OperationResult.Error(errorText: "The operation is interrupted"));
                        }
                    }
                    else
                    {
                        var errorDescription = $"SoftZero operation finished unsuccessfully. Status: {plateStatus}";
                        result.OperationSuccess = false;
                        result.Errors.Add(new OperationResult.Error(errorText: "Scales error, can't read weight", errorDetails: errorDescription));
                        log.Warn(errorDescription);
                    }
                }
            }

            // When the state query fails, the result is still successful here; SoftZero then marks
            // it failed through FinalizeCommunicationResult.
            softZeroAttemptNumber = 0;

            return new Tuple<OperationResult, CommunicationResponse>(result, response);
        }

        private WeightPlateStatus GetStatus(string rawData)
        {
            Match match = Regex.Match(rawData, StatusPattern);
            if (!match.Success)
            {
                return WeightPlateStatus.Undefined;
            }

            // The single status character is cast to its byte value and read as WeightPlateStatus
            // flags.
            return (WeightPlateStatus)Convert.ToByte(match.Groups[1].Value[0]);
        }

        /// <summary>
        /// A non-successful response marks the result failed and adds the same fixed error text for
        /// every operation, with the status in the details.
        /// </summary>
        private void FinalizeCommunicationResult<T>(CommunicationResponse response, T currentRes)
            where T : OperationResult
        {
            if (response.Status == CommunicationStatus.Successful)
            {
                // if success return original result
                return;
            }

            string errorText = $"CommunicationResponse: {response.Status}";

            currentRes.Errors.Add(new OperationResult.Error(errorText: "Scales error, can't read weight", errorDetails: errorText));
            currentRes.OperationSuccess = false;
        }
    }
}
