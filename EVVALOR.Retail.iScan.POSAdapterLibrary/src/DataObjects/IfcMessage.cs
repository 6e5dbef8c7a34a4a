/*
 * Holds a message either as literal text or as a text key with string parameters, and serializes
 * it after the base object's properties. AppendPropertiesTo and InitPropertiesFrom handle the
 * three fields in one shared order. Clone builds a new instance field by field and copies the
 * parameter list through CloneList.
 */
using System.Collections;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
	public class IfcMessage:IfcAbstractObject
	{
		private string untranslatableText;
		
		private string translatableTextKey;
		
		private IList translatableTextParams;
		
		
		public IfcMessage()
		{
		}

		public string UntranslatableText
		{
			get { return this.untranslatableText;}
			set { this.untranslatableText = value;}
		}
		

		public string TranslatableTextKey
		{
			get { return this.translatableTextKey;}
			set { this.translatableTextKey = value;}
		}
		

		public IList TranslatableTextParams
		{
			get { return this.translatableTextParams;}
			set { this.translatableTextParams = value;}
		}
		
		/// <summary>
		/// The base properties are written first because InitPropertiesFrom also reads the base
		/// first; moving any append here without moving the matching read shifts every later field.
		/// </summary>
		protected override void AppendPropertiesTo(DataOutput output)
		{
			base.AppendPropertiesTo(output);
			IfcAbstractObject.AppendStringTo(this.UntranslatableText, output);
			IfcAbstractObject.AppendStringTo(this.TranslatableTextKey, output);
			IfcAbstractObject.AppendStringCollectionTo(this.TranslatableTextParams, output);
		}

		protected override void InitPropertiesFrom(DataInput input)
		{
			base.InitPropertiesFrom(input);
			this.UntranslatableText = IfcAbstractObject.ReadStringFrom(input);
			this.TranslatableTextKey = IfcAbstractObject.ReadStringFrom(input);
			this.TranslatableTextParams = IfcAbstractObject.ReadStringCollectionFrom(input);
		}

		public override IfcObject Clone(){
			IfcMessage clone = new IfcMessage();
			clone.UntranslatableText = this.UntranslatableText;
			clone.TranslatableTextKey = this.TranslatableTextKey;
			clone.TranslatableTextParams = CloneList(this.TranslatableTextParams);
			return clone; 
		}
	}
}
