using System;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods
{
    /// <summary>
    /// This method adds a new customer card to the installed POS.
    /// </summary>
    public class PerformCustomerCardMethod : BasicMethod
    {
        /// <summary>
        /// Contains all the authentication data.
        /// </summary>
        private IfcAuthenticationData authenticationData;

        /// <summary>
        /// The type of the card that has to be performed.
        /// </summary>
        private string customerCardType;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public PerformCustomerCardMethod()
        {
            // empty body
        }

        /// <summary>
        /// Constructor with all attributes.
        /// </summary>
        public PerformCustomerCardMethod(IfcAuthenticationData authenticationData, string customerCardType)
        {
            this.authenticationData = authenticationData;
            this.customerCardType = customerCardType;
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
        /// Attribute customerCardType.
        /// </summary>
        public string CustomerCardType
        {
            set
            {
                customerCardType = value;
            }

            get
            {
                return customerCardType;
            }
        }

        /// <summary>
        /// Gets the method name as defined in the IFC.
        /// </summary>
        /// <returns>Method name.</returns>
        public override string MethodName()
        {
            return "performCustomerCard";
        }

        /// <summary>
        /// Appends input method parameters to the output.
        /// </summary>
        /// <param name="output">DataOutput used to send the parameters.</param>
        public override void WriteParametersTo(DataOutput output)
        {
            IfcAbstractObject.AppendIfcObjectTo(authenticationData, output);
            IfcAbstractObject.AppendStringTo(customerCardType, output);
        }

        /// <summary>
        /// Reads input method parameters from the input.
        /// </summary>
        /// <param name="input">DataInput from which the parameters must be read.</param>
        public override void ReadParametersFrom(DataInput input)
        {
            authenticationData = (IfcAuthenticationData)IfcAbstractObject.ReadIfcObjectFrom( input);
            customerCardType = IfcAbstractObject.ReadStringFrom( input);
        }

        /// <summary>
        /// Appends the returned result from the method to the output.
        /// </summary>
        /// <param name="output">DataOutput used to send the parameters.</param>
        public override void WriteReturnTo(DataOutput output)
        {
            IfcAbstractObject.AppendIfcObjectTo(PerformCustomerCardReturn().ErrorDetails, output);
            IfcAbstractObject.AppendIfcObjectTo(PerformCustomerCardReturn().PosStatus, output);
            IfcAbstractObject.AppendIfcObjectTo(PerformCustomerCardReturn().Result, output);
        }

        /// <summary>
        /// Reads the method output from the input.
        /// </summary>
        /// <param name="input">DataInput from which the parameters must be read.</param>
        public override void ReadReturnFrom(DataInput input)
        {
            IfcPerformCustomerCardReturn performReturn = new IfcPerformCustomerCardReturn();
            
            performReturn.ErrorDetails = (IfcErrorDetails)IfcAbstractObject.ReadIfcObjectFrom( input);
            performReturn.PosStatus = (IfcPOSStatus)IfcAbstractObject.ReadIfcObjectFrom( input);
            performReturn.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom( input);
            
            Returned = performReturn;
        }

        /// <summary>
        /// The last method call returned result.
        /// </summary>
        /// <returns>The last method call returned result.</returns>
        public IfcPerformCustomerCardReturn PerformCustomerCardReturn()
        {
            return (IfcPerformCustomerCardReturn)Returned;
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
