/*
 * Runs one stand-in device on a pty: DevicesSim DEVICE PTY [WEIGHT], e.g. after
 *   socat pty,raw,echo=0,link=pty/scale pty,raw,echo=0,link=pty/scale.peer &
 *   mono DevicesSim.exe cas pty/scale.peer 1.25
 * DEVICE: logger (Ross, Merkel, Solvonor, ComAttendant), ledpole, cas, cat7, bizerba, shekel, s373, zot8
 * (weights in kg for cas, shekel, s373; in grams for cat7, bizerba, zot8). Prints what the driver sent.
 * "flap LINESFILE opened|closed" moves the service flap sensor's CD line instead (file read by libserialpty).
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;

namespace Stubs.DevicesSim
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length >= 3 && args[0] == "flap")
            {
                FlapSensor.Set(args[1], args[2] == "closed");
                return 0;
            }

            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: DevicesSim logger|ledpole|cas|cat7|bizerba|shekel|s373|zot8 PTY [WEIGHT] | flap LINESFILE opened|closed");
                return 2;
            }

            decimal weight = args.Length > 2 ? decimal.Parse(args[2], CultureInfo.InvariantCulture) : 0;
            Device device;
            switch (args[0])
            {
                case "logger": device = new LineLogger(); break;
                case "ledpole": device = new LedPole(); break;
                case "cas": device = new CasScale { WeightKg = weight }; break;
                case "cat7": device = new Cat7Scale { WeightGrams = (int)weight }; break;
                case "bizerba": device = new BizerbaScale { WeightGrams = (int)weight }; break;
                case "shekel": device = new ShekelScale { WeightKg = weight }; break;
                case "s373": device = new S373Scale { NetKg = weight }; break;
                case "zot8": device = new Zot8Scale { WeightGrams = (int)weight }; break;
                default: Console.Error.WriteLine("unknown device " + args[0]); return 2;
            }
            device.Start(args[1]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }

    /// <summary>The M4B service flap: its contact drives the port's CD line, read by libserialpty from a file.</summary>
    public static class FlapSensor
    {
        public static void Set(string linesFile, bool closed)
        {
            File.WriteAllText(linesFile, closed ? "CD" : "");
        }
    }
}
