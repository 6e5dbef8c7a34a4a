/*
 * Runs the weight-learning stand-in: WeightLearning.exe [port] [tolerancePermille], until Enter or
 * end of input.
 */
using System;

namespace WeightLearning
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 8095;
            var tolerance = args.Length > 1 ? int.Parse(args[1]) : 50;
            using (var server = new WeightLearningServer(port, tolerance))
            {
                Console.WriteLine("Weight-learning stand-in listening on " + server.Url);
                Console.ReadLine();
            }
        }
    }
}
