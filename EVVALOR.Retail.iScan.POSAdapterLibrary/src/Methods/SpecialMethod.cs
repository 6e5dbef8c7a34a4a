using System;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods
{
    /// <summary>
    /// A method that has functions without POS roundtrip.
    /// </summary>
    public class SpecialMethod : BasicMethod
    {
        /// <summary>
        /// Contains all the authentication data.
        /// </summary>
        private IfcAuthenticationData authenticationData;

        /// <summary>
        /// The desired function to invoke.
        /// </summary>
        private string function;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SpecialMethod()
        {
            // empty body
        }

        /// <summary>
        /// Constructor with all attributes.
        /// </summary>
        public SpecialMethod(IfcAuthenticationData authenticationData, string function)
        {
            this.authenticationData = authenticationData;
            this.function = function;
        }

        /// <summary>
        /// Attribute authenticationData.
        /// </summary>
        public IfcAuthenticationData AuthenticationData
        {
            set
            {
                authenticationData = value;
            }

            get
            {
                return authenticationData;
            }
        }

        /// <summary>
        /// Attribute function.
        /// </summary>
        public string Function
        {
            set
            {
                function = value;
            }

            get
            {
                return function;
            }
        }

        /// <summary>
        /// Gets the method name as defined in the IFC.
        /// </summary>
        /// <returns>Method name.</returns>
        public override string MethodName()
        {
            return "special";
        }

        /// <summary>
        /// Appends input method parameters to the output.
        /// </summary>
        /// <param name="output">DataOutput used to send the parameters.</param>
        public override void WriteParametersTo(DataOutput output)
        {
            IfcAbstractObject.AppendIfcObjectTo(authenticationData, output);
            IfcAbstractObject.AppendStringTo(function, output);
        }

        /// <summary>
        /// Reads input method parameters from the input.
        /// </summary>
        /// <param name="input">DataInput from which the parameters must be read.</param>
        public override void ReadParametersFrom(DataInput input)
        {
            authenticationData = (IfcAuthenticationData)IfcAbstractObject.ReadIfcObjectFrom( input);
            function = IfcAbstractObject.ReadStringFrom( input);
        }

        /// <summary>
        /// Appends the returned result from the method to the output.
        /// </summary>
        /// <param name="output">DataOutput used to send the parameters.</param>
        public override void WriteReturnTo(DataOutput output)
        {
            IfcAbstractObject.AppendIfcObjectTo(SpecialReturn().PosStatus, output);
            IfcAbstractObject.AppendIfcObjectTo(SpecialReturn().Result, output);
            IfcAbstractObject.AppendIfcObjectTo(SpecialReturn().FailureReason, output);
        }

        /// <summary>
        /// Reads the method output from the input.
        /// </summary>
        /// <param name="input">DataInput from which the parameters must be read.</param>
        public override void ReadReturnFrom(DataInput input)
        {
            IfcSpecialReturn specialReturn = new IfcSpecialReturn();
            
            specialReturn.PosStatus = (IfcPOSStatus)IfcAbstractObject.ReadIfcObjectFrom( input);
            specialReturn.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom( input);
            specialReturn.FailureReason = (IfcMessage)IfcAbstractObject.ReadIfcObjectFrom( input);
            
            Returned = specialReturn;
        }

        /// <summary>
        /// The last method call returned result.
        /// </summary>
        /// <returns>The last method call returned result.</returns>
        public IfcSpecialReturn SpecialReturn()
        {
            return (IfcSpecialReturn)Returned;
        }

        /// <summary>
        /// This methods indicates the POSAdapter the group associated to the method.
        /// </summary>
        /// <returns>The group id.</returns>
        public override string GroupId()
        {
            return "mainGroup";
        }
    }
}
