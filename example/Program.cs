/*
 * Turns each command-line argument of the form "from,to,color" into a Step and saves the list
 * through DataSettings. It then prints every stored step, so with no arguments it only lists what
 * is already stored.
 */
using System;
using System.Collections.Generic;

namespace SerialColors.Data
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var settings = new DataSettings();
            if (args.Length > 0)
            {
                var steps = new List<Step>();
                foreach (string arg in args)
                {
                    string[] parts = arg.Split(',');
                    // A part that is not a number makes Parse throw, and an argument with fewer
                    // than three comma-separated parts throws IndexOutOfRangeException.
                    steps.Add(new Step { From = int.Parse(parts[0]), To = int.Parse(parts[1]), Color = ulong.Parse(parts[2]) });
                }
                settings.SaveSteps(steps);
            }

            foreach (Step step in settings.GetAllSteps())
            {
                Console.WriteLine("{0} {1} {2}", step.From, step.To, step.Color);
            }
        }
    }
}
