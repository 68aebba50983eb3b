/*
 * Evaluates each command-line argument as a formula with Calc and prints either "formula = result"
 * or an error line for it.
 */
using System;

namespace Calc_Int
{
    static class Program
    {
        static void Main(string[] args)
        {
            foreach (var arg in args)
            {
                var sol = 0;
                if (new Calc(arg).TryCalc(ref sol))
                    Console.WriteLine(arg + " = " + sol);
                else
                    Console.WriteLine("error: cannot evaluate " + arg);
            }
        }
    }
}
