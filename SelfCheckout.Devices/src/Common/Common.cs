// Imported by SecurityScales/ISecurityScaleDevice.cs; the device types it names live in SelfCheckout.Devices.SecurityScales.
namespace SelfCheckout.Devices.Common
{
}
