/*
 * Runs the security-scale service / light-pole stand-in: ScoaadService.exe [port]. Each input line
 * "put GRAMS" or "take GRAMS" changes the weight on the scale; Enter on an empty line or end of input stops.
 */
using System;

namespace ScoaadService
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            using (var server = new ScoaadServer(args.Length > 0 ? int.Parse(args[0]) : 8096))
            {
                Console.WriteLine("Security-scale service stand-in listening on " + server.Url);
                string line;
                while (!string.IsNullOrEmpty(line = Console.ReadLine()))
                {
                    var words = line.Split(' ');
                    server.Put(int.Parse(words[1]) * (words[0] == "take" ? -1 : 1));
                    Console.WriteLine("scale: {0} g", server.NetWeight);
                }
            }
        }
    }
}
