/*
 * Describes the attendantConfirmationRequest call, whose parameters are a confirmation descriptor
 * and a handling policy string. Its reply is an IfcAttendantConfirmationRequestReturn holding
 * authentication data, a response string and a result, and that reply object lives in Returned.
 * Every write method has a read counterpart that consumes values in the same positional order.
 * Unlike the other methods here, its group tag is "posEventsGroup".
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods
{
	public class AttendantConfirmationRequestMethod: BasicMethod
	{
		private IfcConfirmationDescriptor confirmationDescriptor;

		private string handlingPolicy;

		public AttendantConfirmationRequestMethod(): base()
		{
		}

		public AttendantConfirmationRequestMethod(IfcConfirmationDescriptor confirmationDescriptor, string handlingPolicy): base()
		{
			this.confirmationDescriptor = confirmationDescriptor;
			this.handlingPolicy = handlingPolicy;
		}

		public IfcConfirmationDescriptor ConfirmationDescriptor
		{
			get
			{
				return this.confirmationDescriptor;
			}
			set
			{
				this.confirmationDescriptor = value;
			}
		}

		public string HandlingPolicy
		{
			get
			{
				return this.handlingPolicy;
			}
			set
			{
				this.handlingPolicy = value;
			}
		}

		public override string MethodName()
		{
			return "attendantConfirmationRequest";
		}

		/// <summary>
		/// The descriptor object goes first and the policy string second, and ReadParametersFrom
		/// expects exactly this layout.
		/// </summary>
		public override void WriteParametersTo(DataOutput output)
		{
			IfcAbstractObject.AppendIfcObjectTo(this.confirmationDescriptor, output);
			IfcAbstractObject.AppendStringTo(this.handlingPolicy, output);
		}

		/// <summary>
		/// The cast throws InvalidCastException if the first object read is not a confirmation
		/// descriptor.
		/// </summary>
		public override void ReadParametersFrom(DataInput input)
		{
			this.confirmationDescriptor = (IfcConfirmationDescriptor)IfcAbstractObject.ReadIfcObjectFrom(input);
			this.handlingPolicy = IfcAbstractObject.ReadStringFrom(input);
		}

		/// <summary>
		/// The order authentication data, response, result must match ReadReturnFrom; Returned must
		/// already hold this return type, or the accessor throws.
		/// </summary>
		public override void WriteReturnTo(DataOutput output)
		{
			IfcAbstractObject.AppendIfcObjectTo(this.AttendantConfirmationRequestReturn().AuthenticationData, output);
			IfcAbstractObject.AppendStringTo(this.AttendantConfirmationRequestReturn().Response, output);
			IfcAbstractObject.AppendIfcObjectTo(this.AttendantConfirmationRequestReturn().Result, output);
		}

		/// <summary>
		/// The response is read as a plain string between two objects, so its position must line up
		/// with where WriteReturnTo placed it.
		/// </summary>
		public override void ReadReturnFrom(DataInput input)
		{
			IfcAttendantConfirmationRequestReturn returned = new IfcAttendantConfirmationRequestReturn();
			returned.AuthenticationData = (IfcAuthenticationData)IfcAbstractObject.ReadIfcObjectFrom(input);
			returned.Response = IfcAbstractObject.ReadStringFrom(input);
			returned.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);
			this.Returned = returned;
		}

		/// <summary>
		/// Casts Returned to the concrete return type; a mismatched type throws
		/// InvalidCastException.
		/// </summary>
		public IfcAttendantConfirmationRequestReturn AttendantConfirmationRequestReturn()
		{
			return (IfcAttendantConfirmationRequestReturn)this.Returned;
		}

		/// <summary>
		/// This group tag differs from the "mainGroup" used by the other methods shown.
		/// </summary>
		public override string GroupId()
		{
			return "posEventsGroup";
		}
	}
}
