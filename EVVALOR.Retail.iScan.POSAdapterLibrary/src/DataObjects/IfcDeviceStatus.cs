/*
 * Reports one device's status for the stream interface as a device name, a status string, a
 * message and a list of property objects. The list is written and read as a collection of Ifc
 * objects after the three strings. Clone copies the list through CloneListOfIfcObjects instead of
 * sharing the original's list.
 */
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects {
	using System.Collections;
	using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
	using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;


	/// <summary>
	/// Each device reports its general status
	/// </summary>
	public class IfcDeviceStatus : IfcAbstractObject {
		/// <summary>
		/// Expected values for Status; the setter stores any string, so nothing here enforces them.
		/// </summary>
		public const string STATUS_OK       = "ok";
		public const string STATUS_WARNING  = "warning";
		public const string STATUS_BLOCKED  = "blocked";

		private string device;
		private string status;
		private string message;
		/// <summary>
		/// Non-generic list; its elements go through the Ifc-object collection helpers, so they are
		/// expected to be Ifc objects rather than plain strings.
		/// </summary>
		private IList properties;

		public IfcDeviceStatus() {
		}

		public string Device {
			get {
				return device;
			}
			set {
				device=value;
			}
		}

		public string Status {
			get {
				return status;
			}
			set {
				this.status=value;
			}
		}

		public string Message {
			get {
				return message;
			}
			set {
				message=value;
			}
		}

		public IList Properties {
			get {
				return properties;
			}
			set {
				properties=value;
			}
		}

		protected override void AppendPropertiesTo(DataOutput output) {
			base.AppendPropertiesTo(output);
			AppendStringTo(this.Device,output);
			AppendStringTo(this.Status,output);
			AppendStringTo(this.Message,output);
			AppendIfcObjectCollectionTo(this.Properties,output);
		}

		protected override void InitPropertiesFrom(DataInput input) {
			base.InitPropertiesFrom(input);
			Device=ReadStringFrom(input);
			Status=ReadStringFrom(input);
			Message=ReadStringFrom(input);
			Properties=ReadIfcObjectCollectionFrom(input);
		}

		public override IfcObject Clone() {
			IfcDeviceStatus deviceStatus=new IfcDeviceStatus();
			deviceStatus.Device=this.Device;
			deviceStatus.Status=this.Status;
			deviceStatus.Message=this.Message;
			deviceStatus.Properties=this.CloneListOfIfcObjects(this.Properties);
			return deviceStatus;
		}
	}
}
