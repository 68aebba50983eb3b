/*
 * Builds a start board for a 3x3 sliding puzzle from the first argument, then has ePuzzle solve
 * it, and prints each board from start to goal as three rows of three digits. With no argument or
 * "hard", SwapArr scrambles the board, and "shuffle" uses ShuffleArr. Any other argument is read
 * as nine digits.
 */
using System;

namespace EtPuzzle
{
  static class Program
  {
    static void Print(NBoard bd)
    {
      for (int row = 0; row < 9; row += 3)
      {
        Console.WriteLine("{0} {1} {2}", bd.Get(row), bd.Get(row + 1), bd.Get(row + 2));
      }
      Console.WriteLine();
    }

    static void Main(string[] args)
    {
      ePuzzle puzzle = new ePuzzle();
      string arg = args.Length > 0 ? args[0] : "";
      if (arg == "")
      {
        puzzle.SwapArr();
      } else if (arg == "hard") {
        puzzle.SwapArr(false);
      } else if (arg == "shuffle") {
        puzzle.ShuffleArr();
      } else {
        int[] arr = new int[9];
        for (int i = 0; i < 9; i++)
        {
          // Each character becomes its digit value, e.g. '7' - '0' = 7, so the argument needs at
          // least nine characters.
          arr[i] = arg[i] - '0';
        }
        puzzle.GetBoard(-1).Copy(arr);
      }
      Console.WriteLine("Start board (8 is the blank):");
      Print(puzzle.GetBoard(-1));

      if (!puzzle.Start())
      {
        Console.WriteLine("This board has no solution.");
        return;
      }
      Console.WriteLine("Solved in {0} moves, {1} boards searched.", puzzle.Generation, puzzle.Registered);
      Console.WriteLine();
      int[] trace = puzzle.GetTraceBack();
      // GetTraceBack lists board indices from the goal back to the start, as the tests show, so
      // walking it backwards prints the start board first.
      for (int i = trace.Length - 1; i >= 0; i--)
      {
        Print(puzzle.GetBoard(trace[i]));
      }
    }
  }
}
