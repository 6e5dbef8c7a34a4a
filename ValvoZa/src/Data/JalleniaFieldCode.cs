namespace ValvoZa.Data
{
    using System;

    /// <summary>
    /// Jallenia fields declarations.
    /// </summary>
    public enum JalleniaFieldCode
    {
        /// <summary>
        /// Negative value lies outside every wire code, so it can mark a grouping node without
        /// colliding with a real field.
        /// </summary>
        BaseGroup = -1,
        /// <summary>
        /// Negative like BaseGroup, so an unset field can never be mistaken for a code read off the
        /// wire.
        /// </summary>
        Unknown = -2,   //field has not been set (currently only for TransactionContext objects)
        ServiceType = 0x08,  //Charakterystyka Zapytania (Rodzaj zaspokojenia, GSM-Top-up, etc.)
        CardType = 0x09,  //Rodzaj karty (visa, mc, etc.)
        AuthId = 0x0A,  //Numer identyfikacyjny transakcji AUTH
        Code = 0x0B,  //Bankowy kod funkcji
        CurrencyCode = 0x0C,  //Kod waluty
        /// <summary>
        /// Amount and Total share the same value rule: a non-zero count of the currency's base
        /// unit, at most nine digits.
        /// </summary>
        Amount = 0x0D,  //Kwota w podstawowej jednostce waluty (dopuszczalne non zero i 9-cyfrowe)
        Cash = 0x0E,  //Czy jest gotówka w transakcji: 0 – nie ma gotówki 1 - jest gotowka
        Card = 0x0F,  //Nazwa karty i pobrane dane odczytane z karty,
        Cashier = 0x10,  //Nazwa operatora
        Ticket = 0x11,  //Numer paragonu
        Checked = 0x12,  //Akceptacja transakcji przez kasjera
        Total = 0x13,  //Kwota w podstawowej jednostce waluty (dopuszczalne non zero i 9-cyfrowe)

        PktOptions = 0x14,
        StoreNumber = 0x15,  //Numer unikatowy kasy/sklepu do logowania po numerze sklepu
        HddSerial = 0x16, // Jallenia Generic Header field
        FprnSerial = 0x17,  //Jallenia Generic Header field

        MerchCrc = 0x18,
        Language = 0x19,
        BinVerification = 0x1a,
        Bin = 0x1b,
        ExtendedBin = 0x1d,
        /// <summary>
        /// Carries raw bytes; reading it as text can alter or cut the value, so keep it as a byte
        /// buffer.
        /// </summary>
        PinBlock = 0x1e, // Warning! this is a buffer, not a string
        /// <summary>
        /// Raw bytes like PinBlock; do not pass it through string conversion.
        /// </summary>
        Ksn = 0x1f,  // Warning! this is a buffer, not a string

        BusinessDay = 0x23,
        CashierLanguage = 0x24,
        ClientLanguage = 0x25,
        JalleniaWorkMode = 0x26,
        /// <summary>
        /// Alphanumeric, unlike AuthId, so keep the two codes apart when a terminal needs letters
        /// in the identifier.
        /// </summary>
        AuthId2 = 0x28, // AuthId field for special handling in Equinox terminals (alphanumeric)
        CancelReason = 0x29,
        /// <summary>
        /// Holds seven bytes, not a formatted date string.
        /// </summary>
        OrgDate = 0x2a, // Byte(7)
        OrgPosno = 0x2b,
        OrgTicket = 0x2c,
        OrgStoreNumber = 0x2d,
        ReturnReason = 0x2e,

        Password = 0x32,
        InfReject = 0x33,
        PosFlags1 = 0x34,
        PosFeatures = 0x35,
        CancellationStrategy = 0x3b,
        PhoneNr = 0x3c,  //Nr telefonu dla telecode - jeśli nie podano wtedy kod sms-owy liczony jest z kk [cekowane do PHONENR_LEN]
        CancelStatus = 0x3d,
        ClientId = 0x3f,  //Identyfikator klienta - karta z pinem dla AMENU
        MerchandiseIndex = 0x40, // Barcode filled by text editor
        Plu = 0x41, // Barcode filled by scanner
        PluParams = 0x42,
        PayParams = 0x43,
        AdditionalData = 0x44, // --> Athoryzacja
        ProductLinePrintout = 0x45, // --> Athoryzacja

        PrintoutMode = 0x46,
        /// <summary>
        /// The bank assigns this terminal identifier; an empty value is not allowed.
        /// </summary>
        Tid = 0x47,  // Terminal Identifier (n8) - must not be empty (assigned by bank)
        Mid = 0x48,

        Result = 0x4b,
        Msg = 0x4c,  //Tekst wyswietlony przez JalleNia - dowolne kody OCP
        OrgResult = 0x4d,
        ResultFlags = 0x4e,
        GetStatusResult = 0x4f,
        CardName = 0x50,

        CardPan = 0x51,  // Card PAN (Primary Account Number)
        ExpireDay = 0x52,
        ExpireMonth = 0x53,
        ExpireYear = 0x54,
        CashierName = 0x55,
        ExpireDayStr = 0x56,
        ExpireMonthStr = 0x57,
        ExpireYearStr = 0x58,
        CardReadMode = 0x59,
        TransId = 0x5a,
        TransType = 0x5b,
        TransDate = 0x5c,
        Token = 0x5d, // Generic Header
        Url = 0x5e,
        PrepaidSerial = 0x5f,
        ProductFlags = 0x60,

        HeaderType = 0x62,
        AcquirerStr = 0x63,
        Acquirer = 0x64,
        AuthCode = 0x65,
        AuthCodeFmt = 0x66,
        Rrn = 0x67,

        Cc = 0x68,  //Credit card name (e.g. VISA)

        BatchTime = 0x69,  // Kiedy zrobic wsad (nastapil logon)

        /// <summary>
        /// When a logon has taken place the trace number must stay below 500.
        /// </summary>
        Stan = 0x6a,  // trace number (Numer akceptacyjny - jesli wystapil logon to musi byc < 500)
        CcDescr = 0x6b,
        ReferalCheckCode = 0x6c, // Checkcode type for "Referal" transactions
        ResponseFlags = 0x6d,

        TransAmount = 0x6e,  // all response fields are in group Amounts
        CashAmount = 0x6f,
        Discount = 0x70,
        Commission = 0x71,
        Interest = 0x72,
        CommissionVat = 0x73,
        AmountVat = 0x74,

        ExtraData = 0x75,
        JalleniaInternalUse_InternalData = 0x76,
        /// <summary>
        /// Code is reused: per its own note it also maps to the request text field in the response
        /// and printout groups.
        /// </summary>
        TitleText = 0x77,  // jalleniaREQ ptText1 in groups: responseRec, respPrintouts
        PrintText1 = 0x78,
        PrintText2 = 0x79,
        Pt2Flags = 0x7a,
        AcceptanceText = 0x7b,
        Marketing = 0x7c,
        SignatureText = 0x7d,
        /// <summary>
        /// Code is reused: per its own note it also maps to the return code in the response group.
        /// </summary>
        PtOrder = 0x7e,  // jalleniaRESP returnCode in group responseRec
        Pt1Flags = 0x7f,
        DccRateStr = 0x80,
        DccRateDate = 0x81,
        /// <summary>
        /// Code is reused: per its own note it also maps to the network identifier in the response
        /// group.
        /// </summary>
        TeleCode = 0x82,  // jalleniaRESP networkId in group responseRec
        HashCode = 0x83,
        ProductName = 0x84,
        ProductCode = 0x85,
        ProductProvider = 0x86,
        Biller = 0x87,
        Paydate = 0x88,
        Invoice = 0x89,
        Account = 0x8A,
        DccCardType = 0x8B,
        SeedCode = 0x8C,

        DccAmount = 0x8D,
        DccCurrencyStr = 0x8E,   // see DccFxRateSource for remarks
        DccFxRate = 0x8F,

        CurrencyStr = 0x90, // used in responses only

        DccPrec = 0x91,
        DccCommissionAmount = 0x92,
        DccMarkUp = 0x93,
        DccStatement = 0x94,
        DccFxRateSource = 0x95, // FX rate is accompanied by a timestamp and other information from an external source

        PosDatetime = 0x96,
        /// <summary>
        /// Overridden whenever Communication.ResponseTimeout is non-zero, so setting this alone may
        /// have no effect.
        /// </summary>
        PosTimeout = 0x97,  // 'Timeout 'for the pos terminal.This value will be overwritten if Communication.ResponseTimeout is non - zero
        PosRetry = 0x98,
        PosAcktimeout = 0x99,
        PosParams = 0x9a,
        PosConfig = 0x9b,
        AModuleVersion = 0x9c,
        PosVersion = 0x9d,

        PinpadSpeed = 0xa0,
        PinpadBits = 0xa1,
        PinpadParity = 0xa2,
        PinpadStopbits = 0xa3,
        PinpadRetry = 0xa4,
        PinpadTimeout = 0xa5,
        PinpadOptions = 0xa6,
        PinpadName = 0xa7,

        /// <summary>
        /// Not mapped in the XML format, so it only travels in the binary encoding.
        /// </summary>
        CmdGetInputOptions = 0xa8, // Warning! field not mapped on XML format !

        EmvArqc = 0xa9,
        EmvTc = 0xaa,
        EmvAac = 0xab,
        EmvAid = 0xac,
        EmvPsn = 0xad,
        EmvAtc = 0xae,
        EmvArc = 0xaf,
        EmvTags = 0xb0,
        CardBalanceAmnt = 0xb1,
        CardBalanceCurr = 0xb2,
        CardBalancePrec = 0xb3,
        OprCode = 0xb4,
        OprTimeout = 0xb5,
        OprOptions = 0xb6,
        OprResult = 0xb7,
        OprLast = 0xb8,
        PktSeqnum = 0xb9,
        PktMaxnum = 0xba,
        OprParams = 0xbb,
        CmdPinPadMsg = 0xbc,
        CmdGetInputPosMsg = 0xbd,

        OfflProductsInfo = 0xbe,
        OfflId = 0xbf,
        OfflCommands = 0xc0,

        /// <summary>
        /// Not mapped in the XML format, like CmdGetInputOptions.
        /// </summary>
        PktPosno = 0xc1, // Warning! field not mapped on XML format !

        ResponseFlags2 = 0xc7,

        CmdRec = 0xc8,
        CmdCode = 0xc9,
        CmdTimeout = 0xca,
        CmdMsg = 0xcb,
        CmdInputLen = 0xcc,
        CmdInputMask = 0xcd,
        CmdInputOption = 0xce,
        CmdDefault = 0xcf,
        CmdPrompt = 0xd0,
        CmdBuf = 0xd1,
        CmdAnsRec = 0xd2,
        CmdResult = 0xd3,
        CmdInputMode = 0xd4,
        CmdAns = 0xd5,
        CmdNum = 0xd6,
        CmdOptions = 0xd7,
        CmdMinVal = 0xd8,
        CmdMaxVal = 0xd9,
        CmdId = 0xda,
        
        Bank = 0xdb,
        ReservationNo = 0xde,
        ContractNo = 0xdf,
        SupervisorNo = 0xe0,
        CertificateName = 0xe1,
        CertificateData = 0xe2,
        CertificateFormat = 0xe3,
        PrivateKeyData = 0xe4,
        PrivateKeyPswd = 0xe5,
        BalanceRec = 0xe6,
        BalanceAmount = 0xe7,
        /// <summary>
        /// Used internally for the El-Card balance request only.
        /// </summary>
        AccountType = 0xe8, // Warning! El-Card balance request internal usage ! 
        CardSn = 0xe9,
        CardCryptogram = 0xea,
        
        /// <summary>
        /// Specific to El-Card; other flows do not use it.
        /// </summary>
        PaymentMeansId = 0xeb, // Warning! El-Card specific field ! 

        PosData = 0xEC,
        PosDataCrc = 0xED,
        DetailRec = 0xf0,
        DetailType = 0xf1,
        DetailAmount = 0xf2,
        DetailData = 0xf3,
        CouponText = 0xF4,
        CouponTitle = 0xF5,
        CardHash = 0xF6,
        BatchId = 0xf7,
        BatchResult = 0xf8,
        BatchService = 0xf9,
        BatchSumType = 0xfa,
        SumTransType = 0xfb,
        SumTransAmount = 0xfc,
        SumTransCount = 0xfd,

        TelecodePFlags = 0xfe,
        BarcodeType = 0xff,
        /// <summary>
        /// Codes from here on exceed one byte, so the field code cannot be written as a single
        /// byte.
        /// </summary>
        TelecodeFallbackPolicy = 0x0100,

        CouponNumber = 0x0101,
        CouponPFlags = 0x102,
        PrintoutFlags = 0x0103
    };
}
