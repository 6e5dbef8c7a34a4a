using System;

namespace ValvoZa.Data
{
	/// <summary>
	/// Account type (p. 31).
	/// </summary>
	public enum JalleniaAccountTypeValue { PointsAccount = 1, MoneyAccount = 2 };

	/// <summary>
	/// Aquirer (p. 33).
	/// </summary>
	public enum JalleniaAcquirerValue : byte { Unknown = 0, Cardpoint = 1, Polcard = 2, Pekao, EService = 4, Euronet = 5, BillBird = 8, Gemb = 10, SygmaBank = 11 };

	/// <summary>
	/// Authorization code length and data types (p. 34).
	/// </summary>
	public enum JalleniaAuthCodeFmtValue : byte { Alphanumeric0To9Chars = 0, Alphanumeric1To9Chars = 1, Numeric4Chars = 2, Alphanumeric1To6Chars = 3, Alphanumeric2To6Chars = 4};
   
	/// <summary>
	/// Bin verification (p. 35)
	/// </summary>
	public enum JalleniaBinVerificationValue : byte { DoNotVerify = 0, BinMustExistInJallenia = 1, BinMustNotExistInJallenia = 2};

	/// <summary>
	/// Cancel reason (p. 35).
	/// </summary>
	public enum JalleniaCancelReasonValue : byte {Unknown = 0, UserCancel = 1, UnableToPrintReceipt = 2, ReceiptPrintoutUnreadable = 3, SignatureNotValid = 4, InvalidResponse = 5, NoResp = 6, PosMalfunction = 7, ClientIdNotChecked = 8, OtherError = 9, FiscprnError = 10, CashierCancel = 11, NoClientConfirmation = 12}

	/// <summary>
	/// Card type (p. 36).
	/// </summary>
	public enum JalleniaCardTypeValue : byte { EftCard = 1, GiftCard = 2, PaybackCard = 3};

	/// <summary>
	/// For future signature, cashback checking etc. (p. 36).
	/// </summary>
	[Flags]
	public enum JalleniaCheckedValue : byte { NotChecked =  0x00, CheckedBySupervisor = 0x01, CashbackChecked = 0x02, DccManualAuthorization = 0x04 };

	/// <summary>
	/// PinPad command code (p. 99).
	/// </summary>
	public enum JalleniaCmdCodeValue : byte { CheckSupervisorKey = 0x01, SimpleDisplayMessage, GetInput, GetPinpadAnswer, GetBarcode, GetTrack2, SimpleResetTimer, SimpleRemainMessage, GetQuestion, WaitForAsyncCmmd, CancelAsyncCmd };

	/// <summary>
	/// Masks that specify the allowed char set and some special behavior (p. 103/104).
	/// </summary>
	[Flags]
	public enum JalleniaCmdInputMaskFlags : ushort {Digits = 0x01, Letters = 0x02, Space = 0x04, Sign = 0x08, SpecialChars = 0x10, MoneyInput = 0x20, DateInput = 0x40, TimeInput = 0x80, SecretInput = 0x100, Cashback = 0x200, VerifyMinVal = 0x400, VerifyMaxVal = 0x800, ManualInputAllowed = 0x8000}

	/// <summary>
	/// Selects if track should be entered from scanner or keyboard (p. 105).
	/// </summary>
	public enum JalleniaCmdInputModeValue : byte {Undefined = 0, ByScanner, ByKeyboard, ByCardReader}

	/// <summary>
	/// Options for input (p. 106).
	/// </summary>
	[Flags]
	public enum JalleniaCmdInputOptionFlags : ushort {ExactLengthRequired = 0x01, NonEmptyRequired = 0x02, EmptyAllowed = 0x04, AskForConfirmation = 0x08, UseDefaultValue = 0x10, InputDisabled = 0x20, RetypeInput = 0x40, YesNo = 0x1000, YesNoWithNoAuthorization = 0x2000, YesNoWithYesAuthorization = 0x4000, OkCancel = 0x8000}

	/// <summary>
	/// PinPad command options (p. 110).
	/// </summary>
	[Flags]
	public enum JalleniaCmdOptionsFlags : int {CmdAnsFieldMustBeEncrypted = 0x01, SimultaneousGetTrack2 = 0x02, AsyncCmd = 0x04}

	/// <summary>
	/// PinPad command return value (p. 111).
	/// </summary>
	public enum JalleniaCmdResultValue : byte {Ok = 0x00, Timeout = 0x01, AsyncOk = 0x02, UserCancel = 0x10, ThreeNak = 0x21, NoPinpadAck, OtherPinPadError, OtherError = 0x25, PinpadLocked, RetryCmd, RetryWait, TrackFromMsrBeforePinpadAnswer = 0x40}
	
	/// <summary>
	/// Jallenia protocol command numbers (p. 30/31).
	/// </summary>
	public enum JalleniaCodeValue : ushort
	{ 
		Sale = 0x0001,
		SaleCancel,
		Return,
		ReturnCancel,
		Preauthorization = 0x0006,
		SaleCompletion,
		BatchRequest,
		BillPayment,
		BillPaymentCancel,
		ProductCheck = 0x0014,
		Product,
		ProductCancel,
		ProductReturn,
		Cash = 0x001E,
		CashCancel,
		CreditPayment = 0x0028,
		CreditPaymentCancel,
		GetStatus = 0x0032,
		Reserved_InternalUse_CcVerification = 0x0033,
		Reserved_InternalUse_CcVerificationCancellation = 0x0034,
		ReadCardNumber = 0x003C,
		Activation,
		ActivationCancellation,
		Inquiry,
		Topup,
		TopupCancellation,
		GetCoupons = 0x0045,
		MobilePayment = 0x0046,
		MobilePaymentCancellation = 0x0047,
		MobilePaymentRefund = 0x48,
		MobilePaymentRefundCancellation = 0x49,
		GetBatchId = 0x51,
		GetBatchStatus,
		PinPadInputCmd = 0x56,
		CreditAuthorization = 0x5a,
		CreditVoid,
	}
}
