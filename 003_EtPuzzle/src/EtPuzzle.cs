/*
 * Solves the 3x3 sliding puzzle by breadth-first search. NBoard holds nine cells with tile values
 * 0 to 8, where ePuzzle treats 8 as the blank and the goal has each value at its own index; an ID
 * and parent ID link each board into the search tree. ePuzzle builds a start board with ShuffleArr
 * or SwapArr, then Start expands boards level by level. CheckAround moves the blank each legal
 * way, and MakeNewBoard keeps only unseen boards, appending them to a list whose index becomes
 * their ID. When the goal appears, SetTraceBack walks parent IDs from it back to the start.
 */
using System;
using System.Collections.Generic;

namespace EtPuzzle
{
  public class NBoard
  {
    const int Num = 9;
    const int None = -1;

    /// <summary>
    /// Pieces[p] is the tile at cell p, numbered row by row, so cell p lies in row p/3 and column
    /// p%3.
    /// </summary>
    int[] Pieces;
    /// <summary>
    /// Index of this board in ePuzzle's list; it stays None until the board is added there.
    /// </summary>
    int index = None;
    int p_index = None;

    public NBoard()
    {
      Pieces = new int[Num];
      for (int i = 0; i < Num; i++)
      {
       Pieces[i] = i;
      }
    }

    public NBoard(NBoard bd)
    {
      // With null input Pieces stays null.
      if (bd == null)
      {
        return;
      }
      Pieces = new int[Num];
      for (int i = 0; i < Num; i++)
      {
       Pieces[i] = bd.Pieces[i];
      }
    }

    public int Get(int pos)
    {
      // Out-of-range positions give None, the same value as an unset ID.
      if (pos < 0 || pos > Num - 1) 
      {
        return None;
      }
      return Pieces[pos];
    }

    public bool Set(int pos, int val)
    {
      if (pos < 0 || pos > Num - 1)
      {
        return false;
      }
      Pieces[pos] = val;
      return true;
    }

    /// <summary>
    /// Only the tiles are compared, not ID or ParentID, so the same layout reached by two different
    /// paths counts as equal.
    /// </summary>
    public override bool Equals(System.Object obj)
    {
      if (obj == null || this.GetType() != obj.GetType())
      {
        return false;
      }
      NBoard bd = (NBoard)obj;
      for (int i = 0; i < Num; i++)
      {
        if (Pieces[i] != bd.Pieces[i])
        {
          return false;
        }
      }
      return true;
    }

    public bool Swap(int pos1, int pos2)
    {
      if (pos1 < 0 || pos1 > Num - 1)
      {
        return false;
      }
      if (pos2 < 0 || pos2 > Num - 1)
      {
        return false;
      }
      int tmp = Pieces[pos1];
      Pieces[pos1] = Pieces[pos2];
      Pieces[pos2] = tmp;
      return true;
    }

    public int IndexOf(int val)
    {
      return Array.IndexOf<int>(Pieces, val);
    }

    public bool IsDone()
    {
      for (int i = 0; i < Num; i++)
      {
        if (Pieces[i] != i)
        {
          return false;
        }
      }
      return true;
    }

    public void Copy(int[] arr)
    {
      for (int i = 0; i < Num; i++)
      {
        Pieces[i] = arr[i];
      }
    }

    public int ID
    {
      get
      {
        return index;
      } 
      set
      {
        index = value;
  }
    }

    public int ParentID
    {
      get
      {
        return p_index;
      }
      set
      {
        p_index = value;
      }
    }

    /// <summary>
    /// Returns the board's own array, not a copy, so writes through it change the board and its
    /// hash.
    /// </summary>
    public int[] ptPieces
    {
      get
      {
        return Pieces;
      }
    }

    public override int GetHashCode()
    {
      // Overflow wraps silently; the first two steps for the goal board give 17*31+0 = 527, then
      // 527*31+1 = 16338.
      int hash = 17;  // 任意の初期値
      for (int i = 0; i < Num; i++)
      {
        hash = hash * 31 + Pieces[i];  // 素数31でハッシュを計算
      }
      return hash;
    }

  }

  public class ePuzzle
  {
    const int Num = 9;
    const int None = -1;
    /// <summary>
    /// Every board found, in order of discovery; a board's index here equals its ID.
    /// </summary>
    List<NBoard> bdList;
    HashSet<NBoard> bdSet;
    NBoard stBoard;
    /// <summary>
    /// StartAt and EndAt bound the slice of bdList that forms the level being expanded.
    /// </summary>
    int StartAt;
    int EndAt;
    bool Solved;
    // Seeded once, so a rescramble that follows within the same clock tick still gets new numbers.
    // The seed keeps only the low 16 bits of the tick count.
    Random random = new Random((int)DateTime.Now.Ticks & 0xffff);

    /// <summary>
    /// Number of levels expanded; once solved, this is the number of moves to the goal.
    /// </summary>
    public int Generation { get; private set; }
    /// <summary>
    /// Index of the last board added, which is the goal when Solved is set.
    /// </summary>
    public int Registered { get; private set; }

    /// <summary>
    /// IDs from the goal back to the start board, in that order.
    /// </summary>
    public int[] Solution;

    public ePuzzle()
    {
      bdList = new List<NBoard>();
      bdSet = new HashSet<NBoard>();
      stBoard = new NBoard();
      StartAt = 0;
    }

    public void ShuffleArr()
    {
      int i;
      for (i = 0; i < Num; i++) 
      {
        stBoard.Set(i, i);
      }
      // Fisher-Yates shuffle: each cell i takes a random cell from 0 to i.
      for (i = Num - 1; i > 0; i--) 
      {
        int j = random.Next(i + 1);
        stBoard.Swap(j, i);
      }
      // Only boards whose tiles, the blank left out, stand in an even number of inversions can be
      // solved; swapping tiles 0 and 1 makes an odd count even.
      int inv = 0;
      for (i = 0; i < Num; i++)
      {
        for (int k = i + 1; k < Num; k++)
        {
          if (stBoard.Get(i) != Num - 1 && stBoard.Get(i) > stBoard.Get(k)) inv++;
        }
      }
      if (inv % 2 == 1) stBoard.Swap(stBoard.IndexOf(0), stBoard.IndexOf(1));
      // The goal itself would never be found by Start, so a solved shuffle is redone.
      if (stBoard.IsDone())  ShuffleArr();
    }

    /// <summary>
    /// Builds a start board by moving the blank at random from the goal, so the result is always
    /// solvable.
    /// </summary>
    public void SwapArr(bool ease = true)
    {
      int i;
      for (i = 0; i < Num; i++) 
      {
        stBoard.Set(i, i);
      }

      int pos = Num - 1; // 空白の位置（0〜8）

      int cnt;
      if (ease)
      {
        // Next excludes its upper bound: 10 to 19 moves with ease, 15 to 30 without; moves may
        // undo earlier ones.
        cnt = random.Next(10, 20);
      } else {
        cnt = random.Next(15, 31);
      }
      int j, r;
      for (j = 0; j < cnt; j++)
      {
        r = random.Next(4);

        switch (r)
        {
          case 0: // 上
            // A move off the edge is undone with j--, so cnt counts only moves that were made.
            if (pos > 2)
            {
              stBoard.Swap(pos, pos - 3);
              pos -= 3;
            } else j--;
            break;
          case 1: // 右
            if (pos % 3 < 2)
            {
              stBoard.Swap(pos, pos + 1);
              pos += 1;
            } else j--;
            break;
          case 2: // 下
            if (pos < 6)
            {
              stBoard.Swap(pos, pos + 3);
              pos += 3;
            } else j--;
            break;
          case 3: // 左
            if (pos % 3 > 0)
            {
              stBoard.Swap(pos, pos - 1);
              pos -= 1;
            } else j--;
            break;
        }
      }
      if (stBoard.IsDone())  SwapArr(ease);
    }
    

    public NBoard GetBoard(int n)
    {
      NBoard rt;
      // Negative n gives the start board, and n past the list end gives null.
      if (n > bdList.Count - 1)
      {
        rt = null;
      } else if (n < 0 || bdList.Count == 0) {
        rt = stBoard;
      } else {
        rt = bdList[n];
      }
      return rt;
    }

    public bool SetTraceBack()
    { 
      if (!Solved) { return false; }
      // A goal at depth Generation lies on a path of Generation+1 boards; one move away gives
      // [goal ID, 0].
      Solution = new int[Generation+1];
      int id = Registered;
      int cnt = 0;
      while(id != None)
      {
        Solution[cnt] = id;
        // The start board keeps ParentID None, because only copies get a parent, and this ends the
        // walk.
        id = bdList[id].ParentID;
        cnt += 1;
      }
      return true;
    }

    public int[] GetTraceBack()
    {
      return Solution;
    }

    /// <summary>
    /// Returns true only for a new board that is not the goal.
    /// </summary>
    public bool MakeNewBoard(NBoard bd, int pos1, int pos2)
    {
      NBoard buf = new NBoard(bd);
      buf.Swap(pos1, pos2);
      // bdSet holds every board seen so far; Add uses GetHashCode and Equals, and returns false
      // for a duplicate.
      if (!bdSet.Add(buf))
      {
        return false;
      } 
      buf.ID = bdList.Count;
      buf.ParentID = bd.ID;
      bdList.Add(buf);
      if (buf.IsDone())
      {
        Solved = true;
        return false;
      } else {
        return true;
      }
    }

    public void CheckAround(NBoard bd)
    {
      int blank = bd.IndexOf(Num-1);

      // Each check also tests Solved, so no board is added after the goal.
      if (!Solved && blank > 2) // up
      {
        MakeNewBoard(bd, blank, blank - 3);
      }
      if (!Solved && blank % 3 > 0) // left
      {
        MakeNewBoard(bd, blank, blank - 1);
      }
      if (!Solved && blank % 3 < 2) // right
      {
        MakeNewBoard(bd, blank, blank + 1);
      }
      if (!Solved && blank < 6) // down
      {
        MakeNewBoard(bd, blank, blank + 3);
      }
    }

    /// <summary>
    /// When no goal is found, the loop runs until no new boards appear, after every reachable board
    /// has been listed.
    /// </summary>
    public bool Start(bool rnd = false)
    {
      bdList.Clear();
      bdSet.Clear();
      Registered = 0;
      Solved = false;
      Generation = 0;
      StartAt = 0;
      stBoard.ID = StartAt;
      bdList.Add(stBoard);
      bdSet.Add(stBoard);
      EndAt = bdList.Count;

      while (StartAt < EndAt)
      {
        Generation += 1;
        for (int idx = StartAt; idx < EndAt; idx++)
        {
          CheckAround(bdList[idx]);
        }
        StartAt = EndAt;
        // Breaking before EndAt moves leaves Generation at the goal's depth.
        if (Solved) break;
        EndAt = bdList.Count;
      }
      Registered = bdList.Count - 1;
      SetTraceBack();
      return Solved;
    }

  }
}
