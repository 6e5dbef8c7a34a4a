// Imported by Commands/AwaitingScaleCommandResultProvider.cs; the driver reports its errors as ScaleException.
namespace SelfCheckout.Drivers.Scales.Wintec.Exceptions
{
}
