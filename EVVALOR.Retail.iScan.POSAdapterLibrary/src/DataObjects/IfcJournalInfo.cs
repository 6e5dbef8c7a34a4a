using System.Collections;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
	public class IfcJournalInfo:IfcAbstractObject
	{
		/// <summary>
		/// Read only. Identifies which consuming Version the
		///		 producing application was designed for: "[Major].[Minor]"
		/// </summary>
		private string journalVersionId;
		
		/// <summary>
		/// A transaction wide identification number by which individual 
		/// 		events may be referenced
		/// </summary>
		private string entryId;
		
		private long timestamp;
		
		/// <summary>
		/// Semantic versioning application specific
		/// </summary>
		private string entryVersionId;
		
		/// <summary>
		/// Read only. String referring to an entry type, e.g. "ItemEntry"
		/// </summary>
		private string entryType;
		
		/// <summary>
		/// Read only. Contains additional entry type specific information
		///		 as a key/value pair list
		/// </summary>
		private IList parameters;
		
		
		public IfcJournalInfo()
		{
		}

		public string JournalVersionId
		{
			get { return this.journalVersionId;}
			set { this.journalVersionId = value;}
		}
		

		public string EntryId
		{
			get { return this.entryId;}
			set { this.entryId = value;}
		}
		

		public long Timestamp
		{
			get { return this.timestamp;}
			set { this.timestamp = value;}
		}
		

		public string EntryVersionId
		{
			get { return this.entryVersionId;}
			set { this.entryVersionId = value;}
		}
		

		public string EntryType
		{
			get { return this.entryType;}
			set { this.entryType = value;}
		}
		

		public IList Parameters
		{
			get { return this.parameters;}
			set { this.parameters = value;}
		}
		
		protected override void AppendPropertiesTo(DataOutput output)
		{
			base.AppendPropertiesTo(output);
			IfcAbstractObject.AppendStringTo(this.JournalVersionId, output);
			IfcAbstractObject.AppendStringTo(this.EntryId, output);
			IfcAbstractObject.AppendLongTo(this.Timestamp, output);
			IfcAbstractObject.AppendStringTo(this.EntryVersionId, output);
			IfcAbstractObject.AppendStringTo(this.EntryType, output);
			IfcAbstractObject.AppendStringCollectionTo(this.Parameters, output);
		}

		protected override void InitPropertiesFrom(DataInput input)
		{
			base.InitPropertiesFrom(input);
			this.JournalVersionId = IfcAbstractObject.ReadStringFrom(input);
			this.EntryId = IfcAbstractObject.ReadStringFrom(input);
			this.Timestamp = IfcAbstractObject.ReadLongFrom(input);
			this.EntryVersionId = IfcAbstractObject.ReadStringFrom(input);
			this.EntryType = IfcAbstractObject.ReadStringFrom(input);
			this.Parameters = IfcAbstractObject.ReadStringCollectionFrom(input);
		}

		public override IfcObject Clone(){
			IfcJournalInfo clone = new IfcJournalInfo();
			clone.JournalVersionId = this.JournalVersionId;
			clone.EntryId = this.EntryId;
			clone.Timestamp = this.Timestamp;
			clone.EntryVersionId = this.EntryVersionId;
			clone.EntryType = this.EntryType;
			clone.Parameters = CloneList(this.Parameters);
			return clone; 
		}
	}
}
