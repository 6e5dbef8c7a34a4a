using System;
using MSRLib;
using Stubs.Opos;

namespace Examples
{
    // msr <track 1> <track 2>: opens and claims the simulated card reader, swipes a card with these tracks
    // and prints the DataEvent status (track 1 length, track 2 length).
    static class OposMsr
    {
        public static int Run(string[] args)
        {
            var reader = new SimulatedMsr("Msr");
            OPOS_MSR msr = reader;
            msr.DataEvent += status => Console.WriteLine("DataEvent: status {0} (track 1: {1} chars, track 2: {2} chars): {3} | {4}",
                status, status & 0xFF, (status >> 8) & 0xFF, reader.Track1Data, reader.Track2Data);
            Console.WriteLine("Open: " + msr.Open("Msr"));
            Console.WriteLine("ClaimDevice: " + msr.ClaimDevice(1000));
            reader.Swipe(args[0], args[1]);
            Console.WriteLine("ReleaseDevice: " + msr.ReleaseDevice());
            Console.WriteLine("Close: " + msr.Close());
            return 0;
        }
    }
}
