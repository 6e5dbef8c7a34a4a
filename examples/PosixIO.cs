using System;
using System.Text;
using Posix.IO;

namespace Examples
{
    // posixio <path> [<ioctl request in hex, e.g. 0x540A = TCXONC> [<int argument>]]: opens a device node
    // (or file, pipe, pty) through the native ioctl proxy, runs the ioctl if one is given and prints what it reads.
    static class PosixIO
    {
        public static int Run(string[] args)
        {
            using (IODevice device = IODevice.Open(args[0], OpenFlags.O_RDONLY | OpenFlags.O_NOCTTY))
            {
                if (args.Length > 1)
                    Console.WriteLine("ioctl: " + device.IoCtl(Convert.ToInt32(args[1], 16), args.Length > 2 ? int.Parse(args[2]) : 0));
                var text = new StringBuilder(1024);
                int read = device.ReadString(text, text.Capacity);
                Console.WriteLine("read {0}: {1}", read, text);
            }
            return 0;
        }
    }
}
