/*
 * Describes the unpreparePayment call, whose only parameter is the authentication data. Its reply
 * is held in Returned as an IfcUnpreparePaymentReturn with POS status, result and failure reason.
 * WriteReturnTo relies on Returned already holding that type; ReadReturnFrom creates and stores
 * it. The values are positional, so each writer and its reader must agree on order.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods
{
	public class UnpreparePaymentMethod: BasicMethod
	{
		private IfcAuthenticationData authenticationData;

		public UnpreparePaymentMethod(): base()
		{
		}

		public UnpreparePaymentMethod(IfcAuthenticationData authenticationData): base()
		{
			this.authenticationData = authenticationData;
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

		public override string MethodName()
		{
			return "unpreparePayment";
		}

		/// <summary>
		/// A single object is written, and ReadParametersFrom reads back that one object.
		/// </summary>
		public override void WriteParametersTo(DataOutput output)
		{
			IfcAbstractObject.AppendIfcObjectTo(this.authenticationData, output);
		}

		public override void ReadParametersFrom(DataInput input)
		{
			this.authenticationData = (IfcAuthenticationData)IfcAbstractObject.ReadIfcObjectFrom(input);
		}

		/// <summary>
		/// Writes PosStatus, Result and FailureReason in the order ReadReturnFrom consumes them; a
		/// null Returned throws NullReferenceException at the first access.
		/// </summary>
		public override void WriteReturnTo(DataOutput output)
		{
			IfcAbstractObject.AppendIfcObjectTo(this.UnpreparePaymentReturn().PosStatus, output);
			IfcAbstractObject.AppendIfcObjectTo(this.UnpreparePaymentReturn().Result, output);
			IfcAbstractObject.AppendIfcObjectTo(this.UnpreparePaymentReturn().FailureReason, output);
		}

		/// <summary>
		/// Returned is assigned only after all three reads succeed, so a read that throws leaves
		/// the old value.
		/// </summary>
		public override void ReadReturnFrom(DataInput input)
		{
			IfcUnpreparePaymentReturn returned = new IfcUnpreparePaymentReturn();
			returned.PosStatus = (IfcPOSStatus)IfcAbstractObject.ReadIfcObjectFrom(input);
			returned.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);
			returned.FailureReason = (IfcMessage)IfcAbstractObject.ReadIfcObjectFrom(input);
			this.Returned = returned;
		}

		/// <summary>
		/// The cast throws InvalidCastException when Returned holds some other return type.
		/// </summary>
		public IfcUnpreparePaymentReturn UnpreparePaymentReturn()
		{
			return (IfcUnpreparePaymentReturn)this.Returned;
		}

		/// <summary>
		/// Fixed group tag, identical to that of the add-by-department and voucher methods.
		/// </summary>
		public override string GroupId()
		{
			return "mainGroup";
		}
	}
}
