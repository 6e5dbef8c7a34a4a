/*
 * Declares the operations: sign-on and sign-off, transactions, configuration and status queries,
 * and deposit, dispense and collect requests addressed by device and cassette ids. It also covers
 * journal browsing by Int64 entry id and a key-value broadcast. Each method carries a Throws
 * attribute naming MethodException, which only records the Java checked exception for IKVM. The C#
 * compiler does not force callers to catch it, so code calling through this interface must handle
 * it by its own choice. Many operations return a SystemInfo rather than a bare result.
 * IWireMethods includes this interface.
 */
using System;

using IKVM.Attributes;

namespace com.wn.retail.cm.posif
{
    public interface IEndToEndMethods
    {
        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        com.wn.retail.cm.posif.SystemInfo signOn(System.String userId, System.String password);

        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        com.wn.retail.cm.posif.SystemInfo signOff();

        /// <summary>
        /// beginTransaction returns a String, the same type that getTotalTransactionVolume takes as
        /// transactionId. endTransaction takes the same TransactionContext type plus a commit flag.
        /// </summary>
        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        System.String beginTransaction(com.wn.retail.cm.posif.TransactionContext context);

        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        com.wn.retail.cm.posif.SystemInfo endTransaction(com.wn.retail.cm.posif.TransactionContext context, System.Boolean commit);

        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        com.wn.retail.cm.posif.JournalCurrencyAmount[] getTotalTransactionVolume(System.String transactionId);

        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        com.wn.retail.cm.posif.SessionInfoData getOtherSessionInfo();

        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        com.wn.retail.cm.posif.SystemConfigurationData getSystemConfiguration();

        /// <summary>
        /// Device-level calls identify the device by an Int32 deviceId, and cassette-level calls
        /// add an Int32 cassetteId after it.
        /// </summary>
        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        com.wn.retail.cm.posif.DeviceConfigurationData getDeviceConfiguration(System.Int32 deviceId);

        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        com.wn.retail.cm.posif.SystemInfo setThresholds(System.Int32 deviceId, System.Int32 cassetteId, com.wn.retail.cm.posif.Thresholds thresholds);

        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        com.wn.retail.cm.posif.SystemInfo setBaseLevel(System.Int32 deviceId, System.Int32 cassetteId, System.Int32 baseLevel);

        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        com.wn.retail.cm.posif.SystemInfo getSystemInfo();

        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        com.wn.retail.cm.posif.ExtendedSystemInfoData getExtendedSystemInfo();

        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        com.wn.retail.cm.posif.ExtendedDeviceInfoData getExtendedDeviceInfo(System.Int32 deviceId);

        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        com.wn.retail.cm.posif.AmountDetail getCassetteContentsByCategory(System.Int32 deviceId, System.Int32 cassetteId, com.wn.retail.cm.posif.NoteCategory category);

        /// <summary>
        /// In .NET the options parameter is a raw java.util.EnumSet. Only the Signature string
        /// records that its elements are DepositOption, so the C# compiler will not stop an EnumSet
        /// of another enum type from being passed. Argument order here is amounts, options,
        /// reference, then denominations.
        /// </summary>
        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        [Signature("(I[Lcom/wn/retail/cm/posif/CurrencyAmount;Ljava/util/EnumSet<Lcom/wn/retail/cm/posif/DepositOption;>;Ljava/lang/String;[Lcom/wn/retail/cm/posif/DenominationCount;)Lcom/wn/retail/cm/posif/SystemInfo;")]
        com.wn.retail.cm.posif.SystemInfo startDeposit(System.Int32 deviceId, com.wn.retail.cm.posif.CurrencyAmount[] amounts, java.util.EnumSet options, System.String reference, com.wn.retail.cm.posif.DenominationCount[] denominations);

        /// <summary>
        /// Same as startDeposit with a cassetteId inserted after deviceId, which is why its
        /// Signature string begins with two ints (II) instead of one.
        /// </summary>
        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        [Signature("(II[Lcom/wn/retail/cm/posif/CurrencyAmount;Ljava/util/EnumSet<Lcom/wn/retail/cm/posif/DepositOption;>;Ljava/lang/String;[Lcom/wn/retail/cm/posif/DenominationCount;)Lcom/wn/retail/cm/posif/SystemInfo;")]
        com.wn.retail.cm.posif.SystemInfo startDepositEx(System.Int32 deviceId, System.Int32 cassetteId, com.wn.retail.cm.posif.CurrencyAmount[] amounts, java.util.EnumSet options, System.String reference, com.wn.retail.cm.posif.DenominationCount[] denominations);

        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        com.wn.retail.cm.posif.SystemInfo stopDeposit();

        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        com.wn.retail.cm.posif.DepositInfoData getDepositInfo();

        /// <summary>
        /// Takes the same deviceId, amounts and denominations as startDispense, but no options or
        /// reference, and returns a Boolean instead of a SystemInfo.
        /// </summary>
        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        System.Boolean isDispensable(System.Int32 deviceId, com.wn.retail.cm.posif.CurrencyAmount[] amounts, com.wn.retail.cm.posif.DenominationCount[] denominations);

        /// <summary>
        /// Unlike startDeposit, denominations come before options here and reference comes last, so
        /// arguments cannot be copied across in the same order. The EnumSet elements are
        /// DispenseOption, recorded only in the Signature string.
        /// </summary>
        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        [Signature("(I[Lcom/wn/retail/cm/posif/CurrencyAmount;[Lcom/wn/retail/cm/posif/DenominationCount;Ljava/util/EnumSet<Lcom/wn/retail/cm/posif/DispenseOption;>;Ljava/lang/String;)Lcom/wn/retail/cm/posif/SystemInfo;")]
        com.wn.retail.cm.posif.SystemInfo startDispense(System.Int32 deviceId, com.wn.retail.cm.posif.CurrencyAmount[] amounts, com.wn.retail.cm.posif.DenominationCount[] denominations, java.util.EnumSet options, System.String reference);

        /// <summary>
        /// Adds cassetteId after deviceId and otherwise keeps the parameter order of startDispense.
        /// </summary>
        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        [Signature("(II[Lcom/wn/retail/cm/posif/CurrencyAmount;[Lcom/wn/retail/cm/posif/DenominationCount;Ljava/util/EnumSet<Lcom/wn/retail/cm/posif/DispenseOption;>;Ljava/lang/String;)Lcom/wn/retail/cm/posif/SystemInfo;")]
        com.wn.retail.cm.posif.SystemInfo startDispenseEx(System.Int32 deviceId, System.Int32 cassetteId, com.wn.retail.cm.posif.CurrencyAmount[] amounts, com.wn.retail.cm.posif.DenominationCount[] denominations, java.util.EnumSet options, System.String reference);

        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        com.wn.retail.cm.posif.SystemInfo cancelDelayedDispense();

        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        com.wn.retail.cm.posif.DispenseInfoData getDispenseInfo();

        /// <summary>
        /// Same parameter order as startDispense, but the EnumSet elements must be CollectOption,
        /// which only the Signature string records.
        /// </summary>
        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        [Signature("(I[Lcom/wn/retail/cm/posif/CurrencyAmount;[Lcom/wn/retail/cm/posif/DenominationCount;Ljava/util/EnumSet<Lcom/wn/retail/cm/posif/CollectOption;>;Ljava/lang/String;)Lcom/wn/retail/cm/posif/SystemInfo;")]
        com.wn.retail.cm.posif.SystemInfo startCollect(System.Int32 deviceId, com.wn.retail.cm.posif.CurrencyAmount[] amounts, com.wn.retail.cm.posif.DenominationCount[] denominations, java.util.EnumSet options, System.String reference);

        /// <summary>
        /// Takes both a source cassetteId and a targetCassetteId, which is why the Signature begins
        /// with three ints (III).
        /// </summary>
        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        [Signature("(III[Lcom/wn/retail/cm/posif/CurrencyAmount;[Lcom/wn/retail/cm/posif/DenominationCount;Ljava/util/EnumSet<Lcom/wn/retail/cm/posif/CollectOption;>;Ljava/lang/String;)Lcom/wn/retail/cm/posif/SystemInfo;")]
        com.wn.retail.cm.posif.SystemInfo startCollectEx(System.Int32 deviceId, System.Int32 cassetteId, System.Int32 targetCassetteId, com.wn.retail.cm.posif.CurrencyAmount[] amounts, com.wn.retail.cm.posif.DenominationCount[] denominations, java.util.EnumSet options, System.String reference);

        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        com.wn.retail.cm.posif.CollectInfoData getCollectInfo();

        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        com.wn.retail.cm.posif.SystemInfo clearRemovableCassetteCounters(System.Int32 deviceId, System.Int32 cassetteId);

        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        com.wn.retail.cm.posif.SystemInfo unlockRemovableCassette(System.Int32 deviceId, System.Int32 cassetteId);

        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        com.wn.retail.cm.posif.SystemInfo confirmStockChanged(System.Int32 deviceId);

        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        com.wn.retail.cm.posif.SystemInfo lockDevice(System.Int32 deviceId, System.Boolean locked);

        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        com.wn.retail.cm.posif.SystemInfo resetDevice(System.Int32 deviceId);

        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        System.Boolean getSensorStatus(System.Int32 deviceId, System.String sensorName);

        /// <summary>
        /// The three journal getters share one signature, an Int64 entryId to a JournalEntryData,
        /// and differ only by name.
        /// </summary>
        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        com.wn.retail.cm.posif.JournalEntryData getJournalEntry(System.Int64 entryId);

        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        com.wn.retail.cm.posif.JournalEntryData getJournalEntryMedium(System.Int64 entryId);

        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        com.wn.retail.cm.posif.JournalEntryData getJournalEntryFull(System.Int64 entryId);

        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        com.wn.retail.cm.posif.SystemInfo accountingCutoff();

        /// <summary>
        /// getNextJournalEntryId and getPrevJournalEntryId take and return an Int64 entry id, the
        /// same type the journal getters above accept.
        /// </summary>
        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        System.Int64 getNextJournalEntryId(System.Int64 entryId);

        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        System.Int64 getPrevJournalEntryId(System.Int64 entryId);

        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        com.wn.retail.cm.posif.SystemInfo silentAlarm(System.Int32 deviceId);

        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        com.wn.retail.cm.posif.InkingStatus getInkingStatus(System.Int32 deviceId, System.Int32 cassetteId);

        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        com.wn.retail.cm.posif.ClientId getActiveClientId();

        /// <summary>
        /// The only void method here. KeyValuePair is this package's own type, not the
        /// System.Collections.Generic struct.
        /// </summary>
        [Throws(new string[] { "com.wn.retail.cm.posif.MethodException" })]
        void broadcast(com.wn.retail.cm.posif.KeyValuePair[] values);
    }
}
