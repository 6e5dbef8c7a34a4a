using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using CashRegister.Base.Interfaces;
using Core.Configuration;
using Core.Plugins;
using Core.Types;
using SelfCheckout.Devices.Interfaces.Scales;
using SelfCheckout.Devices.Interfaces.Scales.Entities;

namespace SelfCheckout.Devices
{
	/// <summary>
	/// Scale driver emulation class.
	/// </summary>
	public class ScaleEmulator : IScale, IScaleManipulator
	{
		private static readonly WeightRead InitialWeight = new WeightRead(
			0M,
			0M,
			WeightRead.WeighingStatus.None,
			WeightRead.UnitOfWeight.Unknown);

		/// <summary>
		/// Current weight (emulated).
		/// </summary>
		private WeightRead weight = InitialWeight;

		private readonly BehaviorSubject<ScaleRead> weightStream
			= new BehaviorSubject<ScaleRead>(InitialWeight);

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
			ScaleHolder.Instance.RegisterScale(this);
		}

		public bool IsContinuousScaleReadSupported
		{
			get { return true; }
		}

		public IObservable<ScaleRead> Notify
		{
			get { return weightStream.AsObservable(); }
		}

		/// <summary>
		/// Checks if scale status is ok.
		/// Emulator is only capeable of simple errors.
		/// </summary>
		/// <returns>Is status ok</returns>
		public bool Weight()
		{
		    if (errorCode == ScaleErrorCode.NoError)
		    {
		        return true;
		    }
		    return false;
		}

		/// <summary>
		/// Gets current weight.
		/// </summary>
		/// <returns>Current weight in dekagrams.</returns>
		public int GetWeight()
		{
			return (int)((Decimal3)weight.NetWeight).ToDBStorageType();
		}

		/// <summary>
		/// Gets current scale error code.
		/// </summary>
		/// <returns>Current scale error code. <see cref="ScaleErrorCode"/></returns>
		public ScaleErrorCode GetErrorCode()
		{
			return errorCode;
		}

		/// <summary>
		/// Destrotys scale driver.
		/// </summary>
		public void Dispose()
		{
		}

		/// <summary>
		/// Updates current weight based on delta weight passed
		/// Used in relation with emulation of 'ProductAdd' command send by budget server
		/// to increment scale weight with current product's weight
		/// </summary>
		/// <param name='deltaWeight'>Delta weight in dekagrams</param>
		public void IncrementWeight(int deltaWeight)
		{
			weight = new WeightRead(
				weight.NetWeight + (decimal)Decimal3.FromDBStorageType(deltaWeight),
				0M,
				WeightRead.WeighingStatus.None,
				WeightRead.UnitOfWeight.Unknown);

			weightStream.OnNext(weight);
		}

		/// <summary>
		/// Update current scale error code to simulate scale errors
		/// </summary>
		/// <param name='error'>New error code</param>
		public void SetErrorCode(ScaleErrorCode error)
		{
			errorCode = error;
		}
	}
}
