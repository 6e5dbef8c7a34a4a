/*
 * Holds one confirmation choice as an option string, a message label and a decorator string, and
 * serializes them after the base class's properties. AppendPropertiesTo and InitPropertiesFrom
 * must walk the same three fields in the same order, because reading is purely positional.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
	public class IfcConfirmationOption: IfcAbstractObject
	{
		private string option;

		private IfcMessage label;

		private string decorator;

		public IfcConfirmationOption(): base()
		{
		}

		public string Option
		{
			get
			{
				return this.option;
			}
			set
			{
				this.option = value;
			}
		}

		public IfcMessage Label
		{
			get
			{
				return this.label;
			}
			set
			{
				this.label = value;
			}
		}

		public string Decorator
		{
			get
			{
				return this.decorator;
			}
			set
			{
				this.decorator = value;
			}
		}

		protected override void AppendPropertiesTo(DataOutput output)
		{
			base.AppendPropertiesTo(output);
			AppendStringTo(this.Option, output);
			AppendIfcObjectTo(this.Label, output);
			AppendStringTo(this.Decorator, output);
		}

		protected override void InitPropertiesFrom(DataInput input)
		{
			base.InitPropertiesFrom(input);
			this.Option = ReadStringFrom(input);
			// The cast throws InvalidCastException if the stream yields a non-null object that is
			// not an IfcMessage; a null read stays null.
			this.Label = (IfcMessage)ReadIfcObjectFrom(input);
			this.Decorator = ReadStringFrom(input);
		}

		/// <summary>
		/// Label goes through CloneIfcObject rather than plain assignment; the two strings are
		/// immutable, so sharing them between copies is harmless.
		/// </summary>
		public override IfcObject Clone()
		{
			IfcConfirmationOption o = new IfcConfirmationOption();
			o.Option = this.Option;
			o.Label = (IfcMessage)CloneIfcObject(this.Label);
			o.Decorator = this.Decorator;
			return o;
		}
	}
}
