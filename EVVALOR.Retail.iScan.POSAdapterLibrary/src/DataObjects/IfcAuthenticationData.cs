using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
    /// <summary>
    /// Authentication data, supplied as part of a request (currently for attendant and supervisor).
    /// </summary>
    public class IfcAuthenticationData : IfcAbstractObject
    {
        private string user;
        private string password;


        /// <summary>
        /// Constructor.
        /// </summary>
        public IfcAuthenticationData()
        {
        }


        /// <summary>
        /// User name. Can be hashed when passed.
        /// </summary>
        public string User
        {
            get
            {
                return this.user;
            }
            set
            {
                this.user = value;
            }
        }

        /// <summary>
        /// The password. Can be hashed when passed.
        /// </summary>
        public string Password
        {
            get
            {
                return this.password;
            }
            set
            {
                this.password = value;
            }
        }

        /// <summary>
        /// Converts object Abstracts into a bytes of the network stream.
        /// </summary>
        /// <param name="output">Datastream to write to.</param>
        protected override void AppendPropertiesTo(DataOutput output)
        {
            base.AppendPropertiesTo(output);
            IfcAbstractObject.AppendStringTo(User, output);
            IfcAbstractObject.AppendStringTo(Password, output);
        }

        /// <summary>
        /// Fills object's properties with the data red from the network stream.
        /// </summary>
        /// <param name="input">Datastream to read from.</param>
        protected override void InitPropertiesFrom(DataInput input)
        {
            base.InitPropertiesFrom(input);
            User = IfcAbstractObject.ReadStringFrom(input);
            Password = IfcAbstractObject.ReadStringFrom(input);
        }

        /// <summary>
        /// Returns copy of the object. Copy has no outer references, but has all the properties of the origin object.
        /// </summary>
        public override IfcObject Clone()
        {
            IfcAuthenticationData newObj = new IfcAuthenticationData();

            newObj.User = User;
            newObj.Password = Password;

            return newObj;
        }
    }
}
