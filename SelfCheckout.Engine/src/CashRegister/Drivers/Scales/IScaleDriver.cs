/*
 * Contract for a disposable scale driver reporting integer weight and a scale error code.
 */
using System;
using CashRegister.Base.Interfaces;
using CashRegister.Devices;

namespace CashRegister.Drivers.Scales
{
	public interface IScaleDriver : IDriver, IDisposable
	{
		bool BeginWeighing();
		int GetWeight();
		ScaleErrorCode GetErrorCode();
	}
}
