/*
 * Holds four strings for a department (description, input, id and parent id) and a flag for
 * whether selling to it is allowed. After the base properties these are written as four strings
 * then one bool, and InitPropertiesFrom reads them back in exactly that sequence. Clone copies all
 * five by assignment, since none of them is a nested object or list.
 */
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
	using StreamIO = EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
	using IfcAbstractObject = EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts.IfcAbstractObject;
	using IfcObject = EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts.IfcObject;
	
	public class IfcDepartmentDescriptor: IfcAbstractObject
	{
		private string departmentDescription;
		private string departmentInput;
		private string departmentId;
		private string parentDepartmentId;
		/// <summary>
		/// A bool field starts as false, so a new descriptor reports MaySellToDepartment as false
		/// until it is set or read from a stream.
		/// </summary>
		private bool maySellToDepartment;
		
		public IfcDepartmentDescriptor(): base()
		{
		}
		
		public string DepartmentDescription
		{
			get
			{
				return this.departmentDescription;
			}
			set
			{
				this.departmentDescription = value;
			}
		}
		
		public string DepartmentInput
		{
			get
			{
				return this.departmentInput;
			}
			set
			{
				this.departmentInput = value;
			}
		}
		
		public string DepartmentId
		{
			get
			{
				return this.departmentId;
			}
			set
			{
				this.departmentId = value;
			}
		}
		
		public string ParentDepartmentId
		{
			get
			{
				return this.parentDepartmentId;
			}
			set
			{
				this.parentDepartmentId = value;
			}
		}
		
		public bool MaySellToDepartment
		{
			get
			{
				return this.maySellToDepartment;
			}
			set
			{
				this.maySellToDepartment = value;
			}
		}
		
		protected override void AppendPropertiesTo(StreamIO.DataOutput output)
		{
			base.AppendPropertiesTo(output);
			IfcAbstractObject.AppendStringTo(this.DepartmentDescription, output);
			IfcAbstractObject.AppendStringTo(this.DepartmentInput, output);
			IfcAbstractObject.AppendStringTo(this.DepartmentId, output);
			IfcAbstractObject.AppendStringTo(this.ParentDepartmentId, output);
			// The bool is the last value in this layout; reading it with ReadBoolFrom only lines
			// up because the four string reads before it consume exactly what the four string
			// appends produced.
			IfcAbstractObject.AppendBoolTo(this.MaySellToDepartment, output);
		}
		
		protected override void InitPropertiesFrom(StreamIO.DataInput input)
		{
			base.InitPropertiesFrom(input);
			this.DepartmentDescription = IfcAbstractObject.ReadStringFrom(input);
			this.DepartmentInput = IfcAbstractObject.ReadStringFrom(input);
			this.DepartmentId = IfcAbstractObject.ReadStringFrom(input);
			this.ParentDepartmentId = IfcAbstractObject.ReadStringFrom(input);
			this.MaySellToDepartment = IfcAbstractObject.ReadBoolFrom(input);
		}
		
		public override IfcObject Clone()
		{
			IfcDepartmentDescriptor that;
			that = new IfcDepartmentDescriptor();
			// No clone helper is needed here: strings are immutable and bool is a value type, so
			// sharing the string references gives the same result as copying them.
			that.DepartmentDescription = this.DepartmentDescription;
			that.DepartmentInput = this.DepartmentInput;
			that.DepartmentId = this.DepartmentId;
			that.ParentDepartmentId = this.ParentDepartmentId;
			that.MaySellToDepartment = this.MaySellToDepartment;
			return that;
		}
	}
}
