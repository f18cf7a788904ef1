/*
 * Holds the per-level road tag pools and builds NewRoadInfo entries from them; every getter picks
 * a tag and then passes the entry to Settings, which decides whether coins, a skill pickup, a
 * treasure box or a letter appear on it. Settings advances counters declared in RoadManager.cs and
 * cleared by reset(): curEnterSettingNum, curCoinsPutIndex, curSkillCount and curLetterCount.
 * Because of this, the order in which pieces are generated decides which piece receives each
 * pickup. A tag containing "turn" leaves Settings at once, so turn pieces never advance those
 * counters.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class RoadManager : MonoBehaviour
{
  /// <summary>
  /// Tag pools for each level; a getter picks one element with Random.Range(0, Length), whose upper
  /// bound is exclusive, so a pool must be non-empty by the time its level is generated.
  /// </summary>
  public string[] turn1;
  public string[] normal1;
  public string[] trap1;
  public string[] turn2;
  public string[] normal2;
  public string[] trap2;
  public string[] turn3;
  public string[] normal3;
  public string[] trap3;
  public string[] turn4;
  public string[] normal4;
  public string[] trap4;
  /// <summary>
  /// Single tags for the transition piece that generateNextRoad emits when it moves the road from
  /// one level to another, named source-to-target.
  /// </summary>
  public string level1to2;
  public string level2to3;
  public string level2to1;
  public string level1to3;
  public string level3to1;
  public string level3to2;

  public float m_step;
  /// <summary>
  /// m_curLevel chooses which pools the getters read (1 to 3 in generateNextRoad); m_preLevel lets
  /// generateNextRoad notice on its next call that a transition changed the level.
  /// </summary>
  public float m_curStep;
  public int m_curLevel;
  public int m_preLevel;

  /// <summary>
  /// Signature shared by GetNormal and GetTrap, so getRoad can pick one per slot and call it with
  /// the current level.
  /// </summary>
  private delegate NewRoadInfo GroupDelegate(int level);

  private GroupDelegate m_GroupDelegate;

  //道具显示数
  private int skillCount;
  private int boxCount;
  /// <summary>
  /// Set true by reset() and cleared as soon as a box is placed, so each run gets at most one
  /// treasure box.
  /// </summary>
  private bool canPutBox;
  /// <summary>
  /// Flipped on every turn getter call.
  /// </summary>
  private bool putCoin;

  private Vector3 m_position;
  private Quaternion m_rotation;

  /// <summary>
  /// Starts at 1 and grows by one each time generateNextRoad finds the level changed since its
  /// previous call.
  /// </summary>
  private int levelChangeCount;

  private int streetCount;

  private List<RoadCandidate> roadCandidate;

  private string lastCandidate;

  #region other
  /// <summary>
  /// Picks a turn1 tag with index in [_start, turn1.Length), so entries below _start are excluded;
  /// the overload without an argument uses 0.
  /// </summary>
  private NewRoadInfo getTurn1(int _start)
  {
    putCoin = !putCoin;
    int i = Random.Range(_start, turn1.Length);

    NewRoadInfo nri = new NewRoadInfo();
    nri.Tag = turn1[i];
    Settings(nri);

    return nri;
  }

  private NewRoadInfo getTurn1()
  {
    int _start = 0;
    putCoin = !putCoin;
    int i = Random.Range(_start, turn1.Length);

    NewRoadInfo nri = new NewRoadInfo();
    nri.Tag = turn1[i];
    Settings(nri);

    return nri;
  }

  private NewRoadInfo getNormal1()
  {
    int i = Random.Range(0, normal1.Length);

    NewRoadInfo nri = new NewRoadInfo();
    nri.Tag = normal1[i];
    Settings(nri);

    return nri;
  }

  private NewRoadInfo getTrap1()
  {
    int i = Random.Range(0, trap1.Length);

    NewRoadInfo nri = new NewRoadInfo();
    nri.Tag = trap1[i];
    Settings(nri);

    return nri;
  }

  private NewRoadInfo getTurn2(int _start)
  {
    putCoin = !putCoin;
    int i = Random.Range(_start, turn2.Length);

    NewRoadInfo nri = new NewRoadInfo();
    nri.Tag = turn2[i];
    Settings(nri);

    return nri;
  }

  private NewRoadInfo getTurn2()
  {
    int _start = 0;
    putCoin = !putCoin;
    int i = Random.Range(_start, turn2.Length);

    NewRoadInfo nri = new NewRoadInfo();
    nri.Tag = turn2[i];
    Settings(nri);

    return nri;
  }

  private NewRoadInfo getNormal2()
  {
    int i = Random.Range(0, normal2.Length);

    NewRoadInfo nri = new NewRoadInfo();
    nri.Tag = normal2[i];
    Settings(nri);

    return nri;
  }

  private NewRoadInfo getTrap2()
  {
    int i = Random.Range(0, trap2.Length);

    NewRoadInfo nri = new NewRoadInfo();
    nri.Tag = trap2[i];
    Settings(nri);

    return nri;
  }

  private NewRoadInfo getTurn3(int _start)
  {
    putCoin = !putCoin;
    int i = Random.Range(_start, turn3.Length);

    NewRoadInfo nri = new NewRoadInfo();
    nri.Tag = turn3[i];
    Settings(nri);

    return nri;
  }

  private NewRoadInfo getTurn3()
  {
    int _start = 0;
    putCoin = !putCoin;
    int i = Random.Range(_start, turn3.Length);

    NewRoadInfo nri = new NewRoadInfo();
    nri.Tag = turn3[i];
    Settings(nri);

    return nri;
  }

  private NewRoadInfo getNormal3()
  {
    int i = Random.Range(0, normal3.Length);

    NewRoadInfo nri = new NewRoadInfo();
    nri.Tag = normal3[i];
    Settings(nri);

    return nri;
  }

  private NewRoadInfo getTrap3()
  {
    int i = Random.Range(0, trap3.Length);

    NewRoadInfo nri = new NewRoadInfo();
    nri.Tag = trap3[i];
    Settings(nri);

    return nri;
  }

  private NewRoadInfo getTurn4(int _start)
  {
    putCoin = !putCoin;
    int i = Random.Range(_start, turn4.Length);

    NewRoadInfo nri = new NewRoadInfo();
    nri.Tag = turn4[i];
    Settings(nri);

    return nri;
  }

  private NewRoadInfo getTurn4()
  {
    int _start = 0;
    putCoin = !putCoin;
    int i = Random.Range(_start, turn4.Length);

    NewRoadInfo nri = new NewRoadInfo();
    nri.Tag = turn4[i];
    Settings(nri);

    return nri;
  }

  private NewRoadInfo getNormal4()
  {
    int i = Random.Range(0, normal4.Length);

    NewRoadInfo nri = new NewRoadInfo();
    nri.Tag = normal4[i];
    Settings(nri);

    return nri;
  }

  private NewRoadInfo getTrap4()
  {
    int i = Random.Range(0, trap4.Length);

    NewRoadInfo nri = new NewRoadInfo();
    nri.Tag = trap4[i];
    Settings(nri);

    return nri;
  }

  /// <summary>
  /// Wraps the fixed transition tag; Settings runs on it like any piece, so unless the tag contains
  /// "turn" it consumes a coin-pattern slot and counts toward the skill, box and letter thresholds.
  /// </summary>
  private NewRoadInfo get1to2()
  {
    NewRoadInfo nri = new NewRoadInfo();
    nri.Tag = level1to2;
    Settings(nri);

    return nri;
  }

  private NewRoadInfo get2to3()
  {
    NewRoadInfo nri = new NewRoadInfo();
    nri.Tag = level2to3;
    Settings(nri);

    return nri;
  }

  private NewRoadInfo get2to1()
  {
    NewRoadInfo nri = new NewRoadInfo();
    nri.Tag = level2to1;
    Settings(nri);

    return nri;
  }

  private NewRoadInfo get1to3()
  {
    NewRoadInfo nri = new NewRoadInfo();
    nri.Tag = level1to3;
    Settings(nri);

    return nri;
  }

  private NewRoadInfo get3to1()
  {
    NewRoadInfo nri = new NewRoadInfo();
    nri.Tag = level3to1;
    Settings(nri);

    return nri;
  }

  private NewRoadInfo get3to2()
  {
    NewRoadInfo nri = new NewRoadInfo();
    nri.Tag = level3to2;
    Settings(nri);

    return nri;
  }

  /// <summary>
  /// Decorates one piece in place, reading and updating the shared pickup counters, so calling it
  /// twice for one piece would shift every later pickup.
  /// </summary>
  private void Settings(NewRoadInfo nri)
  {
    if (nri.Tag.Contains("turn"))
    {
      return;
    }

    // The current pattern entry must be 1, and at least three pieces must have been counted
    // before, since the check uses the value before the increment. The first three counted pieces
    // therefore never show coins, although they still consume pattern entries.
    nri.ShowCoin = tempCoinsRandomMethod[curCoinsPutIndex++] == 1 && curEnterSettingNum > 2 ? true : false;
    curEnterSettingNum++;

    int random = 0;
    // When the pattern is used up, one of the three coin patterns is picked at random and reading
    // restarts at index 0. Example: with a 10-entry pattern, the tenth piece leaves the index at
    // 10, and a new pattern is chosen.
    if (curCoinsPutIndex >= tempCoinsRandomMethod.Length)
    {
      random = Random.Range(0, 3);
      switch (random)
      {
        case 0:
          tempCoinsRandomMethod = coinsRandomMethod1;
          break;
        case 1:
          tempCoinsRandomMethod = coinsRandomMethod2;
          break;
        case 2:
          tempCoinsRandomMethod = coinsRandomMethod3;
          break;
      }
      curCoinsPutIndex = 0;
    }

    nri.ShowSkill = false;
    // First skill: the 16th counted piece has a 60% chance. If that roll fails, the 20th piece
    // gets it for certain. is60 blocks both checks after a success, and isOnceShow starts the
    // periodic cycle below.
    if (!is60 && curEnterSettingNum == 16)
    {
      random = Random.Range(0, 100);
      if (random < 60)
      {
        is60 = true;
        isOnceShow = true;
        nri.ShowSkill = true;
      }
    }
    else if (!is60 && curEnterSettingNum == 20)
    {
      is60 = true;
      isOnceShow = true;
      nri.ShowSkill = true;
    }
    // After the first skill, curSkillCount counts pieces until it equals the current
    // skillShowMethod entry. ShowSkill ends up true only when that step moves curIndex past the
    // last entry, after which curIndex wraps to 0. Example: with {3, 5}, the piece three later
    // gets false, and the piece five after that gets true.
    if (isOnceShow)
    {
      curSkillCount++;
      if (curSkillCount == skillShowMethod[curIndex])
      {
        curIndex++;
        random = Random.Range(0, 100);
        nri.ShowSkill = random < (buttoncontrol.self.CoinProbability + buttoncontrol.self.MagnetProbability + buttoncontrol.self.AccelerationProbability + buttoncontrol.self.InvincibleProbability) ? true : false;
        nri.ShowSkill = curIndex == skillShowMethod.Length ? true : false;
        curIndex = curIndex >= skillShowMethod.Length ? 0 : curIndex;
        curSkillCount = 0;
      }
    }

    // The box is offered on the piece whose count matches the stored ShowBoxModelCount, with an
    // 80% chance. If that roll fails, it is placed for certain two pieces later. A box turns off
    // the skill on the same piece. When the key is absent, GetInt returns 0, and since the count
    // is at least 1 here, only the +2 case can match.
    if (canPutBox && curEnterSettingNum == PlayerPrefs.GetInt("ShowBoxModelCount"))
    {
      random = Random.Range(0, 100);
      if (random < 80)
      {
        canPutBox = false;
        nri.ShowTreasureBox = true;
        nri.ShowSkill = false;
      }
    }
    else if (canPutBox && curEnterSettingNum == PlayerPrefs.GetInt("ShowBoxModelCount") + 2)
    {
      canPutBox = false;
      nri.ShowTreasureBox = true;
      nri.ShowSkill = false;
    }

    if (mytime.self.mLetterNum == LetterNum.None)
    {

    }
    else
    {
      // Letters are only handled while a letter is active and the stored OnceFinish value is not
      // "Yes".
      if (PlayerPrefs.GetString("OnceFinish") != "Yes")
      {
        nri.ShowLetter = false;
        GameObject letter = null;
        // Maps the active letter to one of the four letter objects on mytime.self; for any other
        // value LetterObj is set to null.
        switch (mytime.self.mLetterNum)
        {
          case LetterNum.Letter1:
            letter = mytime.self.dazimu1;
            break;
          case LetterNum.Letter2:
            letter = mytime.self.dazimu2;
            break;
          case LetterNum.Letter3:
            letter = mytime.self.dazimu3;
            break;
          case LetterNum.Letter4:
            letter = mytime.self.dazimu4;
            break;
        }
        nri.LetterObj = letter;

        // Same scheme as the box: an 80% chance at the stored ShowLetterModelCount, or a certain
        // letter two pieces later, with is60Letter preventing a repeat.
        if (!is60Letter && curEnterSettingNum == PlayerPrefs.GetInt("ShowLetterModelCount"))
        {
          random = Random.Range(0, 100);
          if (random < 80)
          {
            is60Letter = true;
            isOnceShowLetter = true;
            nri.ShowLetter = true;
          }
        }
        else if (!is60Letter && curEnterSettingNum == PlayerPrefs.GetInt("ShowLetterModelCount") + 2)
        {
          is60Letter = true;
          isOnceShowLetter = true;
          nri.ShowLetter = true;
        }
        // The periodic letter cycle reuses the skillShowMethod intervals but keeps its own counter
        // and index. When an interval ends, the piece has a 50% chance of a letter, and the index
        // wraps after the last entry.
        if (isOnceShowLetter)
        {
          curLetterCount++;
          if (curLetterCount == skillShowMethod[curIndexLetter])
          {
            curIndexLetter++;
            random = Random.Range(0, 100);
            if (random < 50) nri.ShowLetter = true;
            curIndexLetter = curIndexLetter >= skillShowMethod.Length ? 0 : curIndexLetter;
            curLetterCount = 0;
          }
        }
      }
    }
  }
  #endregion
}
