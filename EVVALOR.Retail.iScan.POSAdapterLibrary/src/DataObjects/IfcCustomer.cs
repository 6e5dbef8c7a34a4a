/*
 * Holds a customer's profile, loyalty data and user groups, and turns them into a stream and back.
 * AppendPropertiesTo writes the base object's data first and then each field in a fixed order.
 * InitPropertiesFrom reads them back in that same order, so the two methods must always change
 * together. Clone builds a new customer field by field.
 */
using System.Collections;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
    public class IfcCustomer : IfcAbstractObject
    {
		private string customerNumber;
		private string firstName;
		private string lastName;
		private string genderType;
		/// <summary>
		/// Kept as a plain string and written with AppendStringTo, so no date format is parsed or
		/// checked here.
		/// </summary>
		private string birthDate;
		private string info1;
		private string info2;
		private string info3;
		private string info4;
		/// <summary>
		/// Held as a long and sent with AppendLongTo, unlike the text fields around it.
		/// </summary>
		private long frequentShopperPoints;
		private string language;
		private string homestore;
		private bool redeemable;
		private bool staff;
		/// <summary>
		/// Written with AppendStringCollectionTo and read back with ReadStringCollectionFrom, so
		/// the list is expected to hold strings.
		/// </summary>
		private IList userGroups;
		
		public IfcCustomer()
		{}
		
		public string CustomerNumber
		{
			get { return customerNumber; }
			set { this.customerNumber = value; }
		}
		
		public string FirstName
		{
			get { return firstName; }
			set { this.firstName = value; }
		}
		
		public string LastName
		{
			get { return lastName; }
			set { this.lastName = value; }
		}
		
		public string GenderType
		{
			get { return genderType; }
			set { this.genderType = value; }
		}
		
		public string BirthDate
		{
			get { return birthDate; }
			set { this.birthDate = value; }
		}
		
		public string Info1
		{
			get { return info1; }
			set { this.info1 = value; }
		}
		
		public string Info2
		{
			get { return info2; }
			set { this.info2 = value; }
		}
		
		public string Info3
		{
			get { return info3; }
			set { this.info3 = value; }
		}
		
		public string Info4
		{
			get { return info4; }
			set { this.info4 = value; }
		}
		
		public long FrequentShopperPoints
		{
			get { return frequentShopperPoints; }
			set {  this.frequentShopperPoints = value; }
		}
		
		public string Language
		{
			get { return language; }
			set { this.language = value; }
		}
		
		public string Homestore
		{
			get { return homestore; }
			set { this.homestore = value; }
		}
		
		public bool Redeemable
		{
			get { return redeemable; }
			set { this.redeemable = value; }
		}
		
		public bool Staff
		{
			get { return staff; }
			set { this.staff = value; }
		}
		
		public IList UserGroups
		{
			get { return userGroups; }
			set { this.userGroups = value; }
		}

		
		/// <summary>
		/// The field order here is the wire layout. Moving, adding or removing a line without
		/// making the same change in InitPropertiesFrom shifts every later read, so values land in
		/// the wrong properties.
		/// </summary>
		protected override void AppendPropertiesTo(DataOutput output)
		{
			// The base data goes first, and InitPropertiesFrom also reads the base first, so both
			// sides start at the same stream position.
			base.AppendPropertiesTo(output);
			AppendStringTo(CustomerNumber, output);
			AppendStringTo(FirstName, output);
			AppendStringTo(LastName, output);
			AppendStringTo(GenderType, output);
			AppendStringTo(BirthDate, output);
			AppendStringTo(Info1, output);
			AppendStringTo(Info2, output);
			AppendStringTo(Info3, output);
			AppendStringTo(Info4, output);
			AppendLongTo(FrequentShopperPoints, output);
			AppendStringTo(Language, output);
			AppendStringTo(Homestore, output);
			AppendBoolTo(Redeemable, output);
			AppendBoolTo(Staff, output);
			AppendStringCollectionTo(UserGroups, output);
		}

		/// <summary>
		/// Mirrors AppendPropertiesTo step for step. For example, FrequentShopperPoints is read as
		/// a long right after Info4, because that is where it was written.
		/// </summary>
		protected override void InitPropertiesFrom(DataInput input)
		{
			base.InitPropertiesFrom (input);
			CustomerNumber = ReadStringFrom(input);
			FirstName = ReadStringFrom(input);
			LastName = ReadStringFrom(input);
			GenderType = ReadStringFrom(input);
			BirthDate = ReadStringFrom(input);
			Info1 = ReadStringFrom(input);
			Info2 = ReadStringFrom(input);
			Info3 = ReadStringFrom(input);
			Info4 = ReadStringFrom(input);
			FrequentShopperPoints = ReadLongFrom(input);
			Language = ReadStringFrom(input);
			Homestore = ReadStringFrom(input);
			Redeemable = ReadBoolFrom(input);
			Staff = ReadBoolFrom(input);
			UserGroups = ReadStringCollectionFrom(input);
		}
		
		/// <summary>
		/// Strings, the long and the bools are assigned directly. UserGroups alone goes through
		/// CloneList instead of taking the same reference.
		/// </summary>
		public override IfcObject Clone()
		{
			IfcCustomer r = new IfcCustomer();
		    r.CustomerNumber = this.CustomerNumber;
			r.FirstName = this.FirstName;
			r.LastName = this.LastName;
			r.GenderType = this.GenderType;
			r.BirthDate = this.BirthDate;
			r.Info1 = this.Info1;
			r.Info2 = this.Info2;
			r.Info3 = this.Info3;
			r.Info4 = this.Info4;
			r.FrequentShopperPoints = this.FrequentShopperPoints;
			r.Language = this.Language;
			r.Homestore = this.Homestore;
			r.Redeemable = this.Redeemable;
			r.Staff = this.Staff;
			r.UserGroups = CloneList(this.UserGroups);
			return r;
		}	
    }
}
