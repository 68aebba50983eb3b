/*
 * Tests ePuzzle by solving a fixed start board and checking that each step of the trace moves the
 * blank 8 to an adjacent cell. It checks that every scramble mode gives a permutation of 0..8 that
 * is unsolved yet solvable, and that a board with two tiles exchanged has no solution.
 */
using System.Linq;
using EtPuzzle;
using Xunit;

public class EtPuzzleTests
{
  static ePuzzle Given(string digits)
  {
    ePuzzle puzzle = new ePuzzle();
    puzzle.GetBoard(-1).Copy(digits.Select(c => c - '0').ToArray());
    return puzzle;
  }

  [Fact]
  public void SolvesAGivenBoardWithATraceOfSingleMoves()
  {
    ePuzzle puzzle = Given("471062385");
    Assert.True(puzzle.Start());
    Assert.Equal(11, puzzle.Generation);

    int[] trace = puzzle.GetTraceBack();
    // Eleven moves give twelve boards, with the goal first and the given start last.
    Assert.Equal(12, trace.Length);
    Assert.True(puzzle.GetBoard(trace[0]).IsDone());
    Assert.Equal("471062385", string.Concat(puzzle.GetBoard(trace[11]).ptPieces));
    for (int i = 1; i < trace.Length; i++)
    {
      int[] a = puzzle.GetBoard(trace[i - 1]).ptPieces, b = puzzle.GetBoard(trace[i]).ptPieces;
      int[] diff = Enumerable.Range(0, 9).Where(p => a[p] != b[p]).ToArray();
      Assert.Equal(2, diff.Length);
      Assert.Contains(8, diff.Select(p => a[p]));
      int d = diff[1] - diff[0];
      // Exactly two cells differ and one of them held the 8, so the blank traded places with a
      // tile. d == 3 is a vertical move, and d == 1 within one row is a horizontal move; cells 2
      // and 3 differ by 1 but lie in different rows.
      Assert.True(d == 3 || (d == 1 && diff[0] / 3 == diff[1] / 3));
    }
  }

  [Theory]
  [InlineData("easy")]
  [InlineData("hard")]
  [InlineData("shuffle")]
  public void ScramblesToAnUnsolvedSolvableBoard(string kind)
  {
    ePuzzle puzzle = new ePuzzle();
    // A shuffle once dealt an unsolvable board half the time, so eight in a row all but prove it.
    for (int n = 0; n < 8; n++)
    {
      if (kind == "shuffle") puzzle.ShuffleArr(); else puzzle.SwapArr(kind == "easy");
      NBoard start = puzzle.GetBoard(-1);
      Assert.Equal(Enumerable.Range(0, 9), start.ptPieces.OrderBy(v => v));
      Assert.False(start.IsDone());
      Assert.True(puzzle.Start());
    }
  }

  [Fact]
  public void BoardWithTwoTilesSwappedHasNoSolution()
  {
    // Exchanging two tiles while the blank stays put flips the permutation's parity, which no
    // series of slides can restore.
    Assert.False(Given("102345678").Start());
  }
}
