using System;
using System.Text;
using Posix.IO.Libc;

namespace Examples
{
    // posixio-libc <path> [<ioctl request, e.g. 0x541B = FIONREAD>]: opens a device node (or file, pipe, pty)
    // through libc, runs the ioctl with an int result if one is given and prints what it reads.
    static class PosixIOLibc
    {
        public static int Run(string[] args)
        {
            using (IODevice device = IODevice.Open(args[0], OpenFlags.O_RDONLY | OpenFlags.O_NOCTTY))
            {
                if (args.Length > 1)
                {
                    int data = 0;
                    int rc = device.IoCtl(Convert.ToInt32(args[1], 16), ref data);
                    Console.WriteLine("ioctl: {0}, data: {1}", rc, data);
                }
                // libc read adds no closing NUL: the builder's text marks the buffer's end, cut at the bytes read
                var text = new StringBuilder(new string(' ', 1024));
                int read = device.ReadString(text, text.Length);
                text.Length = Encoding.UTF8.GetCharCount(Encoding.UTF8.GetBytes(text.ToString()), 0, Math.Max(read, 0));
                Console.WriteLine("read {0}: {1}", read, text);
            }
            return 0;
        }
    }
}
