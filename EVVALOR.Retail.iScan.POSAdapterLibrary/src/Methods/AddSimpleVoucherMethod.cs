/*
 * Describes the addSimpleVoucher call: it carries the authentication data, a voucher id and an
 * entry method as parameters, and holds the reply as an IfcAddSimpleVoucherReturn in Returned.
 * Parameters are written and read in one fixed positional order. The return sequence puts
 * ErrorDetails first, followed by PosStatus and Result, an order unlike the other methods here.
 * WriteReturnTo needs Returned set to that return type before it is called.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods
{
	public class AddSimpleVoucherMethod : BasicMethod
	{
		private IfcAuthenticationData authenticationData;

		private string voucherId;

		private string entryMethod;

		public AddSimpleVoucherMethod(): base()
		{
		}

		public AddSimpleVoucherMethod(IfcAuthenticationData authenticationData, string voucherId, string entryMethod): base()
		{
			this.authenticationData = authenticationData;
			this.voucherId = voucherId;
			this.entryMethod = entryMethod;
		}

		public IfcAuthenticationData AuthenticationData
		{
			get
			{
				return this.authenticationData;
			}
			set
			{
				this.authenticationData = value;
			}
		}

		public string VoucherId
		{
			get
			{
				return this.voucherId;
			}
			set
			{
				this.voucherId = value;
			}
		}

		public string EntryMethod
		{
			get
			{
				return this.entryMethod;
			}
			set
			{
				this.entryMethod = value;
			}
		}

		public override string MethodName()
		{
			return "addSimpleVoucher";
		}

		/// <summary>
		/// Order is the authentication object, then voucher id, then entry method; the two strings
		/// are indistinguishable on read, so swapping them here would silently swap their values in
		/// ReadParametersFrom.
		/// </summary>
		public override void WriteParametersTo(DataOutput output)
		{
			IfcAbstractObject.AppendIfcObjectTo(this.authenticationData, output);
			IfcAbstractObject.AppendStringTo(this.voucherId, output);
			IfcAbstractObject.AppendStringTo(this.entryMethod, output);
		}

		/// <summary>
		/// Reads back in the same order that WriteParametersTo writes.
		/// </summary>
		public override void ReadParametersFrom(DataInput input)
		{
			this.authenticationData = (IfcAuthenticationData)IfcAbstractObject.ReadIfcObjectFrom(input);
			this.voucherId = IfcAbstractObject.ReadStringFrom(input);
			this.entryMethod = IfcAbstractObject.ReadStringFrom(input);
		}

		/// <summary>
		/// ErrorDetails comes first here, not PosStatus; the reader in ReadReturnFrom assumes that
		/// order.
		/// </summary>
		public override void WriteReturnTo(DataOutput output)
		{
			IfcAbstractObject.AppendIfcObjectTo(this.AddSimpleVoucherReturn().ErrorDetails, output);
			IfcAbstractObject.AppendIfcObjectTo(this.AddSimpleVoucherReturn().PosStatus, output);
			IfcAbstractObject.AppendIfcObjectTo(this.AddSimpleVoucherReturn().Result, output);
		}

		/// <summary>
		/// Builds the return object completely before assigning Returned, so a read that throws
		/// part-way leaves Returned unchanged.
		/// </summary>
		public override void ReadReturnFrom(DataInput input)
		{
			IfcAddSimpleVoucherReturn returned = new IfcAddSimpleVoucherReturn();
			returned.ErrorDetails = (IfcErrorDetails)IfcAbstractObject.ReadIfcObjectFrom(input);
			returned.PosStatus = (IfcPOSStatus)IfcAbstractObject.ReadIfcObjectFrom(input);
			returned.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);
			this.Returned = returned;
		}

		/// <summary>
		/// Typed view of Returned; the cast throws InvalidCastException for a different return type
		/// and yields null when Returned is null.
		/// </summary>
		public IfcAddSimpleVoucherReturn AddSimpleVoucherReturn()
		{
			return (IfcAddSimpleVoucherReturn)this.Returned;
		}

		/// <summary>
		/// Fixed group tag shared with the add-by-department and unprepare-payment methods in this
		/// set.
		/// </summary>
		public override string GroupId()
		{
			return "mainGroup";
		}
	}
}
