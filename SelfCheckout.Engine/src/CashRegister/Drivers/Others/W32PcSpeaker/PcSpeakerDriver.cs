/*
 * Drives the PC speaker through the Win32 Beep function, turning a pitch of zero into a silent
 * wait of the same length.
 */
using System.Runtime.InteropServices;
using System.Threading;

namespace CashRegister.Drivers.Others.W32PcSpeaker
{
    internal class KernelImport
    {
        [DllImport("kernel32.dll")]
        public static extern bool Beep(int frequency, int duration);
    }

    internal class PcSpeakerDriver : IPcSpeakerDriver
    {
        public void Beep(int pitch, int length)
        {
            if (pitch == 0)
            {
                Thread.Sleep(length);
            }
            else
            {
                // Beep blocks for the given duration.
                KernelImport.Beep(pitch, length);
            }
        }

        public void Dispose()
        {
        }
    }
}
