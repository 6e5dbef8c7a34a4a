/*
 * Picks one example's Run from the first argument, passes it the remaining arguments and returns
 * its result as the exit code. With no arguments the switch sees an empty string and falls to the
 * usage line with exit code 2. Command names are matched case-sensitively, so an unknown or
 * differently cased name also gets the usage line.
 */
using System;
using System.Linq;

namespace Examples
{
    // One command per library that no other part calls: Examples.exe <command> <arguments...>
    static class Program
    {
        static int Main(string[] args)
        {
            // Skip on an empty or one-element array gives an empty array, so a Run method may
            // receive no arguments.
            string[] rest = args.Skip(1).ToArray();
            switch (args.Length > 0 ? args[0] : "")
            {
                case "valvoza": return ValvoZaMessage.Run(rest);
                case "posixio": return PosixIO.Run(rest);
                case "posixio-libc": return PosixIOLibc.Run(rest);
                case "valvafen": return ValvaFenEvents.Run(rest);
                case "selsafen": return SelsaFenPay.Run(rest);
                case "pofp": return PofpSession.Run(rest);
                case "textmarkup": return TextMarkup.Run(rest);
                case "qrdecode": return QrDecode.Run(rest);
                case "plu": return PluDecode.Run(rest);
                case "import": return XmlImport.Run(rest);
                case "export": return Export.Run(rest);
                case "ixbetor": return Ixbetor.Run(rest);
                case "iscan": return IScan.Run(rest);
                case "drawer": return OposDrawer.Run(rest);
                case "msr": return OposMsr.Run(rest);
                case "template": return CoreTemplate.Run(rest);
                case "posif": return CashManagement.Run(rest);
                case "installer": return InstallerUpdates.Run(rest);
                default:
                    Console.WriteLine("using: Examples.exe command arguments...");
                    return 2;
            }
        }
    }
}
