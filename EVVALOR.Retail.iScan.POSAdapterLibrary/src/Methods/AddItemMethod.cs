using System;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods
{
    /// <summary>
    /// Defines a new item to send to the installed POS.
    /// </summary>
    public class AddItemMethod : BasicMethod
    {
        /// <summary>
        /// Contains all the authentication data.
        /// </summary>
        private IfcAuthenticationData authenticationData;

        /// <summary>
        /// The data of the item to add.
        /// </summary>
        private IfcItemInfo info;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public AddItemMethod()
        {
            // empty body
        }

        /// <summary>
        /// Constructor with all attributes.
        /// </summary>
        public AddItemMethod(IfcAuthenticationData authenticationData, IfcItemInfo info)
        {
            this.authenticationData = authenticationData;
            this.info = info;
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
        /// Attribute info.
        /// </summary>
        public IfcItemInfo Info
        {
            set
            {
                info = value;
            }

            get
            {
                return info;
            }
        }

        /// <summary>
        /// Gets the method name as defined in the IFC.
        /// </summary>
        /// <returns>Method name.</returns>
        public override string MethodName()
        {
            return "addItem";
        }

        /// <summary>
        /// Appends input method parameters to the output.
        /// </summary>
        /// <param name="output">DataOutput used to send the parameters.</param>
        public override void WriteParametersTo(DataOutput output)
        {
            IfcAbstractObject.AppendIfcObjectTo(authenticationData, output);
            IfcAbstractObject.AppendIfcObjectTo(info, output);
        }

        /// <summary>
        /// Reads input method parameters from the input.
        /// </summary>
        /// <param name="input">DataInput from which the parameters must be read.</param>
        public override void ReadParametersFrom(DataInput input)
        {
            authenticationData = (IfcAuthenticationData)IfcAbstractObject.ReadIfcObjectFrom( input);
            info = (IfcItemInfo)IfcAbstractObject.ReadIfcObjectFrom( input);
        }

        /// <summary>
        /// Appends the returned result from the method to the output.
        /// </summary>
        /// <param name="output">DataOutput used to send the parameters.</param>
        public override void WriteReturnTo(DataOutput output)
        {
            IfcAbstractObject.AppendIfcObjectTo(AddItemReturn().PosStatus, output);
            IfcAbstractObject.AppendIfcObjectTo(AddItemReturn().Result, output);
            IfcAbstractObject.AppendIfcObjectTo(AddItemReturn().FailureReason, output);
        }

        /// <summary>
        /// Reads the method output from the input.
        /// </summary>
        /// <param name="input">DataInput from which the parameters must be read.</param>
        public override void ReadReturnFrom(DataInput input)
        {
            IfcAddItemReturn itemReturn = new IfcAddItemReturn();
            
            itemReturn.PosStatus = (IfcPOSStatus)IfcAbstractObject.ReadIfcObjectFrom( input);
            itemReturn.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom( input);
            itemReturn.FailureReason = (IfcMessage)IfcAbstractObject.ReadIfcObjectFrom( input);
            
            Returned = itemReturn;
        }

        /// <summary>
        /// The last method call returned result.
        /// </summary>
        /// <returns>The last method call returned result.</returns>
        public IfcAddItemReturn AddItemReturn()
        {
            return (IfcAddItemReturn)Returned;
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
