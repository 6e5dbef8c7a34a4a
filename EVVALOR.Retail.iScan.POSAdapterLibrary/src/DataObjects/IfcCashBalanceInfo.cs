/*
 * Holds one cash-balance entry for a cash device: the device and its kind, a denomination, a
 * count, an amount and a currency code, and carries it across the stream interface.
 * AppendPropertiesTo writes the base properties first and then these six values in a fixed order.
 * InitPropertiesFrom reads them back in that same order, so the two methods form one wire layout
 * and must change together. Clone builds a fresh instance and copies each value; all of them are
 * strings or numbers, so there is no nested object to deep-copy.
 */
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects {
	using System;
	using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
	using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;

	/// <summary>
	/// Transation count info of certain denomination and device
	/// </summary>
	public class IfcCashBalanceInfo : IfcAbstractObject {
		/// <summary>
		/// Value named for entries whose denomination is left open; Denomination already holds this
		/// same 0 on a new instance, since a long field defaults to zero.
		/// </summary>
		public const long DENOMINATION_UNSPECIFIED			= 0L;

		/// <summary>
		/// Known values for Device; the setter stores any string, so these values are not enforced
		/// here.
		/// </summary>
		public const string DEVICE_COINDISPENSER			= "coindispenser";
		public const string DEVICE_COINACCEPTOR				= "coinacceptor";
		public const string DEVICE_NOTEDISPENSER			= "notedispenser";
		public const string DEVICE_NOTEACCEPTOR				= "noteacceptor";
		public const string DEVICE_COINRECYCLER				= "coinrecycler";

		/// <summary>
		/// Known values for DeviceType, likewise not checked by the setter.
		/// </summary>
		public const string DEVICETYPE_NORMAL				= "normal";
		public const string DEVICETYPE_REJECT				= "reject";
		public const string DEVICETYPE_RETRACT				= "retract";
		public const string DEVICETYPE_MIXBOX				= "mixbox";

		private string device;
		private string deviceType;
		private long denomination;
		private int count;
		private long amount;
		private string currencyCode;

		public IfcCashBalanceInfo() {
		}

		public string Device {
			get {
				return device;
			}
			set {
				this.device=value;
			}
		}

		public string DeviceType {
			get {
				return deviceType;
			}
			set {
				this.deviceType=value;
			}
		}

		public long Denomination {
			get {
				return denomination;
			}
			set {
				this.denomination=value;
			}
		}

		public int Count {
			get {
				return count;
			}
			set {
				this.count=value;
			}
		}

		public long Amount {
			get {
				return amount;
			}
			set {
				this.amount=value;
			}
		}

		public string CurrencyCode {
			get {
				return currencyCode;
			}
			set {
				this.currencyCode=value;
			}
		}

		protected override void AppendPropertiesTo(DataOutput output) {
			base.AppendPropertiesTo(output);
			AppendStringTo(this.Device,output);
			AppendStringTo(this.DeviceType,output);
			// Denomination and Amount are written as longs and Count as an int, so a reader must
			// use the same widths in the same slots.
			AppendLongTo(this.Denomination,output);
			AppendIntTo(this.Count,output);
			AppendLongTo(this.Amount,output);
			AppendStringTo(this.CurrencyCode,output);
		}

		protected override void InitPropertiesFrom(DataInput input) {
			base.InitPropertiesFrom(input);
			Device=ReadStringFrom(input);
			DeviceType=ReadStringFrom(input);
			Denomination=ReadLongFrom(input);
			Count=ReadIntFrom(input);
			Amount=ReadLongFrom(input);
			CurrencyCode=ReadStringFrom(input);
		}

		public override IfcObject Clone() {
			IfcCashBalanceInfo cashBalanceInfo=new IfcCashBalanceInfo();
			cashBalanceInfo.Device=this.Device;
			cashBalanceInfo.DeviceType=this.DeviceType;
			cashBalanceInfo.Denomination=this.Denomination;
			cashBalanceInfo.Count=this.Count;
			cashBalanceInfo.Amount=this.Amount;
			cashBalanceInfo.CurrencyCode=this.CurrencyCode;
			return cashBalanceInfo;
		}
	}
}
