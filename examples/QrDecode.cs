using System;
using DORLARIA;

namespace Examples
{
    // qrdecode <payload>: decodes a QR payload (a decimal number) with the QR decoder's GetData and prints
    // the two fields it returns, or the decoder's error.
    static class QrDecode
    {
        public static int Run(string[] args)
        {
            try
            {
                Console.WriteLine(new QRcodeDecodeClass().GetData(args.Length > 0 ? args[0] : ""));
                return 0;
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
                return 1;
            }
        }
    }
}
