namespace ValvoZa.Data
{
    using System;

    public enum JalleniaInfRejectValue : byte
    {
        Ok = 0,
        Rejected = 1,
        CodeNotEntered = 2
    };

    enum JalleniaGroupTag
    {
        /// <summary>
        /// Group is set far above the wire tags 0 to 3 so it never clashes with a tag read from a
        /// packet.
        /// </summary>
        Value = 0, BeginGroup = 1, EndGroup = 2, ValueWithDataLength = 3, Group = 1000
    };

    public enum JalleniaLanguageValue : byte
    {
        Polish = 1,
    };

    public enum JalleniaServiceTypeValue : byte
    {
        Card = 1,
        Product = 2,
        BillPayment = 3,
        MobilePayment = 4,
        Credit = 7,
    };


    public enum JalleniaHeaderTypeValue : byte
    {
        GenericHeader = 1,
        GsmHeader = 2,
    };

    public enum JalleniaReturnReasonValue : byte
    {
        StandardReturn = 1,
        ComplaintReturn = 2,
    };

    public static class JalleniaWorkMode
    {
        /// <summary>
        /// Sent as single-letter strings, not as enum values.
        /// </summary>
        public const string Primary = "P";
        public const string Backup = "B";
    };

    /// <summary>
    /// Each acknowledgement code is its request code plus 100, e.g. AthReq 1 is answered by
    /// AthReqAck 101; keep that spacing when adding codes. AthCertificateReq, AthCertificateResp
    /// and AthBusy have no such pair.
    /// </summary>
    public enum JalleniaPacketCode
    {
        /// <summary>
        /// Authorization Request
        /// </summary>
        AthReq = 1,

        /// <summary>
        /// Authorization Request Ack
        /// </summary>
        AthReqAck = 101,

        /// <summary>
        /// Authorization Response
        /// </summary>
        AthResp = 2,

        /// <summary>
        /// Authorization Response Ack
        /// </summary>
        AthRespAck = 102,

        /// <summary>
        /// Authorization – Information Referral
        /// </summary>
        AthInfReferal = 3,

        /// <summary>
        /// Authorization – Information Referral Ack
        /// </summary>
        AthInfAckReferal = 103,

        /// <summary>
        /// Authorization – Information Manual
        /// </summary>
        AthInfManual = 4,

        /// <summary>
        /// Authorization – Information Manual Ack
        /// </summary>
        AthInfAckManual = 104,

        /// <summary>
        /// Authorization Repeat
        /// </summary>
        AthRep = 12,

        /// <summary>
        /// Authorization Repeat Ack
        /// </summary>
        AthRepAck = 112,

        /// <summary>
        /// Authorization Repeat Referral
        /// </summary>
        AthRepReferal = 13,

        /// <summary>
        /// Authorization Repeat Ack Referral
        /// </summary>
        AthRepAckReferal = 113,

        /// <summary>
        /// Authorization Repeat Manual
        /// </summary>
        AthRepManual = 14,

        /// <summary>
        /// Authorization Repeat Ack Manual
        /// </summary>
        AthRepAckManual = 114,

        /// <summary>
        /// 	Authorization - Reference Repeat Cancellation
        /// </summary>
        AthRepMinus = 15,

        /// <summary>
        /// Authorization - Reference Repeat Cancellation Ack
        /// </summary>
        AthRepMinusAck = 115,

        /// <summary>
        /// Authorization Processing required
        /// </summary>
        AthPcheck = 30,

        /// <summary>
        /// Authorization Processing required Ack
        /// </summary>
        AthPcheckAck = 130,

        /// <summary>
        /// Authorization Processing Response
        /// </summary>
        AthPcheckResp = 31,

        /// <summary>
        /// Authorization Processing Response Ack
        /// </summary>
        AthPcheckRespAck = 131,

        /// <summary>
        /// Pin Pad Message
        /// </summary>
        AthCmd = 40,

        /// <summary>
        /// Pin Pad Message from PIN Pad
        /// </summary>
        AthCmdAck = 140,

        /// <summary>
        /// Pin Pad Message from Entry POS
        /// </summary>
        AthCmdAns = 41,

        /// <summary>
        /// Pin Pad Message from Entry POS Ack
        /// </summary>
        AthCmdAnsAck = 141,

        /// <summary>
        /// Operation Request
        /// </summary>
        AthOpr = 50,

        /// <summary>
        /// Operation Request Ack
        /// </summary>
        AthOprAck = 150,

        /// <summary>
        /// Operation Response
        /// </summary>
        AthOprAns = 51,

        /// <summary>
        /// Operation Response Ack
        /// </summary>
        AthOprAnsAck = 151,

        /// <summary>
        /// Get Products for Offline Mode
        /// </summary>
        AthGetoffl = 52,

        /// <summary>
        /// Get Products for Offline Mode Ack
        /// </summary>
        AthGetofflAck = 152,

        /// <summary>
        /// Get Next Chunk of Products for Offline Mode
        /// </summary>
        AthNextoffl = 54,

        /// <summary>
        /// Get Next Chunk of Products for Offline Mode Ack
        /// </summary>
        AthNnextofflAck = 154,

        /// <summary>
        /// Get Products for Offline Mode Response
        /// </summary>
        AthGetofflAns = 53,

        /// <summary>
        /// Get Products for Offline Mode Response Ack
        /// </summary>
        AthGetofflAnsAck = 153,

        /// <summary>
        /// Batch of Offline Operations
        /// </summary>
        AthBatchoffl = 55,

        /// <summary>
        /// Batch of Offline Operations Ack
        /// </summary>
        AthBatchofflAck = 155,

        /// <summary>
        /// Batch of Offline Operations Response
        /// </summary>
        AthBatchofflAns = 56,

        /// <summary>
        /// Batch of Offline Operations Response Ack
        /// </summary>
        AthBatchofflAnsAck = 156,

        /// <summary>
        /// Certificate Request
        /// </summary>
        AthCertificateReq = 60,

        /// <summary>
        /// Certificate Response
        /// </summary>
        AthCertificateResp = 61,

        /// <summary>
        /// 	Busy Manager
        /// </summary>
        AthBusy = 200,
    };

    public enum JalleniaResultValue : byte
    {
        /// <summary>
        /// Values are sparse (no 6, then jumps to 20, 30 and 100); map them by name, not as a
        /// contiguous range.
        /// </summary>
        Ok = 1, Reject = 2, Referal = 3, Check = 4, Manual = 5,
        Cashback = 7, CheckOk = 8, AkartCardInactive = 9,
        JalleniaInternalUse_Reroute = 10,
        RedirectToWwwForm = 20,
        RedirectToAkart = 21,
        Hold30 = 30,
        PartiallyAccepted = 100,
    };

    public enum CancellationStrategyValue : byte
    {
        CancellationAndRep = 1,
        CancellationOnly = 2,
        CancellationImpossible = 3,
    };

    public enum CancelStatusValue : byte
    {
        ReceiptCancelled = 1,
    };

    public enum JalleniaTransTypeValue : byte
    {
        Authorization = 1,
        Cancellation = 4,
        Refund = 8,
        /// <summary>
        /// Values are powers of two, like bits, though the enum is not marked as flags.
        /// </summary>
        RefundCancellation = 16,
    };

    public enum JalleniaGetStatusResultValue : byte
    {
        Ok = 1,
        Error = 2,
        NotFound = 3,
        Pending = 4,
    };

    public enum CardReadModeValue
    {
        Magnetic = 1,
        Manual = 2,
        Chip = 3,
        Scanner = 5,
        Contactless = 7,
        CardToken = 9,
    };

    /// <summary>
    /// Bit set the point of sale uses to advertise which features it supports.
    /// </summary>
    [Flags]
    public enum JalleniaPos1Flags
    {
        None = 0,
        GembProCardSupported = 1 << 0, // Gemb Pro Mode
        ClientIdVerificationSupported = 1 << 1, // AMENU
        /// <summary>
        /// Enables the layout output together with the print-flag fields, service function 0x2000
        /// and newer responses such as the service-function response.
        /// </summary>
        JalleniaLayoutSupported = 1 << 2, // ActXML Standard Output + ePt1/2Flags + ServiceFn(0x2000) + Handling new responses (such as Service Function Response)
        EncryptedCmdBufSupported = 1 << 3,
        AsyncCommandHandlingSupported = 1 << 4,
    };

    [Flags]
    public enum TelecodePFlagsValue : byte
    {
        /// <summary>
        /// Zero is the no-bit case, so a value tests as Text only when the Barcode bit is clear.
        /// </summary>
        Text = 0,
        Barcode = 1 << 0
    };
    /// <summary>
    /// Declared as flags, yet Text (2) and PlainText (1) read as separate choices; the default of
    /// zero is Rollback.
    /// </summary>
    [Flags]
    public enum TelecodeFallbackPolicyValue : byte
    {
        Rollback = 0,
        PlainText = 1,
        Text = 2
    };
    [Flags]
    public enum CouponPFlagsValue : byte
    {
        Text = 0,
        Barcode = 1 << 0
    };
    [Flags]
    public enum JalleniaPluParamsFlags : byte
    {
        None = 0x00,
        EnteredByKeyboard = 1 << 0,
        EnteredByScanner = 1 << 1,
        BarcodeNotAvailable = 1 << 2,
    };

    [Flags]
    public enum JalleniaPktOptionsFlags : ushort
    {
        /// <summary>
        /// Zero means no bits set, so it cannot be tested with HasFlag; compare for equality
        /// instead.
        /// </summary>
        PacketFromCashRegister = 0x00,
        PacketFromJalleniaPzwroty = 1 << 0,
        PacketFromJalleniaAmenu = 1 << 1,
        CheckMerchantId = 1 << 2,
        CancellationFromAmenuOfNotConfirmedAuthorization = 1 << 3,
        SilentPCheck = 1 << 4,
        RequestForPinpadConfiguration = 1 << 5,
        CashierLogin = 1 << 6,
        CashierLogout = 1 << 7,
        RespResendRequest = 1 << 8,
        EVoucherTelecodePrintProblem = 1 << 9,
        JalleniaInternalUse_AuthorizationWasGeneratedAutomatically = 1 << 10,
        PacketFromWwwApplication = 1 << 11,
        /// <summary>
        /// Bit 12 is skipped; JalleniaServiceFunction is 0x2000, matching the service function value
        /// named in JalleniaLayoutSupported.
        /// </summary>
        JalleniaServiceFunction = 1 << 13,
    };

    public enum JalleniaPrintoutModeValue : byte
    {
        /// <summary>
        /// Plain values 1 to 3, not flags; 3 is its own value and not a bitwise combination of 1
        /// and 2.
        /// </summary>
        AdditionalPrintoutsOnly = 1,
        ReceiptOnly = 2,
        ReceiptAndAdditionalPrintouts = 3
    };

    [Flags]
    public enum PrintoutFlagsValue
    {
        MaskSerialNumber = 1 << 0
    };

    [Flags]
    public enum JalleniaProductFlags : byte
    {
        TopUp = 1 << 0,
        Voucher = 1 << 1,
        FinalPrice = 1 << 2,
        AskForAcceptance = 1 << 3,
        CancelByRepMinus = 1 << 4,
        MoneyTransfer = 1 << 5,
        Insurance = 1 << 6,
        AnotherPrepaid = 1 << 7,
    };

    public enum BatchResultValue
    {
        Ok = 0,
        Inconsistent = 1,
        NoConnection = 2,
        Error = 3
    };

    public enum BatchServiceValue
    {
        EftAndMobilePayments = 1,
        OnlineProducts = 2,
        BillPayments = 3
    };

    public enum BatchSumTypeValue
    {
        JalleniaCounters = 1,
        HostCounters = 2,
    };

    public enum BatchSumTransTypeValue
    {
        Sale = 1,
        Return = 2,
        Cashback = 3,
        All = 4
    };

    [Flags]
    public enum JalleniaPinpadOptionsFlags : byte
    {
        AckNakMethod = 0x01,
        EscapeEtx = 0x02
    }

    [Flags]
    public enum JalleniaResponseFlags : ushort
    {
        None = 0,
        Signature = 1 << 0,
        Emv = 1 << 1,
        Dcc = 1 << 2,
        Pin = 1 << 3,
        CustomerId = 1 << 4,
        VerifyReferalCheckcode = 1 << 5,
        AskToPrintReceiptForCustomer = 1 << 6,
        AskToPrintReceiptForCashier = 1 << 7,
        CustomerVerificationNotRequired = 1 << 8,
        DoNotPrintReceiptForCustomer = 1 << 9,
        DoNotPrintReceiptForCashier = 1 << 10,
        EftAuthorizationWithCommission = 1 << 11,
        CanNotBeCancelled = 1 << 12,
    };

    [Flags]
    public enum JalleniaResponseExtraFlags
    {
        VerifiedByDevice = 1 << 0,
        /// <summary>
        /// Bit 1 is not used in this enum.
        /// </summary>
        CashierConfirmationRequired = 1 << 2
    };

    [Flags]
    public enum JalleniaResultFlags
    {
        Unspecified = 0,
        JalleniaError = 1 << 0,
        ConnErr = 1 << 1,
        InstantSwitch = 1 << 2,
        LocalReject = 1 << 3,
        HostReject = 1 << 4,
        JalleniaReject = 1 << 5,
        PickUpCard = 1 << 6,
        InsufficientFunds = 1 << 7,
        ActivatedGiftCard = 1 << 8,
        UserCancel = 1 << 9,
        /// <summary>
        /// Bits 10 to 14 are not used; Voided is the top bit of a 16-bit value (0x8000).
        /// </summary>
        Voided = 1 << 15
    };

    [Flags]
    public enum JalleniaPt1Flags
    {
        AlwaysPrintCommission = 1 << 0,
        AlwaysPrintDiscount = 1 << 1,
        AlwaysPrintInterest = 1 << 2,
        AlwaysPrintTotal = 1 << 3
    };

    [Flags]
    public enum JalleniaPt2Flags : byte
    {
        PVal = 1 << 0,
        PFld = 1 << 1,
        NoMarketing = 1 << 2,
        NoAcceptance = 1 << 3,
        JalleniaLayout = 1 << 4,
        JalleniaDccLayout = 1 << 5,
    };
}
