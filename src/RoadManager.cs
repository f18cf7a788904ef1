/*
 * Produces the road as batches of NewRoadInfo entries. Each generateNextRoad call appends either a
 * two-piece level transition, or one group of normal and trap pieces followed by a turn and one
 * more piece. The group comes from the stage schedules stage1 to stage3, and sometimes
 * GetCurMothed swaps it for another member of the pools A to D. The schedule plays stage1 once and
 * stage2 three times, then repeats stage3 forever. SetChangeScene counts calls against thresholds
 * and raises isChangeScene, which the next generateNextRoad call turns into a level change.
 * reset() (run from Awake) must precede generation, and every piece passes through Settings, which
 * shares the pickup counters declared here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// 路面管理器
/// </summary>
public partial class RoadManager : MonoBehaviour
{
  private const int level1 = 250;
  private const int level2 = 500;
  private const int level3 = 750;
  private const int level4 = 1000;
  private const int ran_length = 500;

  /// <summary>
  /// Ordered group schedules walked by groupNumber_index, one entry per generateNextRoad call that
  /// is not a transition; reset() reads stage1[0], so stage1 needs at least one entry.
  /// </summary>
  public GroupNumber[] stage1;
  public GroupNumber[] stage2;
  public GroupNumber[] stage3;

  /// <summary>
  /// Pools for GetCurMothed: a scheduled group found in one of these may be replaced by another
  /// entry of the same or a neighbouring pool.
  /// </summary>
  public GroupNumber[] A;
  public GroupNumber[] B;
  public GroupNumber[] C;
  public GroupNumber[] D;

  /// <summary>
  /// Slot layouts: getRoad looks up the array with the same name as the chosen GroupNumber and
  /// emits one normal or trap piece per element, in order.
  /// </summary>
  public Group[] A1;
  public Group[] B1;

  public Group[] C2;
  public Group[] D2;
  public Group[] E2;

  public Group[] G3;
  public Group[] H3;
  public Group[] I3;
  public Group[] J3;

  public Group[] K4;
  public Group[] L4;
  public Group[] M4;

  public Group[] N8;

  /// <summary>
  /// Call-count thresholds for SetChangeScene, read through the shared tempIndex; randomMethod1 is
  /// used first, then randomMethod2 or randomMethod3.
  /// </summary>
  public int[] randomMethod1;
  public int[] randomMethod2;
  public int[] randomMethod3;

  /// <summary>
  /// Coin patterns read one entry per counted piece by Settings; an entry of 1 requests coins on
  /// that piece.
  /// </summary>
  public int[] coinsRandomMethod1;
  public int[] coinsRandomMethod2;
  public int[] coinsRandomMethod3;

  /// <summary>
  /// Interval lengths, in counted pieces, used by both the skill cycle and the letter cycle in
  /// Settings.
  /// </summary>
  public int[] skillShowMethod;

  private Stage m_stage;
  /// <summary>
  /// Group used by the next getRoad call: generateNextRoad sets it from the schedule and may swap
  /// it first.
  /// </summary>
  private GroupNumber m_curMethod;
  private int _index;
  private int groupNumber_index;
  /// <summary>
  /// Number of extra passes through stage2 already played; after two, the next completed pass moves
  /// on to stage three.
  /// </summary>
  private int state2_times;

  private int curTotalOdds;
  private int curNormalOdds;

  private int tempIndex;
  /// <summary>
  /// Calls to SetChangeScene since the last scene change; tempIndex points into whichever
  /// randomMethod array is in use, and curRandom picks between randomMethod2 and randomMethod3.
  /// </summary>
  private int curThroughCount;
  private int curRandom;

  private int curCoinsPutIndex;
  private int curEnterSettingNum;
  private int curSkillCount;
  private int curLetterCount;
  private int curIndex;
  private int curIndexLetter;

  /// <summary>
  /// Set by SetChangeScene and consumed by the next generateNextRoad call.
  /// </summary>
  private bool isChangeScene;
  private bool is60;
  private bool is60Letter;
  private bool isOnceShow;
  private bool isOnceShowLetter;
  /// <summary>
  /// One-shot flag from SetIsBothTrue; GetTurn clears it the next time it builds a level 3 turn.
  /// </summary>
  private bool isNotBoth;

  /// <summary>
  /// Percentage chance of keeping the scheduled group. generateNextRoad swaps when Random.Range(0,
  /// 100) is greater than the value, so 60 gives a swap on 61 to 99, which is 39 of 100 rolls.
  /// </summary>
  public int stage1_totalOdds = 60;
  public int stage2_totalOdds = 70;
  public int stage3_totalOdds = 60;

  /// <summary>
  /// SetChangeScene leaves randomMethod1 only when the count since the last change reaches this
  /// value without a threshold being hit.
  /// </summary>
  public int modelCount = 57;

  private int[] tempCoinsRandomMethod;
  private bool isRandom = true;
  /// <summary>
  /// Forces the first tour through the levels to go 1, 2, 3, 1; cleared when level 3 hands back to
  /// level 1.
  /// </summary>
  private bool isChangeScene_first = true;

  /// <summary>
  /// Set in Awake, so it refers to the most recently awakened instance.
  /// </summary>
  public static RoadManager self;

  public enum GroupNumber
  {
    A1, B1,
    C2, D2, E2,
    G3, H3, I3, J3,
    K4, L4, M4,
    N8
  }

  public enum Stage
  {
    one,
    two,
    three,
  }

  public enum Group
  {
    normal,
    trap,
  }

  /// <summary>
  /// roadCandidate must exist before reset() runs, because reset() clears it.
  /// </summary>
  void Awake()
  {
    self = this;
    roadCandidate = new List<RoadCandidate>();
    reset();
  }

  /// <summary>
  /// Returns every generation and pickup counter to its starting state: stage one, the first stage1
  /// group, level 1, the first randomMethod threshold, and a randomly chosen coin pattern.
  /// </summary>
  public void reset()
  {
    m_stage = Stage.one;
    m_curMethod = stage1[0];
    groupNumber_index = 0;
    state2_times = 0;

    curThroughCount = 0;
    tempIndex = 0;
    isRandom = true;

    curTotalOdds = stage1_totalOdds;

    is60 = false;
    is60Letter = false;
    isOnceShow = false;
    isOnceShowLetter = false;

    isChangeScene_first = true;

    curCoinsPutIndex = 0;
    curEnterSettingNum = 0;
    curSkillCount = 0;
    curLetterCount = 0;
    curIndex = 0;
    curIndexLetter = 0;

    int randomIndex = Random.Range(0, 3);
    switch (randomIndex)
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
    skillCount = 0;
    boxCount = 0;
    canPutBox = true;

    m_step = 0;
    m_curStep = 0;
    m_curLevel = 1;
    m_preLevel = 1;
    levelChangeCount = 1;

    roadCandidate.Clear();
    streetCount = 0;
  }

  public void generateNextRoad(List<NewRoadInfo> _infos)
  {
    // Transitions change m_curLevel inside this method, so a change is detected at the start of
    // the next call, and the scene multiplier is updated once per change.
    if (m_preLevel != m_curLevel)
    {
      levelChangeCount++;

      buttoncontrol.self.SetSceneMultiplier();
    }
    m_preLevel = m_curLevel;

		switch (m_stage)
		{
      case Stage.one:
        curTotalOdds = stage1_totalOdds;
        break;
      case Stage.two:
        curTotalOdds = stage2_totalOdds;
        break;
      case Stage.three:
        curTotalOdds = stage3_totalOdds;
        break;
		}

    // Random.Range(0, 100) yields 0 to 99; above the stage's odds, the current group is swapped
    // for a neighbour. The swap affects only this call's getRoad, because the schedule sets
    // m_curMethod again at the end.
    int randomIndex = Random.Range(0, 100);
    if (randomIndex > curTotalOdds)
    {
      m_curMethod = GetCurMothed(m_curMethod, m_stage);
    }

    if (isChangeScene)
    {
      isChangeScene = false;

      int random = 0;
      switch (m_curLevel)
      {
        case 1://第一关
          // During the first tour, level 1 always goes to 2. Later, Random.Range(2, 4) gives 2 or
          // 3 with equal chance.
          if (isChangeScene_first)
          {
            _infos.Add(get1to2());
            _infos.Add(getNormal2());

            m_curLevel = 2;
          }
          else
          {
            random = Random.Range(2, 4);
            switch (random)
            {
              case 2://第二关
                _infos.Add(get1to2());
                _infos.Add(getNormal2());

                m_curLevel = 2;
                break;
              case 3://第三关
                _infos.Add(get1to3());
                _infos.Add(getNormal3());

                m_curLevel = 3;
                break;
            }
          }
          break;
        case 2://第二关
          if (isChangeScene_first)
          {
            _infos.Add(get2to3());
            _infos.Add(getNormal3());

            m_curLevel = 3;
          }
          else
          {
            // Rerolls until the value is not 2, leaving 1 or 3 equally likely as the target of
            // level 2.
            while (true)
            {
              random = Random.Range(1, 4);
              if (random != 2)
              {
                break;
              }
            }
            switch (random)
            {
              case 1://第一关
                _infos.Add(get2to1());
                _infos.Add(getNormal1());

                m_curLevel = 1;
                break;
              case 3://第三关
                _infos.Add(get2to3());
                _infos.Add(getNormal3());

                m_curLevel = 3;
                break;
            }
          }
          break;
        case 3://第三关
          if (isChangeScene_first)
          {
            isChangeScene_first = false;

            _infos.Add(get3to1());
            _infos.Add(getNormal1());

            m_curLevel = 1;
          }
          else
          {
            // Random.Range(1, 3) yields 1 or 2, so level 3 hands over to level 1 or 2 with equal
            // chance.
            random = Random.Range(1, 3);
            switch (random)
            {
              case 1://第一关
                _infos.Add(get3to1());
                _infos.Add(getNormal1());

                m_curLevel = 1;
                break;
              case 2://第二关
                _infos.Add(get3to2());
                _infos.Add(getNormal2());

                m_curLevel = 2;
                break;
            }
          }
          break;
      }
    }

    // A transition pair is the whole output of this call, and the schedule does not advance. A
    // list passed in non-empty also returns here without any piece being added.
    if (_infos.Count > 0)
    {
      return;
    }

    getRoad(_infos);

    // Advances the schedule. Stage one moves to stage two after one full pass. Stage two wraps
    // with state2_times at 0 and 1, then leaves for stage three on its third wrap. Stage three
    // loops.
    groupNumber_index++;
    switch (m_stage)
    {
      case Stage.one:
        if (groupNumber_index >= stage1.Length)
        {
          groupNumber_index = 0;
          m_stage = Stage.two;
        }
        break;
      case Stage.two:
        if (groupNumber_index >= stage2.Length)
        {
          groupNumber_index = 0;
          if (state2_times < 2)
          {
            state2_times++;
          }
          else
          {
            m_stage = Stage.three;
          }
        }
        break;
      case Stage.three:
        if (groupNumber_index >= stage3.Length)
        {
          groupNumber_index = 0;
        }
        break;
    }

    // Loads the next scheduled group, replacing any swap made earlier in this call.
    switch (m_stage)
    {
      case Stage.one:
        m_curMethod = stage1[groupNumber_index];
        break;
      case Stage.two:
        m_curMethod = stage2[groupNumber_index];
        break;
      case Stage.three:
        m_curMethod = stage3[groupNumber_index];
        break;
    }
  }

  /// <summary>
  /// 获取组排序好的一道路面
  /// </summary>
  public void getRoad(List<NewRoadInfo> _infos)
  {
    // Emits one piece per slot of the current group's layout at the current level, so a layout of
    // n slots adds n pieces before the two added below.
    switch (m_curMethod)
    {
      case GroupNumber.A1:
        for (int i = 0; i < A1.Length; i++)
        {
          switch (A1[i])
          {
            case Group.normal:
              m_GroupDelegate = GetNormal;
              break;
            case Group.trap:
              m_GroupDelegate = GetTrap;
              break;
          }

          _infos.Add(m_GroupDelegate(m_curLevel));
        }
        break;
      case GroupNumber.B1:
        for (int i = 0; i < B1.Length; i++)
        {
          switch (B1[i])
          {
            case Group.normal:
              m_GroupDelegate = GetNormal;
              break;
            case Group.trap:
              m_GroupDelegate = GetTrap;
              break;
          }

          _infos.Add(m_GroupDelegate(m_curLevel));
        }
        break;
      case GroupNumber.C2:
        for (int i = 0; i < C2.Length; i++)
        {
          switch (C2[i])
          {
            case Group.normal:
              m_GroupDelegate = GetNormal;
              break;
            case Group.trap:
              m_GroupDelegate = GetTrap;
              break;
          }

          _infos.Add(m_GroupDelegate(m_curLevel));
        }
        break;
      case GroupNumber.D2:
        for (int i = 0; i < D2.Length; i++)
        {
          switch (D2[i])
          {
            case Group.normal:
              m_GroupDelegate = GetNormal;
              break;
            case Group.trap:
              m_GroupDelegate = GetTrap;
              break;
          }

          _infos.Add(m_GroupDelegate(m_curLevel));
        }
        break;
      case GroupNumber.E2:
        for (int i = 0; i < E2.Length; i++)
        {
          switch (E2[i])
          {
            case Group.normal:
              m_GroupDelegate = GetNormal;
              break;
            case Group.trap:
              m_GroupDelegate = GetTrap;
              break;
          }

          _infos.Add(m_GroupDelegate(m_curLevel));
        }
        break;
      case GroupNumber.G3:
        for (int i = 0; i < G3.Length; i++)
        {
          switch (G3[i])
          {
            case Group.normal:
              m_GroupDelegate = GetNormal;
              break;
            case Group.trap:
              m_GroupDelegate = GetTrap;
              break;
          }

          _infos.Add(m_GroupDelegate(m_curLevel));
        }
        break;
      case GroupNumber.H3:
        for (int i = 0; i < H3.Length; i++)
        {
          switch (H3[i])
          {
            case Group.normal:
              m_GroupDelegate = GetNormal;
              break;
            case Group.trap:
              m_GroupDelegate = GetTrap;
              break;
          }

          _infos.Add(m_GroupDelegate(m_curLevel));
        }
        break;
      case GroupNumber.I3:
        for (int i = 0; i < I3.Length; i++)
        {
          switch (I3[i])
          {
            case Group.normal:
              m_GroupDelegate = GetNormal;
              break;
            case Group.trap:
              m_GroupDelegate = GetTrap;
              break;
          }

          _infos.Add(m_GroupDelegate(m_curLevel));
        }
        break;
      case GroupNumber.J3:
        for (int i = 0; i < J3.Length; i++)
        {
          switch (J3[i])
          {
            case Group.normal:
              m_GroupDelegate = GetNormal;
              break;
            case Group.trap:
              m_GroupDelegate = GetTrap;
              break;
          }

          _infos.Add(m_GroupDelegate(m_curLevel));
        }
        break;
      case GroupNumber.K4:
        for (int i = 0; i < K4.Length; i++)
        {
          switch (K4[i])
          {
            case Group.normal:
              m_GroupDelegate = GetNormal;
              break;
            case Group.trap:
              m_GroupDelegate = GetTrap;
              break;
          }

          _infos.Add(m_GroupDelegate(m_curLevel));
        }
        break;
      case GroupNumber.L4:
        for (int i = 0; i < L4.Length; i++)
        {
          switch (L4[i])
          {
            case Group.normal:
              m_GroupDelegate = GetNormal;
              break;
            case Group.trap:
              m_GroupDelegate = GetTrap;
              break;
          }

          _infos.Add(m_GroupDelegate(m_curLevel));
        }
        break;
      case GroupNumber.M4:
        for (int i = 0; i < M4.Length; i++)
        {
          switch (M4[i])
          {
            case Group.normal:
              m_GroupDelegate = GetNormal;
              break;
            case Group.trap:
              m_GroupDelegate = GetTrap;
              break;
          }

          _infos.Add(m_GroupDelegate(m_curLevel));
        }
        break;
      case GroupNumber.N8:
        for (int i = 0; i < N8.Length; i++)
        {
          switch (N8[i])
          {
            case Group.normal:
              m_GroupDelegate = GetNormal;
              break;
            case Group.trap:
              m_GroupDelegate = GetTrap;
              break;
          }

          _infos.Add(m_GroupDelegate(m_curLevel));
        }
        break;
    }

    // Every group ends with a turn and one more piece. That piece is normal when the 0 to 99 roll
    // is below 60 in stages one and two, or below 50 in stage three. Otherwise it is a trap.
    // Example: in stage three, 49 gives normal and 50 gives trap.
    int normalOdds = 0;
		switch (m_stage)
		{
      case Stage.one:
        normalOdds = 60;
        break;
      case Stage.two:
        normalOdds = 60;
        break;
      case Stage.three:
        normalOdds = 50;
        break;
		}
    _infos.Add(GetTurn(m_curLevel));
    int randomIndex = Random.Range(0, 100);
    if (normalOdds > randomIndex)
    {
      m_GroupDelegate = GetNormal;
    }
    else
    {
      m_GroupDelegate = GetTrap;
    }
    _infos.Add(m_GroupDelegate(m_curLevel));
  }

  /// <summary>
  /// 获取随机普通路面
  /// </summary>
  /// <param name="curLevel"> curLevel </param>
  /// <returns> NewRoadInfo </returns>
  private NewRoadInfo GetNormal(int curLevel)
  {
    NewRoadInfo nri = new NewRoadInfo();
    _index = 0;
    // Level 1 picks uniformly. Levels 2 and 3 take a uniform pick among all but the last tag 60%
    // of the time, and the last tag otherwise. Example: with five tags, indices 0 to 3 share 60%,
    // and index 4 gets 40%.
    switch (curLevel)
    {
      case 1:
        do
        {
          _index = Random.Range(0, normal1.Length);
        } while (false);

        nri.Tag = normal1[_index];
        break;
      case 2:
        do
        {
          int per = Random.Range(0, 100);
          _index = per < 60 ? Random.Range(0, normal2.Length - 1) : (normal2.Length - 1);
        } while (false);

        nri.Tag = normal2[_index];
        break;
      case 3:
        do
        {
          int per = Random.Range(0, 100);
          _index = per < 60 ? Random.Range(0, normal3.Length - 1) : (normal3.Length - 1);
        } while (false);

        nri.Tag = normal3[_index];
        break;
    }

    Settings(nri);
    return nri;
  }

  private NewRoadInfo GetTurn(int curLevel)
  {
    NewRoadInfo nri = new NewRoadInfo();
    _index = 0;
    switch (curLevel)
    {
      case 1:
        do
        {
          _index = Random.Range(0, turn1.Length);
        } while (false);

        nri.Tag = turn1[_index];
        break;
      case 2:
        do
        {
          _index = Random.Range(0, turn2.Length);
        } while (false);

        nri.Tag = turn2[_index];
        break;
      case 3:
        do
        {
          _index = Random.Range(0, turn3.Length);
          // When SetIsBothTrue armed the flag, the pick is redrawn without the last turn3 tag, and
          // the flag is cleared so the exclusion applies to one turn only.
          if (isNotBoth)//不能是both
          {
            isNotBoth = false;
            _index = Random.Range(0, turn3.Length - 1);
          }
        } while (false);

        nri.Tag = turn3[_index];
        break;
    }

    Settings(nri);
    return nri;
  }

  private NewRoadInfo GetTrap(int curLevel)
  {
    NewRoadInfo nri = new NewRoadInfo();
    _index = 0;
    // Stage-dependent percentage (30, 40, 50) that decides how often a level 3 trap reaches the
    // last two trap3 tags.
    switch (m_stage)
    {
      case Stage.one:
        curNormalOdds = 30;
        break;
      case Stage.two:
        curNormalOdds = 40;
        break;
      case Stage.three:
        curNormalOdds = 50;
        break;
    }
    switch (curLevel)
    {
      case 1:
        do
        {
          _index = Random.Range(0, trap1.Length);
        } while (false);

        nri.Tag = trap1[_index];
        break;
      case 2:
        do
        {
          _index = Random.Range(0, trap2.Length);
        } while (false);

        nri.Tag = trap2[_index];
        break;
      case 3:
        do
        {
          // The first pick excludes the last two tags. If it lands on one of the two before them,
          // it is redrawn: with curNormalOdds% it becomes one of the last two, otherwise one of
          // those two again. Example: with ten tags, the first pick is 0 to 7; a 6 or 7 in stage
          // one becomes 8 or 9 30% of the time.
          _index = Random.Range(0, trap3.Length - 2);
          if (_index > (trap3.Length - 4 - 1))
          {
            int random = Random.Range(0, 100);
            if (curNormalOdds > random)
            {
              _index = Random.Range(trap3.Length - 2, trap3.Length);
            }
            else
            {
              _index = Random.Range(trap3.Length - 4, trap3.Length - 2);
            }
          }
        } while (false);

        nri.Tag = trap3[_index];
        break;
    }

    Settings(nri);
    return nri;
  }

  /// <summary>
  /// Finds the first pool, checked in the order A, B, C, D, that contains the method, and returns a
  /// replacement, or the method unchanged if no pool contains it. In stage one the replacement is
  /// another index of the same pool. In stages two and three it is a coin flip between another
  /// index of the same pool and any entry of a neighbouring pool. A pool used for a same-pool pick
  /// needs at least two entries so that a different index exists; different indices may still hold
  /// equal values.
  /// </summary>
  private GroupNumber GetCurMothed(GroupNumber _method, Stage _stage)
  {
    int randomIndex = 0;
    switch (_stage)
    {
      case Stage.one:
        for (int i = 0; i != A.Length; ++i)
        {
          if (A[i] == _method)
          {
            while (true)
            {
              randomIndex = Random.Range(0, A.Length);
              if (i != randomIndex)
              {
                break;
              }
            }
            return A[randomIndex];
          }
        }

        for (int i = 0; i != B.Length; ++i)
        {
          if (B[i] == _method)
          {
            while (true)
            {
              randomIndex = Random.Range(0, B.Length);
              if (i != randomIndex)
              {
                break;
              }
            }
            return B[randomIndex];
          }
        }

        for (int i = 0; i != C.Length; ++i)
        {
          if (C[i] == _method)
          {
            while (true)
            {
              randomIndex = Random.Range(0, C.Length);
              if (i != randomIndex)
              {
                break;
              }
            }
            return C[randomIndex];
          }
        }

        for (int i = 0; i != D.Length; ++i)
        {
          if (D[i] == _method)
          {
            while (true)
            {
              randomIndex = Random.Range(0, D.Length);
              if (i != randomIndex)
              {
                break;
              }
            }
            return D[randomIndex];
          }
        }

        break;
      // Stage two neighbours: A may move to B, C to D and D to C, each with a 50% chance; B always
      // stays in B.
      case Stage.two:
        for (int i = 0; i != A.Length; ++i)
        {
          if (A[i] == _method)
          {
            randomIndex = Random.Range(0, 100);
            if (50 > randomIndex)
            {
              while (true)
              {
                randomIndex = Random.Range(0, A.Length);
                if (i != randomIndex)
                {
                  break;
                }
              }
              return A[randomIndex];
            }
            else
            {
              randomIndex = Random.Range(0, B.Length);
              return B[randomIndex];
            }
          }
        }

        for (int i = 0; i != B.Length; ++i)
        {
          if (B[i] == _method)
          {
            while (true)
            {
              randomIndex = Random.Range(0, B.Length);
              if (i != randomIndex)
              {
                break;
              }
            }
            return B[randomIndex];
          }
        }

        for (int i = 0; i != C.Length; ++i)
        {
          if (C[i] == _method)
          {
            randomIndex = Random.Range(0, 100);
            if (50 > randomIndex)
            {
              while (true)
              {
                randomIndex = Random.Range(0, C.Length);
                if (i != randomIndex)
                {
                  break;
                }
              }
              return C[randomIndex];
            }
            else
            {
              randomIndex = Random.Range(0, D.Length);
              return D[randomIndex];
            }
          }
        }

        for (int i = 0; i != D.Length; ++i)
        {
          if (D[i] == _method)
          {
            randomIndex = Random.Range(0, 100);
            if (50 > randomIndex)
            {
              while (true)
              {
                randomIndex = Random.Range(0, D.Length);
                if (i != randomIndex)
                {
                  break;
                }
              }
              return D[randomIndex];
            }
            else
            {
              randomIndex = Random.Range(0, C.Length);
              return C[randomIndex];
            }
          }
        }

        break;
      // Stage three neighbours: A to B, B to C, C to D and D to C, each with a 50% chance.
      case Stage.three:
        for (int i = 0; i != A.Length; ++i)
        {
          if (A[i] == _method)
          {
            randomIndex = Random.Range(0, 100);
            if (50 > randomIndex)
            {
              while (true)
              {
                randomIndex = Random.Range(0, A.Length);
                if (i != randomIndex)
                {
                  break;
                }
              }
              return A[randomIndex];
            }
            else
            {
              randomIndex = Random.Range(0, B.Length);
              return B[randomIndex];
            }
          }
        }

        for (int i = 0; i != B.Length; ++i)
        {
          if (B[i] == _method)
          {
            randomIndex = Random.Range(0, 100);
            if (50 > randomIndex)
            {
              while (true)
              {
                randomIndex = Random.Range(0, B.Length);
                if (i != randomIndex)
                {
                  break;
                }
              }
              return B[randomIndex];
            }
            else
            {
              randomIndex = Random.Range(0, C.Length);
              return C[randomIndex];
            }
          }
        }

        for (int i = 0; i != C.Length; ++i)
        {
          if (C[i] == _method)
          {
            randomIndex = Random.Range(0, 100);
            if (50 > randomIndex)
            {
              while (true)
              {
                randomIndex = Random.Range(0, C.Length);
                if (i != randomIndex)
                {
                  break;
                }
              }
              return C[randomIndex];
            }
            else
            {
              randomIndex = Random.Range(0, D.Length);
              return D[randomIndex];
            }
          }
        }

        for (int i = 0; i != D.Length; ++i)
        {
          if (D[i] == _method)
          {
            randomIndex = Random.Range(0, 100);
            if (50 > randomIndex)
            {
              while (true)
              {
                randomIndex = Random.Range(0, D.Length);
                if (i != randomIndex)
                {
                  break;
                }
              }
              return D[randomIndex];
            }
            else
            {
              randomIndex = Random.Range(0, C.Length);
              return C[randomIndex];
            }
          }
        }

        break;
    }

    return _method;
  }


  /// <summary>
  /// Called once per counted step; when the count since the last change reaches the current
  /// threshold, it resets the count, advances tempIndex (clamped to the array's last index) and
  /// raises isChangeScene. Example: randomMethod1 {20, 30} with modelCount 57 raises the flag after
  /// 20 calls, then every 30, because the index stays on the last entry.
  /// </summary>
  public void SetChangeScene(int totalCount)
  {
    curThroughCount++;
    if (curThroughCount < modelCount)
    {
      if (curThroughCount >= randomMethod1[tempIndex])
      {
        tempIndex++;
        tempIndex = tempIndex >= (randomMethod1.Length - 1) ? (randomMethod1.Length - 1) : tempIndex;
        curThroughCount = 0;
        isChangeScene = true;
      }
    }
    else
    {
      // curRandom is drawn once and kept until tempIndex reaches the last entry of the chosen
      // array. isRandom is then set again, so the next arrival here draws anew. tempIndex is
      // shared with randomMethod1, so the arrays should be long enough for each other's indices.
      if (isRandom)
      {
        isRandom = false;
        curRandom = Random.Range(0, 2);
      }
      switch (curRandom)
      {
        case 0:
          if (curThroughCount >= randomMethod2[tempIndex])
          {
            tempIndex++;
            tempIndex = tempIndex >= (randomMethod2.Length - 1) ? (randomMethod2.Length - 1) : tempIndex;
            curThroughCount = 0;
            isChangeScene = true;
            if (tempIndex == (randomMethod2.Length - 1))
            {
              isRandom = true;
            }
          }
          break;
        case 1:
          if (curThroughCount >= randomMethod3[tempIndex])
          {
            tempIndex++;
            tempIndex = tempIndex >= (randomMethod3.Length - 1) ? (randomMethod3.Length - 1) : tempIndex;
            curThroughCount = 0;
            isChangeScene = true;
            if (tempIndex == (randomMethod3.Length - 1))
            {
              isRandom = true;
            }
          }
          break;
      }
    }
  }

  /// <summary>
  /// Arms the one-shot exclusion of the last turn3 tag in GetTurn.
  /// </summary>
  public void SetIsBothTrue()
  {
    isNotBoth = true;
  }
}
