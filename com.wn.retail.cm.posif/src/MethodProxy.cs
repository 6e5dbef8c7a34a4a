/*
 * Puts one object in front of a device-method implementation and a client manager, implementing
 * the cash, standard, end-to-end and local method interfaces. Most public methods follow the same
 * sequence: optionally log the arguments, call beginUserMethod on the manager, forward to the
 * standard implementation, optionally log the result, and call endUserMethod once begin has
 * succeeded. connect and disconnect forward to the client manager instead and pass true to
 * beginUserMethod. Three plain queries on the client manager skip the begin/end pair entirely.
 * Whether anything is logged is fixed at construction, and each failure message is tagged by where
 * it arose: S- for the bracketing step, U- for the forwarded call.
 */
namespace com.wn.retail.cm.posif
{
    /// <summary>
    /// Every public member satisfies one of the four interfaces purely by delegation. Apart from
    /// the immutable fields set in the constructor, it holds no state of its own, so ordering and
    /// concurrency rules come only from the delegates and from what beginUserMethod and
    /// endUserMethod do.
    /// </summary>
    internal sealed class MethodProxy : java.lang.Object, LorleRelMethods, IStandardMethods, IEndToEndMethods, ILocalMethods
    {
        /// <summary>
        /// One level serves both as the threshold checked in the constructor and as the level of
        /// every message written through log, so all proxy output is switched on or off together.
        /// </summary>
        private static readonly ILog.LogLevel DEBUG_LEVEL = ILog.LogLevel.DEBUG;

        /// <summary>
        /// Receives every device operation except connect, disconnect and the three local queries.
        /// Arguments go to it unchanged and its results come back to the caller unchanged.
        /// </summary>
        private readonly IStandardMethods standard;

        /// <summary>
        /// Refers to the same ClientManager instance as mgr, seen through ILocalMethods. Used for
        /// connect, disconnect, getInterfaceVersion, getLibraryRevision and getClientStatus.
        /// </summary>
        private readonly ILocalMethods local;

        /// <summary>
        /// Refers to the same object as local, seen through IClientHelpers. Only beginUserMethod
        /// and endUserMethod are called on it, and every begin that returns normally is matched by
        /// exactly one end in a finally block.
        /// </summary>
        private readonly IClientHelpers mgr;

        /// <summary>
        /// Read once in the constructor for its level, then written to only through log.
        /// </summary>
        private readonly ILog logger;

        /// <summary>
        /// Computed once in the constructor, so changing the logger's level later has no effect on
        /// this proxy. When false, the public methods build no argument strings and make no logger
        /// calls at all.
        /// </summary>
        private readonly bool debug;

        /// <summary>
        /// Stores the standard implementation, both roles of the client manager and the logger,
        /// then fixes the debug flag. logger must not be null, because getLevel is called on it
        /// here; the other arguments are only stored and are first dereferenced when a method uses
        /// them.
        /// </summary>
        internal MethodProxy(IStandardMethods standard, ClientManager clientManager, ILog logger)
        {
            this.standard = standard;
            // The same clientManager argument fills both local and mgr, so the local queries and
            // the begin/end bracketing always act on one object.
            this.local = clientManager;
            this.mgr = clientManager;
            this.logger = logger;
            // compareTo orders the two levels; a result of zero, meaning the logger's level equals
            // DEBUG_LEVEL, or any positive result turns debug on, and a negative result turns it
            // off for the life of this object.
            this.debug = (logger.getLevel().compareTo(MethodProxy.DEBUG_LEVEL) >= 0);
        }

        /// <summary>
        /// Sends one message to the logger at DEBUG_LEVEL. fmt carries %s placeholders, one for
        /// each element of args. Public methods test debug before calling this, so argument
        /// formatting is skipped entirely when logging is off.
        /// </summary>
        private void log(string fmt, params object[] args)
        {
            this.logger.log(MethodProxy.DEBUG_LEVEL, fmt, args);
        }

        /// <summary>
        /// Answered by the client manager with no beginUserMethod/endUserMethod bracket. Nothing
        /// here catches exceptions, so any failure reaches the caller without a log entry.
        /// </summary>
        public string getInterfaceVersion()
        {
            if (this.debug)
            {
                // The trailing "..." marks a call in progress, and the "...() = %s" line below
                // closes it. With logging on, the two lines appear as "getInterfaceVersion()..."
                // followed by "...() = " plus the result.
                this.log("getInterfaceVersion()...", new object[0]);
            }
            // Goes to local, not standard, so the version comes from the client-side manager.
            string result = this.local.getInterfaceVersion();
            if (this.debug)
            {
                this.log("...() = %s", new object[]
                {
                    result
                });
            }
            // The string is returned exactly as the manager produced it; only the log line formats
            // it.
            return result;
        }

        /// <summary>
        /// Another unbracketed local query, built the same way as getInterfaceVersion: log, ask the
        /// client manager, log the result, and return it unchanged.
        /// </summary>
        public string getLibraryRevision()
        {
            if (this.debug)
            {
                this.log("getLibraryRevision()...", new object[0]);
            }
            // Any exception from the manager propagates without being caught or logged here.
            string result = this.local.getLibraryRevision();
            if (this.debug)
            {
                this.log("...() = %s", new object[]
                {
                    result
                });
            }
            return result;
        }

        /// <summary>
        /// Forwards to the client manager rather than to standard, and passes true to
        /// beginUserMethod, where every other bracketed method passes false. With debug on, the
        /// arguments are logged as one comma-separated string, for example the quoted device name,
        /// then 5, then the client id's text.
        /// </summary>
        public SystemInfo connect(string deviceName, int devicePortNumber, ClientId clientId)
        {
            if (this.debug)
            {
                // The buffer lists the arguments in parameter order, separated by ", ", so each
                // log line reads like the call it records.
                java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
                // Only the string argument goes through Formatter.quote. The int is appended as
                // decimal digits, and clientId is appended by its own toString, which a Java
                // StringBuffer writes as "null" for a null reference.
                stringBuffer.append(Formatter.quote(deviceName));
                stringBuffer.append(", ");
                stringBuffer.append(devicePortNumber);
                stringBuffer.append(", ");
                stringBuffer.append(clientId);
                this.log("connect(%s)...", new object[]
                {
                    stringBuffer.ToString()
                });
            }
            // beginUserMethod has its own try block, separate from the forwarded call. If begin
            // throws, the finally further down is never entered, so endUserMethod runs only after
            // a begin that returned normally.
            try
            {
                this.mgr.beginUserMethod(true);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    // The S- prefix marks a failure in the bracketing step, before the device call
                    // was attempted.
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                // A bare throw rethrows the same exception object with its original stack.
                throw;
            }
            // From here on, endUserMethod runs on every exit path: a normal return, a
            // MethodException, or any other exception type.
            try
            {
                // Goes through local; disconnect below is the only other operation that does.
                SystemInfo systemInfo = this.local.connect(deviceName, devicePortNumber, clientId);
                if (this.debug)
                {
                    // systemInfo is formatted through its own toString for the log; the caller
                    // receives the same reference.
                    this.log("...() = %s", new object[]
                    {
                        systemInfo
                    });
                }
                return systemInfo;
            }
            catch (MethodException ex)
            {
                // Only MethodException is logged with the U- tag. Any other exception type still
                // reaches the caller and still triggers endUserMethod, but leaves no log entry.
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                // Runs after the return value has been computed. Because it sits in finally, an
                // exception thrown here would replace both the result and any exception already on
                // its way out.
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// Like connect, goes to the client manager and passes true to beginUserMethod. There is no
        /// return value, so a plain "...()" line is logged on success.
        /// </summary>
        public void disconnect()
        {
            if (this.debug)
            {
                this.log("disconnect()...", new object[0]);
            }
            try
            {
                // As in connect, a failure here skips the finally below, so no endUserMethod
                // follows a begin that failed.
                this.mgr.beginUserMethod(true);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // If this throws, endUserMethod still runs before the exception leaves the method.
                this.local.disconnect();
                if (this.debug)
                {
                    // Logged only when local.disconnect returned normally.
                    this.log("...()", new object[0]);
                }
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// Bracketed with false and forwarded to standard. The user id is logged in quoted form,
        /// but the password never appears in the log.
        /// </summary>
        public SystemInfo signOn(string userId, string password)
        {
            if (this.debug)
            {
                java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
                stringBuffer.append(Formatter.quote(userId));
                stringBuffer.append(", ");
                // A fixed "***" takes the password's place in the log, whatever the password is,
                // including null or empty.
                stringBuffer.append("***");
                this.log("signOn(%s)...", new object[]
                {
                    stringBuffer.ToString()
                });
            }
            try
            {
                // false selects the same begin mode as every device operation below; only connect
                // and disconnect pass true.
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // The real password goes to the implementation here unchanged; masking applies
                // only to the log text.
                SystemInfo systemInfo = this.standard.signOn(userId, password);
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        systemInfo
                    });
                }
                return systemInfo;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// Takes no arguments, so only the method name is logged on entry. Otherwise it follows the
        /// standard bracketed pattern and returns the implementation's SystemInfo.
        /// </summary>
        public SystemInfo signOff()
        {
            if (this.debug)
            {
                this.log("signOff()...", new object[0]);
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // The SystemInfo reference from the implementation is returned as is, and the log
                // records its toString.
                SystemInfo systemInfo = this.standard.signOff();
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        systemInfo
                    });
                }
                return systemInfo;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// The transaction context is logged through its own toString. The returned string is
        /// logged unquoted, unlike string arguments, which pass through Formatter.quote.
        /// </summary>
        public string beginTransaction(TransactionContext context)
        {
            if (this.debug)
            {
                java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
                // A buffer holding a single object is used so that the log line has the same shape
                // as in the other methods.
                stringBuffer.append(context);
                this.log("beginTransaction(%s)...", new object[]
                {
                    stringBuffer.ToString()
                });
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // Whatever string the implementation returns, including null, is both logged and
                // returned.
                string result = this.standard.beginTransaction(context);
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        result
                    });
                }
                return result;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// Logs the context followed by doTransfer, which a Java StringBuffer renders as true or
        /// false. Both values are forwarded unchanged to standard.
        /// </summary>
        public SystemInfo endTransaction(TransactionContext context, bool doTransfer)
        {
            if (this.debug)
            {
                java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
                stringBuffer.append(context);
                stringBuffer.append(", ");
                stringBuffer.append(doTransfer);
                this.log("endTransaction(%s)...", new object[]
                {
                    stringBuffer.ToString()
                });
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // The bool goes across as is; this proxy never interprets doTransfer.
                SystemInfo systemInfo = this.standard.endTransaction(context, doTransfer);
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        systemInfo
                    });
                }
                return systemInfo;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// Takes a quoted context id and returns an array. The array is logged with
        /// Arrays.toString, so each element's text appears, rather than the array's type and hash
        /// code that StringBuffer.append would give.
        /// </summary>
        public JournalCurrencyAmount[] getTotalTransactionVolume(string finContextId)
        {
            if (this.debug)
            {
                java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
                stringBuffer.append(Formatter.quote(finContextId));
                this.log("getTotalTransactionVolume(%s)...", new object[]
                {
                    stringBuffer.ToString()
                });
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // The same array reference goes back to the caller; it is not copied here.
                JournalCurrencyAmount[] volume = this.standard.getTotalTransactionVolume(finContextId);
                if (this.debug)
                {
                    // Arrays.toString writes "null" for a null array and "[]" for an empty one, so
                    // both cases show up distinctly in the log.
                    this.log("...() = %s", new object[]
                    {
                        java.util.Arrays.toString(volume)
                    });
                }
                return volume;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// Takes no arguments and follows the standard bracketed pattern. The SessionInfoData
        /// result is logged through its toString and returned unchanged.
        /// </summary>
        public SessionInfoData getOtherSessionInfo()
        {
            if (this.debug)
            {
                this.log("getOtherSessionInfo()...", new object[0]);
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // As with every standard-forwarded call, a MethodException raised here is logged
                // with U- and rethrown after endUserMethod runs.
                SessionInfoData sessionInfoData = this.standard.getOtherSessionInfo();
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        sessionInfoData
                    });
                }
                return sessionInfoData;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// A parameterless query, bracketed and forwarded to standard. The configuration object is
        /// returned by reference and logged through its toString.
        /// </summary>
        public SystemConfigurationData getSystemConfiguration()
        {
            if (this.debug)
            {
                this.log("getSystemConfiguration()...", new object[0]);
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // Any exception type other than MethodException leaves without a log line, but
                // still passes through the finally.
                SystemConfigurationData systemConfigurationData = this.standard.getSystemConfiguration();
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        systemConfigurationData
                    });
                }
                return systemConfigurationData;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// The unit number is logged as a decimal and forwarded unchanged. No range check happens
        /// here; any int, including zero or a negative, reaches the implementation.
        /// </summary>
        public DeviceConfigurationData getDeviceConfiguration(int unitNo)
        {
            if (this.debug)
            {
                java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
                // StringBuffer.append(int) writes the plain decimal form, for example 2 becomes
                // "2".
                stringBuffer.append(unitNo);
                this.log("getDeviceConfiguration(%s)...", new object[]
                {
                    stringBuffer.ToString()
                });
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // The result is returned by reference after logging.
                DeviceConfigurationData deviceConfigurationData = this.standard.getDeviceConfiguration(unitNo);
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        deviceConfigurationData
                    });
                }
                return deviceConfigurationData;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// Logs unitNo, devClass and the thresholds object in that order, then forwards all three
        /// unchanged. thresholds is rendered by its own toString, or as "null" by StringBuffer.
        /// </summary>
        public SystemInfo setThresholds(int unitNo, int devClass, Thresholds thresholds)
        {
            if (this.debug)
            {
                java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
                stringBuffer.append(unitNo);
                stringBuffer.append(", ");
                stringBuffer.append(devClass);
                stringBuffer.append(", ");
                // The object's own toString decides how much of its content appears in the log.
                stringBuffer.append(thresholds);
                this.log("setThresholds(%s)...", new object[]
                {
                    stringBuffer.ToString()
                });
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // The SystemInfo from the implementation is both logged and returned.
                SystemInfo systemInfo = this.standard.setThresholds(unitNo, devClass, thresholds);
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        systemInfo
                    });
                }
                return systemInfo;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// All three arguments are ints, so the log line is three decimals, for example
        /// "setBaseLevel(1, 2, 10)...". They are forwarded without validation.
        /// </summary>
        public SystemInfo setBaseLevel(int unitNo, int devClass, int baseLevel)
        {
            if (this.debug)
            {
                java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
                stringBuffer.append(unitNo);
                stringBuffer.append(", ");
                stringBuffer.append(devClass);
                stringBuffer.append(", ");
                stringBuffer.append(baseLevel);
                this.log("setBaseLevel(%s)...", new object[]
                {
                    stringBuffer.ToString()
                });
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // baseLevel passes through as is; this proxy applies no bounds to it.
                SystemInfo systemInfo = this.standard.setBaseLevel(unitNo, devClass, baseLevel);
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        systemInfo
                    });
                }
                return systemInfo;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// The third unbracketed local query. The client manager answers directly, with no
        /// begin/end pair and no catch, so exceptions are neither logged nor wrapped.
        /// </summary>
        public ClientStatus getClientStatus()
        {
            if (this.debug)
            {
                this.log("getClientStatus()...", new object[0]);
            }
            // Comes from local, so it reflects the client manager's own view rather than the
            // device implementation's.
            ClientStatus result = this.local.getClientStatus();
            if (this.debug)
            {
                this.log("...() = %s", new object[]
                {
                    result
                });
            }
            return result;
        }

        /// <summary>
        /// Bracketed with false and forwarded to standard. Its SystemInfo result has the same type
        /// returned by most state-changing calls in this class.
        /// </summary>
        public SystemInfo getSystemInfo()
        {
            if (this.debug)
            {
                this.log("getSystemInfo()...", new object[0]);
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // A MethodException from here appears as a U- line; one from beginUserMethod above
                // appears as S-.
                SystemInfo systemInfo = this.standard.getSystemInfo();
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        systemInfo
                    });
                }
                return systemInfo;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// A parameterless query following the standard pattern; the extended data object is logged
        /// by toString and returned unchanged.
        /// </summary>
        public ExtendedSystemInfoData getExtendedSystemInfo()
        {
            if (this.debug)
            {
                this.log("getExtendedSystemInfo()...", new object[0]);
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // endUserMethod still runs after this call whether it returns or throws.
                ExtendedSystemInfoData extendedSystemInfoData = this.standard.getExtendedSystemInfo();
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        extendedSystemInfoData
                    });
                }
                return extendedSystemInfoData;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// Logs the device class as a decimal and forwards it. The implementation receives exactly
        /// the int the caller supplied.
        /// </summary>
        public ExtendedDeviceInfoData getExtendedDeviceInfo(int devClass)
        {
            if (this.debug)
            {
                java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
                stringBuffer.append(devClass);
                this.log("getExtendedDeviceInfo(%s)...", new object[]
                {
                    stringBuffer.ToString()
                });
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // The result is returned by reference; this proxy never inspects or alters it.
                ExtendedDeviceInfoData extendedDeviceInfoData = this.standard.getExtendedDeviceInfo(devClass);
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        extendedDeviceInfoData
                    });
                }
                return extendedDeviceInfoData;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// Logs unit number, cassette number and note category in parameter order. The category is
        /// appended through its toString, and the AmountDetail result is logged the same way.
        /// </summary>
        public AmountDetail getCassetteContentsByCategory(int unitNo, int cassNo, NoteCategory noteCategory)
        {
            if (this.debug)
            {
                java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
                stringBuffer.append(unitNo);
                stringBuffer.append(", ");
                stringBuffer.append(cassNo);
                stringBuffer.append(", ");
                // Appended as an object, so a null category is logged as "null" and still
                // forwarded.
                stringBuffer.append(noteCategory);
                this.log("getCassetteContentsByCategory(%s)...", new object[]
                {
                    stringBuffer.ToString()
                });
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // All three arguments reach the implementation exactly as received.
                AmountDetail amountDetail = this.standard.getCassetteContentsByCategory(unitNo, cassNo, noteCategory);
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        amountDetail
                    });
                }
                return amountDetail;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// Logs five arguments. The two arrays go through Arrays.toString, the option set through
        /// its collection toString, such as "[A, B]", and the context id through Formatter.quote.
        /// All five are then forwarded in the same order.
        /// </summary>
        public SystemInfo startDeposit(int targetCashUnit, CurrencyAmount[] amount, java.util.EnumSet opts, string finContextId, DenominationCount[] noteNumberList)
        {
            if (this.debug)
            {
                java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
                stringBuffer.append(targetCashUnit);
                stringBuffer.append(", ");
                // Arrays.toString gives one entry per CurrencyAmount, so a two-element array logs
                // as "[x, y]", using each element's own text.
                stringBuffer.append(java.util.Arrays.toString(amount));
                stringBuffer.append(", ");
                // A Java collection's toString writes the set's members in brackets; an empty set
                // logs as "[]".
                stringBuffer.append(opts);
                stringBuffer.append(", ");
                // The context id is the one string argument here, so it is the only one quoted.
                stringBuffer.append(Formatter.quote(finContextId));
                stringBuffer.append(", ");
                stringBuffer.append(java.util.Arrays.toString(noteNumberList));
                this.log("startDeposit(%s)...", new object[]
                {
                    stringBuffer.ToString()
                });
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // The arrays and the option set are passed by reference; the implementation sees
                // the caller's own objects.
                SystemInfo systemInfo = this.standard.startDeposit(targetCashUnit, amount, opts, finContextId, noteNumberList);
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        systemInfo
                    });
                }
                return systemInfo;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// Same as startDeposit, with phase inserted as the second argument both in the call and in
        /// the log line, so the two log formats differ only by that extra number.
        /// </summary>
        public SystemInfo startDepositEx(int targetCashUnit, int phase, CurrencyAmount[] amount, java.util.EnumSet opts, string finContextId, DenominationCount[] noteNumberList)
        {
            if (this.debug)
            {
                java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
                stringBuffer.append(targetCashUnit);
                stringBuffer.append(", ");
                // phase is logged as a plain decimal and passed on unchanged.
                stringBuffer.append(phase);
                stringBuffer.append(", ");
                stringBuffer.append(java.util.Arrays.toString(amount));
                stringBuffer.append(", ");
                stringBuffer.append(opts);
                stringBuffer.append(", ");
                stringBuffer.append(Formatter.quote(finContextId));
                stringBuffer.append(", ");
                stringBuffer.append(java.util.Arrays.toString(noteNumberList));
                this.log("startDepositEx(%s)...", new object[]
                {
                    stringBuffer.ToString()
                });
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // Argument order here matches the logged order exactly.
                SystemInfo systemInfo = this.standard.startDepositEx(targetCashUnit, phase, amount, opts, finContextId, noteNumberList);
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        systemInfo
                    });
                }
                return systemInfo;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// A parameterless call following the standard bracketed pattern, forwarded to standard.
        /// The returned SystemInfo is logged and handed back.
        /// </summary>
        public SystemInfo stopDeposit()
        {
            if (this.debug)
            {
                this.log("stopDeposit()...", new object[0]);
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // If this throws a MethodException, the U- line is logged before endUserMethod
                // runs in finally.
                SystemInfo systemInfo = this.standard.stopDeposit();
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        systemInfo
                    });
                }
                return systemInfo;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// A parameterless query; the deposit data object is returned by reference after its
        /// toString is logged.
        /// </summary>
        public DepositInfoData getDepositInfo()
        {
            if (this.debug)
            {
                this.log("getDepositInfo()...", new object[0]);
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // endUserMethod follows this call on every exit path.
                DepositInfoData depositInfoData = this.standard.getDepositInfo();
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        depositInfoData
                    });
                }
                return depositInfoData;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// Logs the cash unit and both arrays, then forwards them. The bool result is converted to
        /// a java.lang.Boolean so the logger receives a Java object, and the plain bool is
        /// returned.
        /// </summary>
        public bool isDispensable(int targetCashUnit, CurrencyAmount[] amount, DenominationCount[] noteNumberList)
        {
            if (this.debug)
            {
                java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
                stringBuffer.append(targetCashUnit);
                stringBuffer.append(", ");
                stringBuffer.append(java.util.Arrays.toString(amount));
                stringBuffer.append(", ");
                // The note list is logged after the amounts, matching the parameter order of this
                // method.
                stringBuffer.append(java.util.Arrays.toString(noteNumberList));
                this.log("isDispensable(%s)...", new object[]
                {
                    stringBuffer.ToString()
                });
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                bool dispensable = this.standard.isDispensable(targetCashUnit, amount, noteNumberList);
                if (this.debug)
                {
                    // java.lang.Boolean.valueOf hands the logger a Java Boolean rather than a .NET
                    // boxed bool, so it renders as true or false.
                    this.log("...() = %s", new object[]
                    {
                        java.lang.Boolean.valueOf(dispensable)
                    });
                }
                return dispensable;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// The parameter order differs from startDeposit: the note list comes before the options,
        /// and the context id comes last. Both the log line and the forwarded call follow this
        /// method's own order.
        /// </summary>
        public SystemInfo startDispense(int targetCashUnit, CurrencyAmount[] amount, DenominationCount[] noteNumberList, java.util.EnumSet opts, string finContextId)
        {
            if (this.debug)
            {
                java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
                stringBuffer.append(targetCashUnit);
                stringBuffer.append(", ");
                stringBuffer.append(java.util.Arrays.toString(amount));
                stringBuffer.append(", ");
                // Arrays.toString is used here too, so a null list logs as "null" and an empty one
                // as "[]".
                stringBuffer.append(java.util.Arrays.toString(noteNumberList));
                stringBuffer.append(", ");
                stringBuffer.append(opts);
                stringBuffer.append(", ");
                stringBuffer.append(Formatter.quote(finContextId));
                this.log("startDispense(%s)...", new object[]
                {
                    stringBuffer.ToString()
                });
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // Arguments reach the implementation in exactly the logged order.
                SystemInfo systemInfo = this.standard.startDispense(targetCashUnit, amount, noteNumberList, opts, finContextId);
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        systemInfo
                    });
                }
                return systemInfo;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// Same as startDispense, with phase as the second argument in both the log line and the
        /// call.
        /// </summary>
        public SystemInfo startDispenseEx(int targetCashUnit, int phase, CurrencyAmount[] amount, DenominationCount[] noteNumberList, java.util.EnumSet opts, string finContextId)
        {
            if (this.debug)
            {
                java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
                stringBuffer.append(targetCashUnit);
                stringBuffer.append(", ");
                // phase is appended right after targetCashUnit, so the log reads "unit, phase,
                // amounts, notes, opts, id".
                stringBuffer.append(phase);
                stringBuffer.append(", ");
                stringBuffer.append(java.util.Arrays.toString(amount));
                stringBuffer.append(", ");
                stringBuffer.append(java.util.Arrays.toString(noteNumberList));
                stringBuffer.append(", ");
                stringBuffer.append(opts);
                stringBuffer.append(", ");
                stringBuffer.append(Formatter.quote(finContextId));
                this.log("startDispenseEx(%s)...", new object[]
                {
                    stringBuffer.ToString()
                });
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // The six arguments are forwarded unchanged and in order.
                SystemInfo systemInfo = this.standard.startDispenseEx(targetCashUnit, phase, amount, noteNumberList, opts, finContextId);
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        systemInfo
                    });
                }
                return systemInfo;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// Takes no arguments and follows the standard bracketed pattern. It logs only the method
        /// name on entry and the SystemInfo on success.
        /// </summary>
        public SystemInfo cancelDelayedDispense()
        {
            if (this.debug)
            {
                this.log("cancelDelayedDispense()...", new object[0]);
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // A failure here is tagged U-; one from the begin call above is tagged S-.
                SystemInfo systemInfo = this.standard.cancelDelayedDispense();
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        systemInfo
                    });
                }
                return systemInfo;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// A parameterless query forwarded to standard; the dispense data object is logged by
        /// toString and returned unchanged.
        /// </summary>
        public DispenseInfoData getDispenseInfo()
        {
            if (this.debug)
            {
                this.log("getDispenseInfo()...", new object[0]);
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // endUserMethod runs after this whether it returns or throws.
                DispenseInfoData dispenseInfoData = this.standard.getDispenseInfo();
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        dispenseInfoData
                    });
                }
                return dispenseInfoData;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// Shares startDispense's parameter order: unit, amounts, note list, options, then the
        /// quoted context id. The log line mirrors that order.
        /// </summary>
        public SystemInfo startCollect(int targetCashUnit, CurrencyAmount[] amount, DenominationCount[] noteNumberList, java.util.EnumSet opts, string finContextId)
        {
            if (this.debug)
            {
                java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
                stringBuffer.append(targetCashUnit);
                stringBuffer.append(", ");
                stringBuffer.append(java.util.Arrays.toString(amount));
                stringBuffer.append(", ");
                stringBuffer.append(java.util.Arrays.toString(noteNumberList));
                stringBuffer.append(", ");
                stringBuffer.append(opts);
                stringBuffer.append(", ");
                stringBuffer.append(Formatter.quote(finContextId));
                this.log("startCollect(%s)...", new object[]
                {
                    stringBuffer.ToString()
                });
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // All five arguments are forwarded by value or by reference, exactly as received.
                SystemInfo systemInfo = this.standard.startCollect(targetCashUnit, amount, noteNumberList, opts, finContextId);
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        systemInfo
                    });
                }
                return systemInfo;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// The only method with both a source and a target cash unit. It logs seven arguments in
        /// parameter order, with the source first, then the target, then the phase, the arrays, the
        /// options and the quoted context id.
        /// </summary>
        public SystemInfo startCollectEx(int sourceCashUnit, int targetCashUnit, int phase, CurrencyAmount[] amounts, DenominationCount[] noteNumberList, java.util.EnumSet opts, string finContextId)
        {
            if (this.debug)
            {
                java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
                // The source unit is logged before the target unit, matching the call below.
                stringBuffer.append(sourceCashUnit);
                stringBuffer.append(", ");
                stringBuffer.append(targetCashUnit);
                stringBuffer.append(", ");
                stringBuffer.append(phase);
                stringBuffer.append(", ");
                // The amounts array goes through Arrays.toString, like the single-amount variants,
                // even though its parameter name differs.
                stringBuffer.append(java.util.Arrays.toString(amounts));
                stringBuffer.append(", ");
                stringBuffer.append(java.util.Arrays.toString(noteNumberList));
                stringBuffer.append(", ");
                stringBuffer.append(opts);
                stringBuffer.append(", ");
                stringBuffer.append(Formatter.quote(finContextId));
                this.log("startCollectEx(%s)...", new object[]
                {
                    stringBuffer.ToString()
                });
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // Forwards all seven arguments unchanged.
                SystemInfo systemInfo = this.standard.startCollectEx(sourceCashUnit, targetCashUnit, phase, amounts, noteNumberList, opts, finContextId);
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        systemInfo
                    });
                }
                return systemInfo;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// A parameterless query forwarded to standard; the collect data object is returned by
        /// reference after its toString is logged.
        /// </summary>
        public CollectInfoData getCollectInfo()
        {
            if (this.debug)
            {
                this.log("getCollectInfo()...", new object[0]);
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // A MethodException from here is logged with U- and rethrown after endUserMethod.
                CollectInfoData collectInfoData = this.standard.getCollectInfo();
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        collectInfoData
                    });
                }
                return collectInfoData;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// Logs unitNo and devClass as decimals, for example "clearRemovableCassetteCounters(1,
        /// 3)...", and forwards both without validation.
        /// </summary>
        public SystemInfo clearRemovableCassetteCounters(int unitNo, int devClass)
        {
            if (this.debug)
            {
                java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
                stringBuffer.append(unitNo);
                stringBuffer.append(", ");
                stringBuffer.append(devClass);
                this.log("clearRemovableCassetteCounters(%s)...", new object[]
                {
                    stringBuffer.ToString()
                });
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // The SystemInfo from the implementation is logged and returned unchanged.
                SystemInfo systemInfo = this.standard.clearRemovableCassetteCounters(unitNo, devClass);
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        systemInfo
                    });
                }
                return systemInfo;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// Has the same shape as clearRemovableCassetteCounters: two ints logged in parameter order
        /// and forwarded unchanged, with the SystemInfo result logged and returned.
        /// </summary>
        public SystemInfo unlockRemovableCassette(int unitNo, int devClass)
        {
            if (this.debug)
            {
                java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
                stringBuffer.append(unitNo);
                stringBuffer.append(", ");
                stringBuffer.append(devClass);
                this.log("unlockRemovableCassette(%s)...", new object[]
                {
                    stringBuffer.ToString()
                });
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // As in every bracketed method, the mgr begin/end pair surrounds this call.
                SystemInfo systemInfo = this.standard.unlockRemovableCassette(unitNo, devClass);
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        systemInfo
                    });
                }
                return systemInfo;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// Takes a single unit number, logs it as a decimal and forwards it. No range or sign check
        /// is made here.
        /// </summary>
        public SystemInfo confirmStockChanged(int unitNo)
        {
            if (this.debug)
            {
                java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
                stringBuffer.append(unitNo);
                this.log("confirmStockChanged(%s)...", new object[]
                {
                    stringBuffer.ToString()
                });
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // The result is returned by reference after logging.
                SystemInfo systemInfo = this.standard.confirmStockChanged(unitNo);
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        systemInfo
                    });
                }
                return systemInfo;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// The unit number and the lock flag are logged in order; a Java StringBuffer renders the
        /// flag as true or false. Both are forwarded unchanged.
        /// </summary>
        public SystemInfo lockDevice(int unitNo, bool doLock)
        {
            if (this.debug)
            {
                java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
                stringBuffer.append(unitNo);
                stringBuffer.append(", ");
                stringBuffer.append(doLock);
                this.log("lockDevice(%s)...", new object[]
                {
                    stringBuffer.ToString()
                });
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // The proxy does not act on doLock itself; only the implementation does.
                SystemInfo systemInfo = this.standard.lockDevice(unitNo, doLock);
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        systemInfo
                    });
                }
                return systemInfo;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// Logs a single unit number and forwards it. It follows the standard bracketed pattern,
        /// returning the implementation's SystemInfo.
        /// </summary>
        public SystemInfo resetDevice(int unitNo)
        {
            if (this.debug)
            {
                java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
                stringBuffer.append(unitNo);
                this.log("resetDevice(%s)...", new object[]
                {
                    stringBuffer.ToString()
                });
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // endUserMethod runs after this even if the call throws.
                SystemInfo systemInfo = this.standard.resetDevice(unitNo);
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        systemInfo
                    });
                }
                return systemInfo;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// Logs the unit number and the quoted sensor type. The bool result is converted to a
        /// java.lang.Boolean for the log and returned as a plain bool.
        /// </summary>
        public bool getSensorStatus(int unitNo, string sensorType)
        {
            if (this.debug)
            {
                java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
                stringBuffer.append(unitNo);
                stringBuffer.append(", ");
                // The sensor type is quoted as the method's only string argument, so an empty
                // value is still visible in the log.
                stringBuffer.append(Formatter.quote(sensorType));
                this.log("getSensorStatus(%s)...", new object[]
                {
                    stringBuffer.ToString()
                });
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // The two arguments are forwarded in the order they were logged.
                bool sensorStatus = this.standard.getSensorStatus(unitNo, sensorType);
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        java.lang.Boolean.valueOf(sensorStatus)
                    });
                }
                return sensorStatus;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// The journal id is a long, logged as decimal digits and forwarded unchanged. Its result,
        /// like those of the Medium and Full variants below, is a JournalEntryData logged through
        /// toString.
        /// </summary>
        public JournalEntryData getJournalEntry(long elaUid)
        {
            if (this.debug)
            {
                java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
                // StringBuffer.append(long) writes the full 64-bit value, so large ids are not
                // truncated in the log.
                stringBuffer.append(elaUid);
                this.log("getJournalEntry(%s)...", new object[]
                {
                    stringBuffer.ToString()
                });
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // The entry object is returned by reference.
                JournalEntryData journalEntryData = this.standard.getJournalEntry(elaUid);
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        journalEntryData
                    });
                }
                return journalEntryData;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// Identical in shape to getJournalEntry; only the method called on standard and the logged
        /// name differ.
        /// </summary>
        public JournalEntryData getJournalEntryMedium(long elaUid)
        {
            if (this.debug)
            {
                java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
                stringBuffer.append(elaUid);
                this.log("getJournalEntryMedium(%s)...", new object[]
                {
                    stringBuffer.ToString()
                });
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // Any difference in detail between this and the other journal getters comes from
                // the implementation, not from this proxy.
                JournalEntryData journalEntryData = this.standard.getJournalEntryMedium(elaUid);
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        journalEntryData
                    });
                }
                return journalEntryData;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// The third journal getter, with the same long argument and the same bracketing; it
        /// forwards to getJournalEntryFull on standard.
        /// </summary>
        public JournalEntryData getJournalEntryFull(long elaUid)
        {
            if (this.debug)
            {
                java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
                stringBuffer.append(elaUid);
                this.log("getJournalEntryFull(%s)...", new object[]
                {
                    stringBuffer.ToString()
                });
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // The result is logged through toString, so a large entry produces a
                // correspondingly large log line.
                JournalEntryData journalEntryData = this.standard.getJournalEntryFull(elaUid);
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        journalEntryData
                    });
                }
                return journalEntryData;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// A parameterless call with the standard bracketing; the SystemInfo result is logged and
        /// returned unchanged.
        /// </summary>
        public SystemInfo accountingCutoff()
        {
            if (this.debug)
            {
                this.log("accountingCutoff()...", new object[0]);
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // If this throws, the U- line is written before endUserMethod runs in finally.
                SystemInfo systemInfo = this.standard.accountingCutoff();
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        systemInfo
                    });
                }
                return systemInfo;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// Takes a journal id and returns a long. The result is converted to a java.lang.Long for
        /// logging and returned as a plain long.
        /// </summary>
        public long getNextJournalEntryId(long elaUid)
        {
            if (this.debug)
            {
                java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
                stringBuffer.append(elaUid);
                this.log("getNextJournalEntryId(%s)...", new object[]
                {
                    stringBuffer.ToString()
                });
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                long nextId = this.standard.getNextJournalEntryId(elaUid);
                if (this.debug)
                {
                    // java.lang.Long.valueOf gives the logger a Java Long object to format with
                    // %s.
                    this.log("...() = %s", new object[]
                    {
                        java.lang.Long.valueOf(nextId)
                    });
                }
                return nextId;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// The mirror of getNextJournalEntryId, with the same long-in, long-out shape and the same
        /// boxing for the log.
        /// </summary>
        public long getPrevJournalEntryId(long elaUid)
        {
            if (this.debug)
            {
                java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
                stringBuffer.append(elaUid);
                this.log("getPrevJournalEntryId(%s)...", new object[]
                {
                    stringBuffer.ToString()
                });
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // The id returned by the implementation is handed back unchanged.
                long prevId = this.standard.getPrevJournalEntryId(elaUid);
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        java.lang.Long.valueOf(prevId)
                    });
                }
                return prevId;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// The severity is logged as a decimal and forwarded unchanged. This proxy attaches no
        /// meaning to its value.
        /// </summary>
        public SystemInfo silentAlarm(int severity)
        {
            if (this.debug)
            {
                java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
                stringBuffer.append(severity);
                this.log("silentAlarm(%s)...", new object[]
                {
                    stringBuffer.ToString()
                });
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // The SystemInfo result is logged through toString and returned.
                SystemInfo systemInfo = this.standard.silentAlarm(severity);
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        systemInfo
                    });
                }
                return systemInfo;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// The argument order is devClass then unitNo, the reverse of methods such as
        /// setThresholds. The log line keeps this method's order, so "getInkingStatus(2, 1)" means
        /// device class 2, unit 1.
        /// </summary>
        public InkingStatus getInkingStatus(int devClass, int unitNo)
        {
            if (this.debug)
            {
                java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
                stringBuffer.append(devClass);
                stringBuffer.append(", ");
                stringBuffer.append(unitNo);
                this.log("getInkingStatus(%s)...", new object[]
                {
                    stringBuffer.ToString()
                });
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // Forwarded in the same reversed order as the parameters.
                InkingStatus inkingStatus = this.standard.getInkingStatus(devClass, unitNo);
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        inkingStatus
                    });
                }
                return inkingStatus;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// A bracketed query answered by standard, not by the client manager, even though connect
        /// takes its ClientId through local.
        /// </summary>
        public ClientId getActiveClientId()
        {
            if (this.debug)
            {
                this.log("getActiveClientId()...", new object[0]);
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // The ClientId is logged through its toString and returned by reference.
                ClientId result = this.standard.getActiveClientId();
                if (this.debug)
                {
                    this.log("...() = %s", new object[]
                    {
                        result
                    });
                }
                return result;
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                this.mgr.endUserMethod();
            }
        }

        /// <summary>
        /// The parameter is named with @ because event is a C# keyword. The array is logged with
        /// Arrays.toString and forwarded, and a plain "...()" marks success because nothing is
        /// returned.
        /// </summary>
        public void broadcast(KeyValuePair[] @event)
        {
            if (this.debug)
            {
                java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
                // Each KeyValuePair appears through its own toString inside brackets; a null array
                // logs as "null".
                stringBuffer.append(java.util.Arrays.toString(@event));
                this.log("broadcast(%s)...", new object[]
                {
                    stringBuffer.ToString()
                });
            }
            try
            {
                this.mgr.beginUserMethod(false);
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...S-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            try
            {
                // The caller's array is passed by reference; this proxy neither copies nor
                // inspects it.
                this.standard.broadcast(@event);
                if (this.debug)
                {
                    this.log("...()", new object[0]);
                }
            }
            catch (MethodException ex)
            {
                if (this.debug)
                {
                    this.log("...U-MethodException: %s", new object[]
                    {
                        ex.ToString()
                    });
                }
                throw;
            }
            finally
            {
                // Completes the bracket for the last method; as everywhere else, it runs only
                // after a begin that returned normally.
                this.mgr.endUserMethod();
            }
        }
    }
}
