/*
 * Describes the addItemByDepartment call: it holds the authentication data and the department item
 * info, writes or reads them as parameters, and turns the reply into an
 * IfcAddItemByDepartmentReturn stored in Returned. WriteReturnTo reads from Returned, so Returned
 * must already hold an object of that type before it runs; ReadReturnFrom is one way it gets set.
 * Parameters and return values are positional, so each write method and its read method must keep
 * one shared order.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods
{
	public class AddItemByDepartmentMethod : BasicMethod
	{
		private IfcAuthenticationData authenticationData;

		private IfcDepartmentInfo info;

		public AddItemByDepartmentMethod(): base()
		{
		}

		public AddItemByDepartmentMethod(IfcAuthenticationData authenticationData, IfcDepartmentInfo info): base()
		{
			this.authenticationData = authenticationData;
			this.info = info;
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

		public IfcDepartmentInfo Info
		{
			get
			{
				return this.info;
			}
			set
			{
				this.info = value;
			}
		}

		public override string MethodName()
		{
			return "addItemByDepartment";
		}

		/// <summary>
		/// Authentication data goes before the item info; ReadParametersFrom relies on that order.
		/// </summary>
		public override void WriteParametersTo(DataOutput output)
		{
			IfcAbstractObject.AppendIfcObjectTo(this.authenticationData, output);
			IfcAbstractObject.AppendIfcObjectTo(this.info, output);
		}

		/// <summary>
		/// Each cast throws InvalidCastException if the stream delivers a non-null object of
		/// another type.
		/// </summary>
		public override void ReadParametersFrom(DataInput input)
		{
			this.authenticationData = (IfcAuthenticationData)IfcAbstractObject.ReadIfcObjectFrom(input);
			this.info = (IfcDepartmentInfo)IfcAbstractObject.ReadIfcObjectFrom(input);
		}

		/// <summary>
		/// Order is PosStatus, Result, FailureReason, matching ReadReturnFrom; a null Returned
		/// makes the first property access throw NullReferenceException.
		/// </summary>
		public override void WriteReturnTo(DataOutput output)
		{
			IfcAbstractObject.AppendIfcObjectTo(this.AddItemByDepartmentReturn().PosStatus, output);
			IfcAbstractObject.AppendIfcObjectTo(this.AddItemByDepartmentReturn().Result, output);
			IfcAbstractObject.AppendIfcObjectTo(this.AddItemByDepartmentReturn().FailureReason, output);
		}

		/// <summary>
		/// A new return object is filled field by field and only then stored in Returned, so a
		/// failed read leaves the previous Returned in place.
		/// </summary>
		public override void ReadReturnFrom(DataInput input)
		{
			IfcAddItemByDepartmentReturn returned = new IfcAddItemByDepartmentReturn();
			returned.PosStatus = (IfcPOSStatus)IfcAbstractObject.ReadIfcObjectFrom(input);
			returned.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);
			returned.FailureReason = (IfcMessage)IfcAbstractObject.ReadIfcObjectFrom(input);
			this.Returned = returned;
		}

		/// <summary>
		/// Throws InvalidCastException if Returned holds a different return type; null passes
		/// through as null.
		/// </summary>
		public IfcAddItemByDepartmentReturn AddItemByDepartmentReturn()
		{
			return (IfcAddItemByDepartmentReturn)this.Returned;
		}

		/// <summary>
		/// Returns a fixed group tag, the same one used by the add-by-department and
		/// unprepare-payment methods.
		/// </summary>
		public override string GroupId()
		{
			return "mainGroup";
		}
	}
}
