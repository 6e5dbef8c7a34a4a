using CashRegister.Base.Interfaces;
using Core.Configuration;
using Core.Plugins;
using SelfCheckout.Devices.Interfaces.Scales;

namespace SelfCheckout.Devices
{

	/// <summary>
	/// Scale security scale device emulation class.
	/// </summary>
	public class SecurityScaleEmulator : ISecurityScale, IScaleManipulator
	{
		/// <summary>
		/// Current weight.
		/// </summary>
		private int weight;

		/// <summary>
		/// Tare weight.
		/// </summary>
		private int tareWeight;

		/// <summary>
		/// Current scale error code.
		/// </summary>
		private ScaleErrorCode errorCode = ScaleErrorCode.NoError;

		/// <summary>
		/// Initializes the specified configuration node.
		/// </summary>
		/// <param name="node">The configuration node.</param>
		public void Init(Node node)
		{
			Autoconf.Assemble(this, node);
		}

		/// <summary>
		/// Destrotys scale security driver.
		/// </summary>
		public void Dispose()
		{
		}

		/// <summary>
		/// Gets current weight.
		/// </summary>
		/// <returns>Current weight in dekagrams.</returns>
		public int GetWeight()
		{
			if (errorCode != ScaleErrorCode.NoError)
			{
				throw new ScaleException(errorCode);
			}

			return weight;
		}

		/// <summary>
		/// Tares scale.
		/// </summary>
		/// <returns>Current tare in dekagrams.</returns>
		public int Tare()
		{
			tareWeight = weight;
			weight = 0;
			return tareWeight;
		}

        /// <summary>
        /// Updates `weight` based on delta weight passed
        /// Using this method you emulate inserting/removing product to/from scale
        /// </summary>
        /// <param name='deltaWeight'>Delta weight in dekagrams</param>
        public void IncrementWeight(int deltaWeight)
	    {
            weight += deltaWeight;
	    }

        /// <summary>
        /// Updates `errorCode` variable to future emulating of scale errors
        /// </summary>
        /// <param name='error'>New error code</param>
        public void SetErrorCode(ScaleErrorCode error)
        {
            errorCode = error;
        }
	}
}
