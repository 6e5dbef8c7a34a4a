/*
 * Carries a print request and its reply through the stream helpers. The request is authentication
 * data, a document id string and an untyped list of lines. The reply is a result and a failure
 * reason. Parameters and reply fields are each written and read in one fixed order, using the
 * object, string and collection helpers as the field's kind requires. The reply is kept in the
 * inherited Returned, which must hold an IfcPrintReturn before WriteReturnTo is called.
 */
using System.Collections;
using EVVALOR.Retail.iScan.POSAdapterLibrary;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods{
	public class PrintMethod : BasicMethod {
		private IfcAuthenticationData authenticationData;
		private string documentId;
		/// <summary>
		/// The line list is untyped and nothing here checks its elements. The constructor stores
		/// the caller's reference rather than a new list.
		/// </summary>
		private IList lines;

		public PrintMethod():base(){}

		public PrintMethod(IfcAuthenticationData authenticationData, string documentId, IList lines) : base() {
			this.authenticationData = authenticationData;
			this.documentId = documentId;
			this.lines = lines;
		}

		public IfcAuthenticationData AuthenticationData {
			get { return authenticationData; }
			set { authenticationData = value; }
		}

		public string DocumentId {
			get { return documentId; }
			set { documentId = value; }
		}

		public IList Lines {
			get { return lines; }
			set { lines = value; }
		}

		public override string MethodName(){
			return "print";
		}

		public override void WriteParametersTo(DataOutput output){
			IfcAbstractObject.AppendIfcObjectTo(authenticationData, output);
			IfcAbstractObject.AppendStringTo(documentId, output);
			IfcAbstractObject.AppendIfcObjectCollectionTo(lines, output);
		}

		public override void ReadParametersFrom(DataInput input){
			authenticationData = (IfcAuthenticationData)IfcAbstractObject.ReadIfcObjectFrom(input);
			documentId = IfcAbstractObject.ReadStringFrom(input);
			// The list comes last in the write order, so it is read last. The list read from the
			// stream replaces any stored list.
			lines = IfcAbstractObject.ReadIfcObjectCollectionFrom(input);
		}

		public override void WriteReturnTo(DataOutput output){
			// Result is written before FailureReason, matching ReadReturnFrom. A null Returned
			// throws NullReferenceException here.
			IfcAbstractObject.AppendIfcObjectTo(PrintReturn().Result, output);
			IfcAbstractObject.AppendIfcObjectTo(PrintReturn().FailureReason, output);
		}

		public override void ReadReturnFrom(DataInput input){
			IfcPrintReturn aReturned = new IfcPrintReturn();
			aReturned.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);
			aReturned.FailureReason = (IfcMessage)IfcAbstractObject.ReadIfcObjectFrom(input);
			Returned = aReturned;
		}

		public IfcPrintReturn PrintReturn(){
			// Throws InvalidCastException if Returned holds another return type.
			return (IfcPrintReturn)Returned;
		}

		public override string GroupId() {
			return "mainGroup";
		}
	}
}
