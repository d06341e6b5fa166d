/*
 * Plays back a battle from a precomputed, tick-stamped instruction list, using fixed 1/30 s
 * simulation steps. Before Init, callers must supply instructions (SetInstruction), fighters
 * (SetInput or SetFTEInput) and a squad view (SetSquad), and Init asserts all three are set.
 * OnUpdate feeds frame time to UpdatePlayer, which either steps normally or fast-forwards to catch
 * up with server time. UpdateBattle moves through the Start (opening cheer), Battle (apply
 * instructions) and End (cheer or flee) states. HandleUpdate advances FighterManager, SquadManager
 * and the UI one fixed frame at a time.
 */
namespace BattleV3
{
  using System;
  using System.Collections.Generic;
  using proto_structs;

  /// <summary>
  /// One shared player, reached through Instance. Its timers and state carry over between calls,
  /// and Init resets them.
  /// </summary>
  public class BattlePlayer
  {
    private InstructionManager insManager;

    private ulong startTimeServer;

    private static BattlePlayer instance;

    private bool canForward;

    /// <summary>
    /// Seconds simulated since Init. NeedForwarding compares this against server time.
    /// </summary>
    private float totalTimer;

    /// <summary>
    /// Seconds spent in the current state, reset on each state change. In Battle it is the clock
    /// that instruction ticks are measured against.
    /// </summary>
    private float stateTimer;

    /// <summary>
    /// Time accumulated but not yet spent in fixed 1/30 s frames. Leftovers carry into the next
    /// update.
    /// </summary>
    private float frameTimer;

    public FighterManager FighterManager
    {
      get;
      private set;
    }

    public SquadImpManager SquadManager
    {
      get;
      private set;
    }

    public BattleInput Input
    {
      get;
      private set;
    }

    public static BattlePlayer Instance
    {
      get
      {
        if(instance == null)
        {
          instance = new BattlePlayer();
        }

        return instance;
      }
    }

    /// <summary>
    /// Resets the timers and flags, enters the Start state and posts the ready event. The earlier
    /// Set calls must already have run, or the assertions fail.
    /// </summary>
    public void Init()
    {
      Utils.AssertNotNull(insManager);
      Utils.AssertNotNull(FighterManager);
      Utils.AssertNotNull(SquadManager);

      // Init Data
      totalTimer = 0;
      stateTimer = 0;
      frameTimer = 0;
      IsPlaying = false;
      IsCheering = false;
      IsEnded = false;
      CurrentState = PlayerState.Start;
      IsInitialized = true;
      randomizeFrameRate = UnityEngine.Object.FindObjectOfType<Main>().RandomizeFrameRate;
      App.EventMgr.Post(EventId.RealtimeBattleReadyToPlay, null);
    }

    public void SetInstruction(List<Instruction> insList)
    {
      insManager = new InstructionManager();
      insManager.Init(insList);
    }

    public void SetFTEInput(BattleInput input)
    {
      Input = input;
      FighterManager = new FighterManager();
      FighterManager.Init(input);
    }

    public void SetInput(Battle battleData)
    {
      BattleInput input = BattleInput.Create(battleData);
      Input = input;
      startTimeServer = battleData.startedAt;
      FighterManager = new FighterManager();
      FighterManager.Init(input);
    }

    public void SetSquad(UnityEngine.Transform actorRoot)
    {
      SquadManager = new SquadImpManager();
      SquadManager.Init(actorRoot);
    }

    /// <summary>
    /// Does nothing if Init never ran. Otherwise it tears down the fighter, squad and instruction
    /// managers and clears IsInitialized, so Init is needed again before playing.
    /// </summary>
    public void Dispose()
    {
      if(!IsInitialized)
      {
        return;
      }
      IsCheering = false;
      IsPlaying = false;
      IsEnded = false;
      FighterManager.Dispose();
      SquadManager.Destroy();
      insManager.Dispose();
      Input = null;
      IsInitialized = false;
    }

    public bool IsInitialized
    {
      get;
      private set;
    }

    public bool IsPlaying
    {
      get;
      private set;
    }

    public bool IsCheering
    {
      get;
      private set;
    }

    public bool IsEnded
    {
      get;
      private set;
    }

    public bool IsForwarding
    {
      get;
      private set;
    }

    public PlayerState CurrentState
    {
      get;
      private set;
    }

    public float TimeElapsed
    {
      get
      {
        return totalTimer;
      }
    }

    /// <summary>
    /// Subtracts 4 s, which is the length of the 120-tick opening cheer used outside FTE mode.
    /// </summary>
    public float BattleTime
    {
      get
      {
        return totalTimer - 4f;// real battle time
      }
    }

    /// <summary>
    /// When forwarding is allowed and the player is behind server time, this catches up at once
    /// with no step limit before returning.
    /// </summary>
    public void Play(bool canForward)
    {
      IsPlaying = true;
      SquadManager.BattleBegin();
      this.canForward = canForward;
      IsForwarding = canForward && NeedForwarding();
      if(IsForwarding)
      {
        DoForward(int.MaxValue);
      }
      IsForwarding = false;
    }

    public void Pause()
    {
      IsPlaying = false;
    }

    public void Stop()
    {
      IsPlaying = false;
      SquadManager.BattleStop();
    }

    /// <summary>
    /// True when server time since the start is more than one frame (1/30 s) ahead of the simulated
    /// time.
    /// </summary>
    private bool NeedForwarding()
    {
      float delta = App.ProxyMgr.ApplicationProxy.CurrentServerTime - startTimeServer;
      return (delta - TimeElapsed > 0.033333335f);
    }

    /// <summary>
    /// Runs fixed 1/30 s steps until caught up or until maxUpdatePerFrame steps have run. At least
    /// one step always runs.
    /// </summary>
    private void DoForward(int maxUpdatePerFrame)
    {
      int count = 0;
      while(count++ < maxUpdatePerFrame)
      {
        UpdateBattle(0.033333335f);
        if(!NeedForwarding())
        {
          break;
        }
      }
    }

    /// <summary>
    /// Each frame while behind, at most 100 forward steps run, so a large gap is closed over
    /// several frames.
    /// </summary>
    private void UpdatePlayer(float deltaTime)
    {
      if(IsInitialized && IsPlaying)
      {
        IsForwarding = canForward && NeedForwarding();

        if(IsForwarding)
        {
          DoForward(100);
        }
        else
        {
          UpdateBattle(deltaTime);
        }
      }
    }

    private void UpdateBattle(float deltaTime)
    {
      totalTimer += deltaTime;

      BattleLog.V("Player:Update, {0} {1:0.00}/{2:0.00/0.00}", CurrentState, totalTimer, 0.033333335f);
      if(CurrentState == PlayerState.Start)
      {
        stateTimer += deltaTime;

        // The opening cheer is given to both factions once, on the first Start update.
        if(!IsCheering)
        {
          // add cheer instrutions
          AddCheerInstruction(true, 1);
          AddCheerInstruction(true, 2);
          IsCheering = true;
        }

        HandleUpdate(deltaTime);

        // Example: 120 ticks × 1/30 s gives 4 s before Battle begins.
        if(stateTimer > Input.StartCheerTicks * 0.033333335f)
        {
          stateTimer = 0;
          IsCheering = false;
          CurrentState = PlayerState.Battle;
        }
      }
      else if(CurrentState == PlayerState.Battle)
      {
        stateTimer += deltaTime;

        HandleInstruction();

        HandleUpdate(deltaTime);

        // NoMoreInstruction becomes true on the first lookup after the last instruction is taken.
        // An empty list therefore ends the Battle state on its first update.
        if(insManager.NoMoreInstruction)
        {
          stateTimer = 0;
          CurrentState = PlayerState.End;
        }
      }
      else if(CurrentState == PlayerState.End)
      {
        stateTimer += deltaTime;

        if(!IsCheering)
        {
          // add cheer instructions
          if(totalTimer > 184f)
          {
            AddFleeInstruction(1);
          }
          else
          {
            AddCheerInstruction(false, 1);
          }
          AddCheerInstruction(false, 2);

          IsCheering = true;
        }

        HandleUpdate(deltaTime);

        // The end phase lasts 100 frames of 1/30 s before IsEnded is set. Timers keep running, so
        // any later updates still advance the simulation.
        if(stateTimer > 3.3333335f)
        {
          stateTimer = 0;
          IsEnded = true;
        }
      }
    }

    /// <summary>
    /// Applies every instruction whose tick time has been reached in this update. Each lookup
    /// returns at most one instruction, so it loops until none is due.
    /// </summary>
    private void HandleInstruction()
    {
      Instruction ins = insManager.GetAvailableInstruction(stateTimer);
      while(ins != null)
      {
        FighterManager.HandleInstruction(ins);
        ins = insManager.GetAvailableInstruction(stateTimer);
      }
    }

    private void HandleUpdate(float deltaTime)
    {
      frameTimer += deltaTime;

      // Fixed-step loop. For example, a delta of 0.05 s runs one frame and carries about 0.0167 s
      // forward. The strict > means an exactly-one-frame remainder waits for the next update.
      while(frameTimer > 0.033333335f)
      {
        frameTimer -= 0.033333335f;
        FighterManager.Update(0.033333335f);
        if(SquadManager != null)
        {
          SquadManager.Update(0.033333335f);
        }
        BattleViewNew.Instance.UpdateUI();
      }
    }

    /// <summary>
    /// Cheer instructions go straight to each matching troop and are not queued, so they never
    /// affect NoMoreInstruction. Walls and towers are skipped.
    /// </summary>
    private void AddCheerInstruction(bool isStart, int factionID)
    {
      FighterManager.ForeachFighter(
          (Fighter fighter)=>
          {
          if(fighter.Data.Type == FighterType.Troop && fighter.Data.FactionID == factionID)
          {
            IdleInstruction ins = insManager.CreateCheerInstructions(fighter, isStart);
            fighter.HandleInstruction(ins);
          }
          }
          );
    }

    private void AddFleeInstruction(int factionID)
    {
      FighterManager.ForeachFighter(
          (Fighter fighter)=>
          {
          if(fighter.Data.Type == FighterType.Troop && fighter.Data.FactionID == factionID)
          {
            MoveInstruction ins = insManager.CreateFleeInstruction(fighter);
            fighter.HandleInstruction(ins);
          }
          }
          );
    }

    private bool randomizeFrameRate;

    private float randomTimer;

    private float randomDuration = UnityEngine.Random.Range(0f, 1f);

    private float lastTime;

    /// <summary>
    /// With randomized frame rate, each update waits a random 0–1 s. It then passes all the time
    /// since the last batch as a single delta, and the first batch passes 0. Otherwise Unity's
    /// frame delta is used directly.
    /// </summary>
    public void OnUpdate()
    {
      if(randomizeFrameRate)
      {
        if(randomTimer < randomDuration)
        {
          randomTimer += UnityEngine.Time.deltaTime;
        }
        else
        {
          if(lastTime <= 0f)
          {
            lastTime = UnityEngine.Time.time;
          }

          randomTimer = 0;
          float actualDeltaTime = UnityEngine.Time.time - lastTime;
          UnityEngine.Debug.LogError(actualDeltaTime);
          UpdatePlayer(actualDeltaTime);
          lastTime = UnityEngine.Time.time;
          randomDuration = UnityEngine.Random.Range(0f, 1f);
        }
      }
      else
      {
        UpdatePlayer(UnityEngine.Time.deltaTime);
      }
    }
  }
}
