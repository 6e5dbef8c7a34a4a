using System;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods
{
	/// <summary>
	/// Provides a transient storage for the parameters and the return data of the Java method -
	/// <b>getStatus</b> - defined in Interface-Group <i>Main</i>.
	/// </summary>

	public class GetStatusMethod: BasicMethod
	{
		private IfcAuthenticationData			authenticationData;

		/// <summary>
		/// Creates a new instance of the method with all its parameters set to
		/// 'null'.
		/// </summary>
		public GetStatusMethod() {}

		/// <summary>
		/// Creates a new instance of this method with the given parameters.
		/// </summary>
		/// <param name="authenticationData">> A reference to the object that contains information required to 
		/// authenticate the component using this interface.</param>
		public GetStatusMethod(IfcAuthenticationData authenticationData)
		{
			this.authenticationData = authenticationData;
		}

		/// <summary>
		/// Returns the value of the contained parameter 'authenticationData'.
		/// <p> Description from the Java (Javadoc) documentation:<br>
		/// A reference to the object that contains information required to 
		/// authenticate the component using this interface.
		/// </p>
		/// Associated native type: <i>IfcAuthenticationData</i>
		/// </summary>
		public IfcAuthenticationData AuthenticationData 
		{
			get {return authenticationData;}
			set {authenticationData = value;}
		}

		/// <summary>
		/// Returns a String representation of the name of this method
		/// for remote invocation (in the case of this method it returns 
		/// the same as ToString()).
		/// </summary>
		/// <returns>
		/// The name of the method.
		/// </returns>
		public override string MethodName() { return "getStatus"; }

		/// <summary>
		/// This method is an internal utility method.
		/// Writes all input parameters of this method to the given data output (that should be 
		/// connected with the remote method that will be invoked).
		/// </summary>
		/// <param name="output">
		/// The output stream to write data to.
		/// </param>
		public override void WriteParametersTo(DataOutput output) 
		{
			IfcAbstractObject.AppendIfcObjectTo(authenticationData, output);
		}

		/// <summary>
		/// This method is an internal utility method.
		/// Reads all input parameters of this method from the given data input
		/// 	(this data that was written by the remote method).
		/// </summary>
		/// <param name="input">
		/// The input stream to read data from (original data written by the remote method).
		/// </param>
		public override void ReadParametersFrom(DataInput input) 
		{
			authenticationData			= (IfcAuthenticationData)IfcAbstractObject.ReadIfcObjectFrom(input);
		}

		/// <summary>
		/// This method is an internal utility method (this method must be implemented in all sub-classes).
		/// Writes the return value of the method to the given data output 
		/// (that should be connected with the remote method that has been invoked and that 
		/// has stored the return value in the method's return data structure).
		/// </summary>
		/// <param name="output">
		/// The output stream to write data to.
		/// </param>
		public override void WriteReturnTo(DataOutput output) 
		{
			// Will finally be the return of the C# implementation (filled by the non-abstract
			// implementation of this method).
			IfcAbstractObject.AppendIfcObjectTo(GetStatusReturn().PosStatus, output);
			IfcAbstractObject.AppendIfcObjectTo(GetStatusReturn().Result, output);
		}

		/// <summary>
		/// This method is an internal utility method (this method must be implemented in all sub-classes).
		/// Reads the return value of the method from the given data input 
		/// (this data that was written by the remote method).
		/// </summary>
		/// <param name="input">
		/// The input stream to read data from (original data written by the remote method).
		/// </param>
		public override void ReadReturnFrom(DataInput input) 
		{
			IfcGetStatusReturn returned  = new IfcGetStatusReturn();
			returned.PosStatus			   = (IfcPOSStatus)IfcAbstractObject.ReadIfcObjectFrom(input);
			returned.Result				   = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);
			Returned					   = returned;
		}

		/// <summary>
		/// Serves this method as its function invocation return container.
		/// </summary>
		/// <returns>
		/// The return.
		/// </returns>
		public IfcGetStatusReturn GetStatusReturn() { return (IfcGetStatusReturn)Returned; }

		/// <summary>
		/// Returns a String representation of the IfcGroup name that the implementation of this
		/// method belongs to.
		/// </summary>
		/// <returns>
		/// The name of the group.
		/// </returns>
		/// <seealso cref="IfcGroup"/>
		public override string GroupId() { return "mainGroup"; }

	}
}
