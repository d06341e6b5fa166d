/*
 * Builds a display-only squad of parade actors. Init places the squad 250 to the right of its
 * battle position, facing PI, and works out the unit count from the troop quantity through
 * SquadLayout. For each slot it takes an actor from the pool or instantiates one, places it at the
 * layout slot, turns it, and leaves it idle. Dispose destroys all actors.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BattleV3
{
	public class SquadParade
	{
		public SquadParade()
		{
		}
		
		public void Init(FighterData data, FighterInfo info, SquadLayout squadLayout)
		{
			position.x = info.Position.x + 250;
			position.y = info.Position.y;
			position.angle = Mathf.PI;
			
			string actorName = BattleConfig.GetActorShellResName(data.TroopType, true);
			string roleName = BattleConfig.GetActorRoleResName(data.TroopType, true);
			float hue = BattleUtil.SquadHUE((1 == data.FactionID));
			// The count comes from the layout's quadratic thresholds, so it ranges from 1 to
			// SquadUnitCount.
			int unitCount = squadLayout.UnitNumeric2LogicNumber(data.TroopQuantity);
			
			SpaceInfo startPosition = position;
			for (int j = 0; j < unitCount; j++)
			{
				ActorParade actor = CreateParadeActor(actorName, roleName);
				actor.InitForParade(hue);
				
				// isHuman is passed as true, so parade slots use the small ±7 jitter whatever the
				// troop's side.
				Vector2 targetPosition = squadLayout.GetUnitPos(data.ID, unitCount, j, position.angle, position.x, position.y, true);
				SpaceInfo targetSpace = new SpaceInfo(targetPosition.x, targetPosition.y);
				actor.SynchPos(targetSpace, 0);
				// startPosition.angle is the PI set above, so every actor shares one facing.
				actor.SynchRotate(targetSpace, startPosition.angle, true);
				actor.PlayAnimation(AnimationType.idle);
				
				actorList.Add(actor);
			}
		}
		
		public void Dispose()
		{
			for (int i = 0; i < actorList.Count; i++)
			{
				actorList[i].Destroy();
			}
			actorList.Clear();
		}
		
		public List<ActorParade> Actors
		{
			get { return actorList; }
		}

		private GameObject actorPrefab;
		private GameObject rolePrefab;

		private ActorParade CreateParadeActor(string actorName, string roleName)
		{
			ActorParade actor = null;
			
			string actorKey = actorName + "Parade";
			// Pooled objects are keyed by actorName plus "Parade"; a new object is instantiated
			// only when the pool has none.
			GameObject go = App.GameObjectPool.WithdrawGo(actorKey);
			if (go == null)
			{
				if (actorPrefab == null)
				{
					// The loaded prefab is kept in actorPrefab and reused by later calls; a load
					// error is rethrown as a UnityException.
					App.ResMgr.Load<GameObject>(actorName,
						(GameObject prefab) =>
						{
							actorPrefab = prefab;
						}
					,(string err) =>
					{
						throw new UnityException(err);
					});
				}
				
				go = GameObject.Instantiate(actorPrefab) as GameObject;
				go.name = actorKey;
			}
			
			actor = go.GetComponent<ActorParade>();
			if (actor == null)
			{
				actor = go.AddComponent<ActorParade>();				
			}
			
			Utils.AddChild(BattleViewNew.Instance.ActorRoot.gameObject, go);
			// Parade actors are shown at 0.4 scale.
			go.transform.localScale = Vector3.one * 0.4f;

			// A role is attached only when the actor has none, so pooled actors keep their
			// existing role.
			if (!actor.HasRole)
			{
				GameObject roleGo = App.GameObjectPool.WithdrawGo(roleName);
				if (roleGo == null)
				{
					if (rolePrefab == null)
					{
						App.ResMgr.Load<GameObject>(roleName,
							(GameObject prefab) =>
							{
								rolePrefab = prefab;
							}
						,(string err) =>
						{
							throw new UnityException(err);
						});
					}
					
					roleGo = GameObject.Instantiate(rolePrefab) as GameObject;
					roleGo.name = roleName;
				}
				
				actor.AddRole(roleGo);
			}
			
			return actor;
		}

		private List<ActorParade> actorList = new List<ActorParade>();

		private SpaceInfo position = SpaceInfo.Invalid;
	}
}
