/*
 * Runs the lifecycle shared by every battle squad. Init registers the squad with SquadImpManager
 * under its Id and sets its position and facing. A state change runs OnStateExit with the old
 * state, stores the new one, then runs OnStateEnter; entering Dead kills, destroys and drops every
 * unit. OnUpdate passes each frame tick to the units, and Destroy unregisters the squad and
 * destroys its units.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace BattleV3
{
	/// <summary>
	/// 作战单位基类
	/// </summary>
	public abstract class SquadBase : IFighterDisplay
	{
		/// <summary>
		/// Stays Invalid until Init calls OnPosChange; the facing angle is written separately in
		/// Init.
		/// </summary>
		protected SpaceInfo mPosition = SpaceInfo.Invalid;
		protected List<UnitBase> mUnits = new List<UnitBase>();
		/// <summary>
		/// Holds the previous frame's forwarding flag, so units are restored once, on the frame
		/// forwarding turns off.
		/// </summary>
		private bool mLastIsForwarding;

		protected SquadBase()
		{
		}

		/// <summary>
		/// 分队ID
		/// </summary>
		public int Id { get; private set; }

		/// <summary>
		/// 阵营ID
		/// </summary>
		public int FactionId { get; private set; }

		/// <summary>
		/// 作战状态
		/// </summary>
		public FighterState CurState { get; private set; }

		/// <summary>
		/// 单位的类型
		/// </summary>
		public FighterType Type { get; private set; }

		/// <summary>
		/// 是否是玩家主角, 与战斗类型无关
		/// </summary>
		public bool IsHuman { get; private set; }

		public SpaceInfo Position { get { return mPosition; } }

		/// <summary>
		/// 单位数量
		/// </summary>
		public int UnitCount { get { return mUnits.Count; } }

		/// <summary>
		/// 活着的单位数量
		/// </summary>
		public int AliveUnitCount
		{
			get 
			{
				// Dead units stay in mUnits until RemoveDeadUnits runs, so this count can be lower
				// than UnitCount.
				int count = 0;
				for (int i = 0; i < mUnits.Count; i++)
				{
					if (mUnits[i].IsDead) continue;
					count++;
				}
				return count;
			}
		}

		/// <summary>
		/// 作战单元.
		/// </summary>
		/// <returns>The unit by index.</returns>
		/// <param name="index">Index.</param>
		public UnitBase GetUnitByIndex(int index)
		{
			// An index out of range returns null instead of throwing.
			if (index < 0 || index >= mUnits.Count)
			{
				return null;
			}

			return mUnits[index];
		}

		public bool IsDead { get { return FighterState.Dead == CurState; } }

		public virtual void Init(FighterData data, FighterInfo info)
		{
			Id = data.ID;
			FactionId = data.FactionID;
			Type = data.Type;
			IsHuman = data.IsHuman;
			CurState = FighterState.Idle;
			
			// Once registered under Id, the squad stays in the manager until Destroy removes it.
			SquadImpManager.Instance.AddSquad(Id, this);
			OnPosChange(info.Position);
            // Faction 1 faces angle 0 and every other faction faces PI, the opposite direction.
            // OnPosChange only writes x and y, so the angle has to be set here.
            mPosition.angle = (data.FactionID == 1) ? 0 : Mathf.PI;
		}

		public virtual void OnPosChange(Vector2 pos)
		{
			mPosition.x = pos.x;
			mPosition.y = pos.y;
		}

		public virtual void OnAttrChange(FighterAttr attr)
		{
		}

		public void OnStateChange(FighterState state, Instruction ins)
		{
			// The exit hook still sees the old state; the enter hook sees the new CurState.
			OnStateExit(CurState);
			CurState = state;
			OnStateEnter(ins);
		}

		public virtual void OnStateExit(FighterState state)
		{
		}

		public virtual void OnStateEnter(Instruction ins)
		{
			if (CurState == FighterState.Dead)
			{
				// Die marks every unit dead first, so RemoveDeadUnits then destroys all of them
				// and leaves the list empty.
				SetAllUnitsDie();
				RemoveDeadUnits();
			}
		}

		public virtual void OnUpdate(float dt)
		{
            // 刚从快进模式回复， 需要改变单位初始状态
            if (mLastIsForwarding && !BattlePlayer.Instance.IsForwarding)
            {
                for (int i = 0; i < mUnits.Count; i++)
                {
                    mUnits[i].OnRestoreFromForwarding();
                }
            }
            // This is stored after the check, so the next frame compares against this frame's
            // value.
            mLastIsForwarding = BattlePlayer.Instance.IsForwarding;

            for (int i = 0; i < mUnits.Count; i++)
			{
				mUnits[i].Update(dt);
			}
		}

		public virtual void Destroy()
		{
			SquadImpManager.Instance.RemoveSquad(Id);
			for (int i = 0; i < mUnits.Count; i++)
			{
				mUnits[i].Destroy();
			}
			mUnits.Clear();
		}

		protected void RemoveDeadUnits()
		{
			// The predicate destroys each dead unit as it is removed; living units stay in their
			// original order.
			mUnits.RemoveAll(
				(UnitBase obj) =>
			{
				if (!obj.IsDead)
					return false;

				obj.Destroy();

				return true;
			});
		}

		protected void SetAllUnitsDie()
		{
			for (int i = 0; i < mUnits.Count; i++)
			{
				mUnits[i].Die();
			}
		}

		protected int GetUnitIdByIndex(int index)
		{
			// Example: Id 7 and index 2 give 7003. IDs from different squads stay apart while the
			// index is below 999.
			return Id * 1000 + index + 1;			
		}
	}
}
