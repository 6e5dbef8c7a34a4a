/*
 * Pairs an unmanaged pointer with an int length, packed sequentially without padding for native
 * calls.
 */
using System;
using System.Runtime.InteropServices;

namespace CashRegister.Core
{
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class UARecordP
    {
        public IntPtr data;
        public int datalen;

        public UARecordP ()
        {
        }
    }
}
