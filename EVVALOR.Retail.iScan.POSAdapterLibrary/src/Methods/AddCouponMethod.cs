using System;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods
{
    /// <summary>
    /// Defines a new coupon to send to the installed POS.
    /// </summary>
    public class AddCouponMethod : BasicMethod
    {
        /// <summary>
        /// Contains all the authentication data.
        /// </summary>
        private IfcAuthenticationData authenticationData;

        /// <summary>
        /// The data of the coupon to add.
        /// </summary>
        private IfcCouponInfo info;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public AddCouponMethod()
        {
            // empty body
        }

        /// <summary>
        /// Constructor with all attributes.
        /// </summary>
        public AddCouponMethod(IfcAuthenticationData authenticationData, IfcCouponInfo info)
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
        public IfcCouponInfo Info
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
            return "addCoupon";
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
            info = (IfcCouponInfo)IfcAbstractObject.ReadIfcObjectFrom( input);
        }

        /// <summary>
        /// Appends the returned result from the method to the output.
        /// </summary>
        /// <param name="output">DataOutput used to send the parameters.</param>
        public override void WriteReturnTo(DataOutput output)
        {
            IfcAbstractObject.AppendIfcObjectTo(AddCouponReturn().ErrorDetails, output);
            IfcAbstractObject.AppendIfcObjectTo(AddCouponReturn().PosStatus, output);
            IfcAbstractObject.AppendIfcObjectTo(AddCouponReturn().Result, output);
        }

        /// <summary>
        /// Reads the method output from the input.
        /// </summary>
        /// <param name="input">DataInput from which the parameters must be read.</param>
        public override void ReadReturnFrom(DataInput input)
        {
            IfcAddCouponReturn couponReturn = new IfcAddCouponReturn();
            
            couponReturn.ErrorDetails = (IfcErrorDetails)IfcAbstractObject.ReadIfcObjectFrom( input);
            couponReturn.PosStatus = (IfcPOSStatus)IfcAbstractObject.ReadIfcObjectFrom( input);
            couponReturn.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom( input);
            
            Returned = couponReturn;
        }

        /// <summary>
        /// The last method call returned result.
        /// </summary>
        /// <returns>The last method call returned result.</returns>
        public IfcAddCouponReturn AddCouponReturn()
        {
            return (IfcAddCouponReturn)Returned;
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
