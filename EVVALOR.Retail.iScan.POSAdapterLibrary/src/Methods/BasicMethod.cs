/*
 * Gives every call object its shape: each subclass names its group and method and writes and reads
 * its parameters and its return value through the data streams. A sender such as
 * PosEventsGroupChannelSender fills in the parameters, runs the call, and then reads Returned cast
 * to that method's own return type. The static helpers only forward to IfcAbstractObject, so the
 * wire format of objects, collections, strings, bools and ints is set there.
 */
using System.Collections;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods {
	/// <summary>
	/// Superclass of all methods: holds the returned object and gives the
	/// subclasses unqualified access to the IfcAbstractObject stream helpers.
	/// </summary>
	public abstract class BasicMethod : IMethod {
		private BasicReturn returned;

		/// <summary>
		/// Senders cast this to the method's own return class right after RunMethod, so it must
		/// hold an instance of that class by then.
		/// </summary>
		public BasicReturn Returned {
			get { return returned; }
			set { returned = value; }
		}

		public abstract string GroupId();
		public abstract string MethodName();
		/// <summary>
		/// Parameters and return value each have a matching read and write pair, one for each side
		/// of a call.
		/// </summary>
		public abstract void ReadParametersFrom(DataInput input);
		public abstract void ReadReturnFrom(DataInput input);
		public abstract void WriteParametersTo(DataOutput output);
		public abstract void WriteReturnTo(DataOutput output);

		protected static void AppendIfcObjectTo(IfcObject o, DataOutput output) { IfcAbstractObject.AppendIfcObjectTo(o, output); }
		protected static void AppendIfcObjectCollectionTo(ICollection c, DataOutput output) { IfcAbstractObject.AppendIfcObjectCollectionTo(c, output); }
		protected static void AppendStringTo(string s, DataOutput output) { IfcAbstractObject.AppendStringTo(s, output); }
		protected static void AppendBoolTo(bool b, DataOutput output) { IfcAbstractObject.AppendBoolTo(b, output); }
		protected static void AppendIntTo(int i, DataOutput output) { IfcAbstractObject.AppendIntTo(i, output); }
		protected static IfcObject ReadIfcObjectFrom(DataInput input) { return IfcAbstractObject.ReadIfcObjectFrom(input); }
		protected static IList ReadIfcObjectCollectionFrom(DataInput input) { return IfcAbstractObject.ReadIfcObjectCollectionFrom(input); }
		protected static string ReadStringFrom(DataInput input) { return IfcAbstractObject.ReadStringFrom(input); }
		protected static bool ReadBoolFrom(DataInput input) { return IfcAbstractObject.ReadBoolFrom(input); }
		protected static int ReadIntFrom(DataInput input) { return IfcAbstractObject.ReadIntFrom(input); }
	}
}
