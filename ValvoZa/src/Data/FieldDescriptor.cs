using System;
using System.IO;
using System.Collections;

namespace ValvoZa.Data
{
	/// <summary>
	/// Структура описывающая характеристики поля. 
	/// </summary>
	internal struct FieldDictionaryEntry
	{
		/// <summary>
		/// Этот член устанавливает и возвращает длину поля.
		/// </summary>
		public ushort Length
		{
			get
			{
				return this.length;
			}
			set
			{
				this.length = value;
			}
		}
		
		/// <summary>
		/// Этот член устанавливает и возвращает метку поля.
		/// </summary>
		public JalleniaGroupTag Tag
		{
			get
			{
				return this.tag;
			}
			set
			{
				this.tag = value;
			}
		}
		
		/// <summary>
		/// Этот член устанавливает и возвращает тип данных, который используется 
		/// для хранения значения соответствующего полю.
		/// </summary>
		/// <remarks>
		/// Например, правильное значение данного поля может быть:
		/// . Int16 (короткое целое)
		/// . Byte  (беззнаковый байт)
		/// </remarks>
		public TypeCode TypeCode
		{
			get
			{
				return this.typeCode;
			}
			set
			{
				this.typeCode = value;
			}
		}
		
		/// <summary>
		/// Этот член устанавливает и возвращает тип перечисления, 
		/// который ссылается область допустимых значений для данного 
		/// перечисления. 		
		/// </summary>
		/// <remarks>
		/// Поля, имеющие указанный тип, также должны обеспечить 
		/// соответствующий тип данных, помещенный в поле TypeCode.
		/// </remarks>
		public Type EnumType
		{
			get
			{
				return this.enumType;
			}
			set
			{
				this.enumType = value;
			}
		}
		
		/// <summary>
		/// Этот член устанавливает и возвращает ограничения длины поля.
		/// </summary>
		public Length LengthRestriction
		{
			get
			{
				return this.lengthRestriction;
			}
			set
			{
				this.lengthRestriction = value;
			}
		}
		
		private ushort length;
		private JalleniaGroupTag tag;
		private TypeCode typeCode;
		private Type enumType;
		private Length lengthRestriction;
	}
	
	/// <summary>
	/// Класс описывающий словарь (набор) полей и их характеристик. Класс обеспечивает доступ 
	/// к коллекции объектов описывающих поля для упрощения операций валидации, сериализации 
	/// и десериализации объектов JalleniaPacket.
	/// </summary>
	/// <remarks>
	/// Ключом для коллекции является объект JalleniaFieldCode.
	/// </remarks>
	internal class FieldDictionary
	{
		/// <summary>
		/// Этот член возвращает эксземпляр FieldDictionary.
		/// </summary>
		/// <see cref="JalleniaPacket"/>
		public static FieldDictionary Instance
		{
			get
			{
				// The single instance is created by the static initializer. The whole catalogue is
				// therefore built once, on first use of the class.
				return FieldDictionary.instance;
			}
		}
		
		/// <summary>
		/// Этот член возвращает объект FieldDictionaryEntry, содержащий характеристики соответствующие 
		/// объекту JalleniaFieldCode.
		/// </summary>
		public FieldDictionaryEntry this[JalleniaFieldCode number]
		{
			get
			{
				// Hashtable returns null for a missing key, and unboxing null into this struct
				// throws NullReferenceException. Call Contains first for codes that may be absent.
				return (FieldDictionaryEntry) fields[number];
			}
		}

		/// <summary>
		/// Этот член тестирует ключ на предмет его наличия в коллекции. 
		/// </summary>
		/// <param name="number">JalleniaFieldCode предназначен для проверки на его наличие в FieldDictionary.</param>
		/// <returns>Член возвращает true, если предназначенный ключ имеет место в объекте FieldDictionary, в противном случае возвращается false.</returns>
		public bool Contains(JalleniaFieldCode number)
		{
			// The key is the boxed enum value. Lookups match only entries added under the same
			// JalleniaFieldCode.
			return fields.ContainsKey(number);
		}
		
		/// <summary>
		/// Конструктор создает экземпляр коллекции полей и заполняет его.
		/// </summary>
		private FieldDictionary()
		{			
			// Common
	        Add (JalleniaFieldCode.ServiceType, 1, TypeCode.Byte, typeof(JalleniaServiceTypeValue));
	        Add (JalleniaFieldCode.CardType, 1, TypeCode.Byte, typeof(JalleniaCardTypeValue));
	        Add (JalleniaFieldCode.AuthId, 11, TypeCode.String);
	        Add (JalleniaFieldCode.Code, 2, TypeCode.UInt16, typeof(JalleniaCodeValue));
	        Add (JalleniaFieldCode.CurrencyCode, 2, TypeCode.UInt16);
	        Add (JalleniaFieldCode.Amount, 4, TypeCode.Int32);
	        Add (JalleniaFieldCode.Cash, 4, TypeCode.Int32);
	        Add (JalleniaFieldCode.Card, 40, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.Cashier, 12, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.Ticket, 12, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.Checked, 1, TypeCode.Byte, typeof(JalleniaCheckedValue));
	        Add (JalleniaFieldCode.Total, 4, TypeCode.Int32);
	        Add (JalleniaFieldCode.PktOptions, 2, TypeCode.UInt16);
	        Add (JalleniaFieldCode.StoreNumber, 20, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.HddSerial, 20, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.FprnSerial, 20, TypeCode.String, Length.Max);
	        // TypeCode.Object entries carry raw bytes instead of a typed value, and their length
	        // is checked only as a maximum.
	        Add (JalleniaFieldCode.MerchCrc, 16, TypeCode.Object, Length.Max);
	        // Language passes Exact explicitly, which is the same rule the overloads without a
	        // restriction apply by default.
	        Add (JalleniaFieldCode.Language, 1, TypeCode.Byte, typeof(JalleniaLanguageValue), Length.Exact);
	        Add (JalleniaFieldCode.BinVerification, 1, TypeCode.Byte, typeof(JalleniaBinVerificationValue));
	        Add (JalleniaFieldCode.Bin, 6, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.ExtendedBin, 8, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.PinBlock, 8, TypeCode.String);
	        Add (JalleniaFieldCode.Ksn, 10, TypeCode.String);
	        Add (JalleniaFieldCode.BusinessDay, 6, TypeCode.String);
	        Add (JalleniaFieldCode.CashierLanguage, 2, TypeCode.String);
	        Add (JalleniaFieldCode.ClientLanguage, 2, TypeCode.String);
	        Add (JalleniaFieldCode.JalleniaWorkMode, 1, TypeCode.String);
	        Add (JalleniaFieldCode.AuthId2, 11, TypeCode.String);
	        Add (JalleniaFieldCode.CancelReason, 1, TypeCode.Byte, typeof(JalleniaCancelReasonValue));
	        Add (JalleniaFieldCode.OrgDate, 8, TypeCode.String);
	        Add (JalleniaFieldCode.OrgPosno, 2, TypeCode.UInt16);
	        Add (JalleniaFieldCode.OrgTicket, 12, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.OrgStoreNumber, 16, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.ReturnReason, 1, TypeCode.Byte, typeof(JalleniaReturnReasonValue));
	        Add (JalleniaFieldCode.Password, 50, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.InfReject, 1, TypeCode.Byte, typeof(JalleniaInfRejectValue));
	        // Flag-set fields hold combined enum bits, so Max is used here instead of the exact
	        // check that single-value enum fields get.
	        Add (JalleniaFieldCode.PosFlags1, 4, TypeCode.Int32, typeof(JalleniaPos1Flags), Length.Max);
	        // 9999 is used as the upper bound for open-ended text and blob fields. With
	        // Length.Max, any shorter value is accepted.
	        Add (JalleniaFieldCode.PosFeatures, 9999, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.CancellationStrategy, 1, TypeCode.Byte, typeof(CancellationStrategyValue));
	        Add (JalleniaFieldCode.PhoneNr, 12, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.CancelStatus, 1, TypeCode.Byte, typeof(CancelStatusValue));
	        Add (JalleniaFieldCode.ClientId, 20, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.MerchandiseIndex, 20, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.Plu, 128, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.PluParams, 1, TypeCode.Byte, typeof(JalleniaPluParamsFlags));
	        Add (JalleniaFieldCode.PayParams, 1, TypeCode.Byte);
	        // UInt16.MaxValue (65535) is the largest length the ushort Length can hold. It is also
	        // the upper bound of DataLength for the whole packet.
	        Add (JalleniaFieldCode.AdditionalData, UInt16.MaxValue, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.ProductLinePrintout, 500, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.PrintoutMode, 2, TypeCode.UInt16, typeof(JalleniaPrintoutModeValue));
	        Add (JalleniaFieldCode.Tid, 14, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.Mid, 15, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.Result, 1, TypeCode.Byte, typeof(JalleniaResultValue));
	        Add (JalleniaFieldCode.Msg, 80, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.OrgResult, 1, TypeCode.Byte, typeof(JalleniaResultValue));
	        Add (JalleniaFieldCode.ResultFlags, 4, TypeCode.Int32, typeof(JalleniaResultFlags), Length.Max);
	        Add (JalleniaFieldCode.GetStatusResult, 1, TypeCode.Byte, typeof(JalleniaGetStatusResultValue));
	        Add (JalleniaFieldCode.CardName, 30, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.CardPan, 20, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.ExpireDay, 2, TypeCode.UInt16);
	        Add (JalleniaFieldCode.ExpireMonth, 2, TypeCode.UInt16);
	        Add (JalleniaFieldCode.ExpireYear, 2, TypeCode.UInt16);
	        Add (JalleniaFieldCode.CashierName, 12, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.ExpireDayStr, 2, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.ExpireMonthStr, 2, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.ExpireYearStr, 2, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.CardReadMode, 1, TypeCode.Byte, typeof(CardReadModeValue));
	        Add (JalleniaFieldCode.TransId, 25, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.TransType, 1, TypeCode.Byte, typeof(JalleniaTransTypeValue));
	        Add (JalleniaFieldCode.TransDate, 12, TypeCode.String);
	        Add (JalleniaFieldCode.Token, 9999, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.Url, 9999, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.PrepaidSerial, 20, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.ProductFlags, 1, TypeCode.Byte, typeof(JalleniaProductFlags));
	        Add (JalleniaFieldCode.HeaderType, 1, TypeCode.Byte, typeof(JalleniaHeaderTypeValue));
	        Add (JalleniaFieldCode.AcquirerStr, 15, TypeCode.String, typeof(String), Length.Max);
	        Add (JalleniaFieldCode.Acquirer, 1, TypeCode.Byte, typeof(JalleniaAcquirerValue));
	        Add (JalleniaFieldCode.AuthCode, 12, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.AuthCodeFmt, 1, TypeCode.Byte, typeof(JalleniaAuthCodeFmtValue));
	        Add (JalleniaFieldCode.Rrn, 12, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.Cc, 2, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.BatchTime, 4, TypeCode.String, Length.Max);
	        // With no restriction given, this Int32 field must be exactly 4 bytes. SeedCode,
	        // BatchId and others that pass Max accept fewer bytes.
	        Add (JalleniaFieldCode.Stan, 4, TypeCode.Int32);
	        Add (JalleniaFieldCode.CcDescr, 60, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.ReferalCheckCode, 6, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.ResponseFlags, 2, TypeCode.UInt16, typeof(JalleniaResponseFlags));
	        Add (JalleniaFieldCode.TransAmount, 4, TypeCode.Int32);
	        Add (JalleniaFieldCode.CashAmount, 4, TypeCode.Int32);
	        Add (JalleniaFieldCode.Discount, 4, TypeCode.Int32);
	        Add (JalleniaFieldCode.Commission, 4, TypeCode.Int32);
	        Add (JalleniaFieldCode.Interest, 4, TypeCode.Int32);
	        Add (JalleniaFieldCode.CommissionVat, 1, TypeCode.SByte);
	        Add (JalleniaFieldCode.AmountVat, 1, TypeCode.SByte);
	        Add (JalleniaFieldCode.ExtraData, 30, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.JalleniaInternalUse_InternalData, 500, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.TitleText, 100, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.PrintText1, 1000, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.PrintText2, 300, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.Pt2Flags, 1, TypeCode.Byte, typeof(JalleniaPt2Flags));
	        Add (JalleniaFieldCode.AcceptanceText, 300, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.Marketing, 1000, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.SignatureText, 200, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.PtOrder, 5, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.Pt1Flags, 4, TypeCode.Int32, typeof(JalleniaPt1Flags));
	        Add (JalleniaFieldCode.DccRateStr, 20, TypeCode.String, Length.Max);
	        // Exact means this date string must be exactly 8 characters long, not merely at most
	        // 8.
	        Add (JalleniaFieldCode.DccRateDate, 8, TypeCode.String, Length.Exact);
	        Add (JalleniaFieldCode.TeleCode, 16, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.HashCode, 24, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.ProductName, 20, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.ProductCode, 10, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.ProductProvider, 1, TypeCode.Byte);
	        Add (JalleniaFieldCode.Biller, 20, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.Paydate, 6, TypeCode.String);
	        Add (JalleniaFieldCode.Invoice, 40, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.Account, 26, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.DccCardType, 26, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.SeedCode, 4, TypeCode.Int32, Length.Max);
	        Add (JalleniaFieldCode.DccAmount, 4, TypeCode.Int32);
	        Add (JalleniaFieldCode.DccCurrencyStr, 3, TypeCode.String);
	        Add (JalleniaFieldCode.DccFxRate, 4, TypeCode.Int32);
	        Add (JalleniaFieldCode.CurrencyStr, 3, TypeCode.String);
	        Add (JalleniaFieldCode.DccPrec, 1, TypeCode.Byte);
	        Add (JalleniaFieldCode.DccCommissionAmount, 4, TypeCode.Int32);
	        Add (JalleniaFieldCode.DccMarkUp, 2, TypeCode.UInt16);
	        Add (JalleniaFieldCode.DccStatement, 500, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.DccFxRateSource, 500, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.PosDatetime, 14, TypeCode.String);
	        Add (JalleniaFieldCode.PosTimeout, 1, TypeCode.Byte);
	        Add (JalleniaFieldCode.PosRetry, 1, TypeCode.Byte);
	        Add (JalleniaFieldCode.PosAcktimeout, 1, TypeCode.Byte);
	        Add (JalleniaFieldCode.PosParams, 200, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.PosConfig, 400, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.AModuleVersion, 20, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.PosVersion, 20, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.PinpadSpeed, 4, TypeCode.Int32, Length.Max);
	        Add (JalleniaFieldCode.PinpadBits, 1, TypeCode.Byte);
	        Add (JalleniaFieldCode.PinpadParity, 1, TypeCode.Byte);
	        Add (JalleniaFieldCode.PinpadStopbits, 1, TypeCode.Byte);
	        Add (JalleniaFieldCode.PinpadRetry, 1, TypeCode.Byte);
	        Add (JalleniaFieldCode.PinpadTimeout, 1, TypeCode.Byte);
	        Add (JalleniaFieldCode.PinpadOptions, 1, TypeCode.Byte, typeof(JalleniaPinpadOptionsFlags));
	        Add (JalleniaFieldCode.PinpadName, 30, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.CmdGetInputOptions, UInt16.MaxValue, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.EmvArqc, 32, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.EmvTc, 32, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.EmvAac, 32, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.EmvAid, 32, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.EmvPsn, 2, TypeCode.String);
	        Add (JalleniaFieldCode.EmvAtc, 4, TypeCode.String);
	        Add (JalleniaFieldCode.EmvArc, 2, TypeCode.String);
	        Add (JalleniaFieldCode.EmvTags, 500, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.CardBalanceAmnt, 4, TypeCode.Int32);
	        Add (JalleniaFieldCode.CardBalanceCurr, 3, TypeCode.String, Length.Exact);
	        Add (JalleniaFieldCode.CardBalancePrec, 1, TypeCode.Byte);
	        Add (JalleniaFieldCode.OprCode, 1, TypeCode.Byte);
	        Add (JalleniaFieldCode.OprTimeout, 2, TypeCode.UInt16);
	        Add (JalleniaFieldCode.OprOptions, 1, TypeCode.Byte);
	        Add (JalleniaFieldCode.OprResult, 1, TypeCode.Byte);
	        Add (JalleniaFieldCode.OprLast, 1, TypeCode.Byte);
	        Add (JalleniaFieldCode.PktSeqnum, 2, TypeCode.UInt16);
	        Add (JalleniaFieldCode.PktMaxnum, 2, TypeCode.UInt16);
	        Add (JalleniaFieldCode.OprParams, 50, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.CmdPinPadMsg, 300, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.CmdGetInputPosMsg, 300, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.OfflProductsInfo, 1000, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.OfflId, 4, TypeCode.UInt32);
	        Add (JalleniaFieldCode.OfflCommands, 1000, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.PktPosno, 2, TypeCode.UInt16);
	        Add (JalleniaFieldCode.ResponseFlags2, 4, TypeCode.Int32, typeof(JalleniaResponseExtraFlags));
	        // Group records such as CmdRec, CmdAnsRec, BalanceRec and DetailRec carry length 0 and
	        // TypeCode.Empty. Every other entry uses the Value tag.
	        Add (JalleniaFieldCode.CmdRec, 0, TypeCode.Empty, JalleniaGroupTag.Group);
	        Add (JalleniaFieldCode.CmdCode, 1, TypeCode.Byte, typeof(JalleniaCmdCodeValue));
	        Add (JalleniaFieldCode.CmdTimeout, 1, TypeCode.Byte);
	        Add (JalleniaFieldCode.CmdMsg, 300, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.CmdInputLen, 1, TypeCode.Byte);
	        Add (JalleniaFieldCode.CmdInputMask, 2, TypeCode.UInt16, typeof(JalleniaCmdInputMaskFlags));
	        Add (JalleniaFieldCode.CmdInputOption, 2, TypeCode.UInt16, typeof(JalleniaCmdInputOptionFlags));
	        Add (JalleniaFieldCode.CmdDefault, 20, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.CmdPrompt, 15, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.CmdBuf, 8000, TypeCode.Object, Length.Max);
	        Add (JalleniaFieldCode.CmdAnsRec, 0, TypeCode.Empty, JalleniaGroupTag.Group);
	        Add (JalleniaFieldCode.CmdResult, 1, TypeCode.Byte, typeof(JalleniaCmdResultValue));
	        Add (JalleniaFieldCode.CmdInputMode, 1, TypeCode.Byte, typeof(JalleniaCmdInputModeValue));
	        Add (JalleniaFieldCode.CmdAns, 8000, TypeCode.Object, Length.Max);
	        Add (JalleniaFieldCode.CmdNum, 1, TypeCode.Byte);
	        Add (JalleniaFieldCode.CmdOptions, 4, TypeCode.Int32, typeof(JalleniaCmdOptionsFlags), Length.Max);
	        Add (JalleniaFieldCode.CmdMinVal, 4, TypeCode.Int32, Length.Max);
	        Add (JalleniaFieldCode.CmdMaxVal, 4, TypeCode.Int32, Length.Max);
	        Add (JalleniaFieldCode.CmdId, 38, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.Bank, 40, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.ReservationNo, 20, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.ContractNo, 20, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.SupervisorNo, 40, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.CertificateName, 9999, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.CertificateFormat, 9999, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.CertificateData, 9999, TypeCode.Object, Length.Max);
	        Add (JalleniaFieldCode.PrivateKeyData, 9999, TypeCode.Object, Length.Max);
	        Add (JalleniaFieldCode.PrivateKeyPswd, 9999, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.BalanceRec, 0, TypeCode.Empty, JalleniaGroupTag.Group);
	        Add (JalleniaFieldCode.BalanceAmount, 4, TypeCode.Int32);
	        Add (JalleniaFieldCode.AccountType, 1, TypeCode.Byte, typeof(JalleniaAccountTypeValue));
	        Add (JalleniaFieldCode.CardSn, 128, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.CardCryptogram, 255, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.PaymentMeansId, 255, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.PosData, 9999, TypeCode.Object, Length.Max);
	        Add (JalleniaFieldCode.PosDataCrc, 255, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.DetailRec, 0, TypeCode.Empty, JalleniaGroupTag.Group);
	        Add (JalleniaFieldCode.DetailType, 2, TypeCode.UInt16);
	        Add (JalleniaFieldCode.DetailAmount, 4, TypeCode.Int32);
	        Add (JalleniaFieldCode.DetailData, 1000, TypeCode.Object, Length.Max);
	        Add (JalleniaFieldCode.CouponText, 9999, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.CouponTitle, 1000, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.CardHash, 16, TypeCode.String, Length.Exact);
	        Add (JalleniaFieldCode.BatchId, 4, TypeCode.Int32, Length.Max);
	        Add (JalleniaFieldCode.BatchResult, 1, TypeCode.Byte, typeof(BatchResultValue));
	        Add (JalleniaFieldCode.BatchService, 1, TypeCode.Byte, typeof(BatchServiceValue));
	        Add (JalleniaFieldCode.BatchSumType, 1, TypeCode.Byte, typeof(BatchSumTypeValue));
	        Add (JalleniaFieldCode.SumTransType, 1, TypeCode.Byte, typeof(BatchSumTransTypeValue));
	        Add (JalleniaFieldCode.SumTransCount, 4, TypeCode.Int32, Length.Max);
	        Add (JalleniaFieldCode.SumTransAmount, 4, TypeCode.Int32, Length.Max);
	        Add (JalleniaFieldCode.TelecodePFlags, 1, TypeCode.Byte, typeof(TelecodePFlagsValue));
	        Add (JalleniaFieldCode.BarcodeType, 128, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.TelecodeFallbackPolicy, 1, TypeCode.Byte, typeof(TelecodeFallbackPolicyValue));
	        Add (JalleniaFieldCode.CouponNumber, 128, TypeCode.String, Length.Max);
	        Add (JalleniaFieldCode.CouponPFlags, 1, TypeCode.Byte, typeof(CouponPFlagsValue));
	        Add (JalleniaFieldCode.PrintoutFlags, 2, TypeCode.UInt16, typeof(PrintoutFlagsValue));
		}
		
		/// <summary>
		/// Добавляет значение поля <c>field</c> c длиной-значением по умолчанию <c>length </c> в список допустимых полей. 
		/// Все поля добавленные этим методом имеют тип <c>JalleniaGroupTag.Value</c>, длина и тип проверяются точно.
		/// </summary>
		/// <param name="field">Метка поля.</param>
		/// <param name="length">Значение, которое будет использоваться в качестве длины данных для соответствующего поля (без АС).</param>
		/// <param name="type">TypeCode данных.</param>
		private void Add(JalleniaFieldCode field, ushort length, TypeCode type)
		{
			// This overload implies no enum value set and an exact length check.
			InternalAdd (field, length, type, JalleniaGroupTag.Value, null, Length.Exact);
		}
	
		/// <summary>
		/// Внутренний вспомогательный финкция для добавдения в словарь поля типа 
		/// <c>JalleniaGroupTag.Value</c> с заданным ограничением длины.
		/// </summary>
		/// <param name="field">Метка поля.</param>
		/// <param name="length">Длина, которая будет использоваться (без ac).</param>
		/// <param name="type">Тип.</param>
		/// <param name="restriction">Ограничение longth - Равно: Длина должна быть точной, Max: длина проверяет как максимум.</param>
		private void Add(JalleniaFieldCode field, ushort length, TypeCode type, Length restriction)
		{
			// This overload takes no enum value set. Max means a value may be shorter than length,
			// and Exact means it must match it.
			InternalAdd (field, length, type, JalleniaGroupTag.Value, null, restriction);
		}

		/// <summary>
		/// Добавляет значение поля <c>field</c> c длиной-значением по умолчанию <c>length </c> в список допустимых полей. 
		/// Все поля добавленные этим методом имеют тип <c>JalleniaGroupTag.Value</c> и длина проверяется точно. Если тип поля <c>TypeCode.Object</c>
		/// то в этом случае в качестве внутренней структуры данных с которой может быть сделан обмен используется потоковый объект <c>System.IO.MemoryStream</c>,
		/// в противном случае при обмене используется объект тип которого соответствует <c>TypeCode</c>. Соответственно никаких преобразований данных
		/// не производится и поток данных используется <i>как есть</i>. Следует обратить внимание на то, что несоответствующий тип данных может вызвать 
		/// исключительную ситуацию, поэтому если такая возможность существует, то необходимо обеспечить решение таких исключений, 
		/// в противном случае в ходе <i>нормальной</i> работы программы может возникнуть непредвиденная ошибка.
		/// </summary>
		/// <param name="field">Метка поля.</param>
		/// <param name="length">Значение, которое будет использоваться в качестве длины данных для соответствующего поля (без АС).</param>
		/// <param name="type">TypeCode данных.</param>
		/// <param name="enumType">Тип перечисления для этого поля (если таковой имеется в наличии).</param>
		private void Add(JalleniaFieldCode field, ushort length, TypeCode type, Type enumType)
		{
			// The enum type gives the allowed value set, and the length check stays exact. For
			// example, a 1-byte Byte field with an enum must be exactly 1 byte.
			InternalAdd (field, length, type, JalleniaGroupTag.Value, enumType, Length.Exact);
		}
		
		/// <summary>
		/// Внутренний вспомогательный финкция для добавдения ссылки на перечисление в списке полей 
		/// с заданным ограничением длины.
		/// </summary>
		/// <param name="field">Метка поля.</param>
		/// <param name="length">Значение, которое будет использоваться в качестве длины данных для соответствующего поля (без АС).</param>
		/// <param name="type">TypeCode данных.</param>
		/// <param name="enumType">Тип перечисления для этого поля (если таковой имеется в наличии).</param>
		/// <param name="restriction">Ограничение длины - Равно: Длина должна быть точной, Max: длина проверяет как максимум.</param>
		private void Add(JalleniaFieldCode field, ushort length, TypeCode type, Type enumType, Length restriction)
		{
			InternalAdd (field, length, type, JalleniaGroupTag.Value, enumType, restriction);
		}
		
		/// <summary>
		/// Добавляет значение поля <c>field</c> c длиной-значением по умолчанию <c>length </c> в список допустимых полей. 
		/// Все поля добавленные этим методом имеют заданный тэг и длина проверяется точно. Если тип поля <c>TypeCode.Object</c>, 
		/// то в этом случае в качестве внутренней структуры данных с которой может быть сделан обмен используется объект потока <c>System.IO.MemoryStream</c>,
		/// в противном случае используется объект тип которого соответствует <c>TypeCode</c>. Соответственно никаких преобразований данных
		/// не производится и поток данных используется <i>как есть</i>. Следует обратить внимание на то, что несоответствующий тип данных может вызвать 
		/// исключительную ситуацию, поэтому если такая возможность существует, то необходимо обеспечить решение таких исключений, 
		/// в противном случае в ходе <i>нормальной</i> работы программы может возникнуть непредвиденная ошибка.
		/// </summary>
		/// <param name="field">Метка поля.</param>
		/// <param name="length">Значение, которое будет использоваться в качестве длины данных для соответствующего поля (без АС).</param>
		/// <param name="type">TypeCode данных.</param>
		/// <param name="tag">Тэг.</param>
		private void Add(JalleniaFieldCode field, ushort length, TypeCode type, JalleniaGroupTag tag)
		{
			// This overload is used for group records, which are added with length 0 and
			// TypeCode.Empty. Their content comes from nested fields, not from a value of their
			// own.
			InternalAdd (field, length, type, tag, null, Length.Exact);
		}
		
		/// <summary>
		/// Внутренний вспомогательный финкция для добавления в список полей. 
		/// </summary>
		/// <param name="field">Метка поля.</param>
		/// <param name="length">Длина, которая будет использоваться (без ac).</param>
		/// <param name="type">Тип.</param>
		/// <param name="tag">Тэг.</param>
		/// <param name="enumType">Тип перечисления.</param>
		/// <param name="restriction">Ограничение длины - Равно: Длина должна быть точной, Max: длина проверяет как максимум.</param>
		private void InternalAdd(JalleniaFieldCode field, ushort length, TypeCode type, JalleniaGroupTag tag, Type enumType, Length restriction)
		{
			// The entry is a struct, so it is boxed into the table as a copy. Reading it back
			// through the indexer also yields a copy, and changing that copy does not alter the
			// catalogue.
			FieldDictionaryEntry fld = new FieldDictionaryEntry ();
			fld.Length = length;
			fld.Tag = tag;
			fld.TypeCode = type;
			fld.EnumType = enumType;
			fld.LengthRestriction = restriction;
			// Hashtable.Add throws ArgumentException on a duplicate code. Because this runs inside
			// the static instance's construction, a duplicate code makes the first access to
			// Instance fail with TypeInitializationException.
			fields.Add (field, fld);
		}
			
		/// <summary>
		/// The field is initialized before the constructor body runs, so every Add call below finds
		/// the table already created. Only the constructor writes to it, and after that it is
		/// read-only.
		/// </summary>
		private readonly Hashtable fields = new Hashtable ();	
		// Singleton
		private static readonly FieldDictionary instance = new FieldDictionary ();
	}
}
