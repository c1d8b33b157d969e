/*
 * Tracks one attack sequence, from its main caster through every registered attacker and target,
 * and decides which hit characters revive, counter-attack or move into dying. RegisterAttacker,
 * RegisterCaster and RegisterCastee fill a map from each castee to the casters still acting on it.
 * CheckCastDic removes a finished caster and moves castees left with no casters into the
 * accomplished list, which CheckAccomplishedCastees then processes. Moribund castees, whether
 * added through AddMoribundCastee or found by CheckTargetList, are switched to DyingState, and
 * IsCasteesDropOut reports when all of them have dropped out. When RemoveAttackerMember empties
 * the attacker list, this info is handed to BattleManager to end.
 */
using UnityEngine;
using System.Collections.Generic;


public class BattleAttackInfo {

	bool _mainAttackIsNormalAttack;
	public bool mainAttackIsNormalAttack{
		get{
			return _mainAttackIsNormalAttack;
		}
	}

	List<GameState> attackStateList 								= new List<GameState>();

	/// <summary>
	/// 캐스트 - 캐스티 - 스킬 이펙트 연출 딕셔너리
	/// </summary>
	Dictionary<Character, List<Character>> _casteeDic				= new Dictionary<Character, List<Character>>();

	/// <summary>
	/// 딕셔너리에서 완료가 된 캐스티 리스트
	/// </summary>
	List<Character> _accomplishedCastees 							= new List<Character>();

	/// <summary>
	/// 죽을 상태가 된 캐스티 리스트
	/// </summary>
	List<Character> _moribundCastees 								= new List<Character>();

	/// <summary>
	/// dying이 확정 된 캐스티 리스트
	/// </summary>
	List<Character> _dyingCastees 								= new List<Character>();
	
	Character _mainCaster;
	/// <summary>
	/// Set only by RegisterCaster when the main caster reports a non-null main castee;
	/// RegisterCastee accepts castees only for this main castee, and counter attacks are limited to
	/// it.
	/// </summary>
	Character _mainCastee;

	public Character MainCaster{
		get{
			return _mainCaster;
		}
	}

	List<Character> _attackerMemberList								= new List<Character>();

	List<Character> _targetMemberList								= new List<Character>();

	public BattleAttackInfo(Character mainCaster,GameState attackState, bool isMainAttackIsNormalAttack)
	{
		SetInfo(mainCaster,attackState);
		_mainAttackIsNormalAttack = isMainAttackIsNormalAttack;
	}

	public void CheckAccomplishedCastees(bool isFromNormalAttack)
	{
		for (int i = 0; i < _accomplishedCastees.Count; i++) 
		{								
			Character accomplishedCastee = _accomplishedCastees[i];

			if (accomplishedCastee == null)
				continue;
			if (accomplishedCastee.DropOut == true) {
				continue;
			}
			if (accomplishedCastee.gameObject == null) {
				continue;
			}
			if (accomplishedCastee.camp == null) {
				continue;
			}
			if (accomplishedCastee.states == null) {
				continue;
			}			

			// Only Player0 or Opponent0 characters proceed, and those already moribund or dying
			// are skipped, so revive and counter are tried only on characters still standing.
			if ((byte)accomplishedCastee.camp.campType == (byte)GameCampType.Player0 || accomplishedCastee.camp.campType == GameCampType.Opponent0)
			{
				if(!accomplishedCastee.states.HasState<MoribundState>() && !GameRule.HasDyingState(accomplishedCastee))
				{
					// Revive is tried first. A counter attack on the current turn caster is
					// attempted only when no revive happened, the hit came from a normal attack,
					// the castee is the main castee and the turn caster has not dropped out.
					if (accomplishedCastee.ProcessRevive())
					{
						Character.endTurnDelay = 0.2f; // 부활 하면 좀 느리게 끝나도록. (카운터 스킬이 뒤늦게 실행시간이 있기 때문임.)
					}
					else
					{
						if(isFromNormalAttack && accomplishedCastee == _mainCastee && 
							BattleManager.instance.currentTurnCaster.DropOut == false &&
							accomplishedCastee.CastCounterAttackSkill(BattleManager.instance.currentTurnCaster.assets.tile))
						{
						}
					}
				}
			}
		}
	}

	public void CheckMoribundCastees()
	{				
		// Iterates a snapshot because entries are removed inside the loop; entries skipped by the
		// checks stay in the list for a later call.
		foreach (Character moribundCastee in _moribundCastees.ToArray()) 
		{	
			if (moribundCastee == null)
				continue;
			if (moribundCastee.DropOut == true) {
				continue;
			}
			if (GameRule.IsDeadCharacter (moribundCastee)) 
			{	
				continue;
			}

			if (moribundCastee.gameObject == null) {
				continue;
			}
			
			moribundCastee.states.ExecuteState<DyingState>();
			AddDyingCastee (moribundCastee);
			_moribundCastees.Remove (moribundCastee);
		}					
	}

	public bool IsCasteesDropOut()
	{
		CheckMoribundCastees ();
		// Walks backwards so RemoveAt does not shift the next unchecked element into an already
		// visited index.
		for(int i = _dyingCastees.Count-1 ; i >= 0 ; --i)
		{
			if(_dyingCastees[i].DropOut)
			{
				_dyingCastees.RemoveAt (i);
			}
		}
		// Also true when no castee was ever dying.
		if (_dyingCastees.Count == 0) {
			return true;
		}
		return false;
	}

	public void CheckTargetList()
	{
		foreach (Character targetMember in _targetMemberList.ToArray()) 
		{	
			if (targetMember == null)
				continue;
			if (targetMember.DropOut == true) 
			{
				continue;
			}
			if (targetMember.gameObject == null) 
			{
				continue;
			}
			if (targetMember.states == null) 
			{
				continue;
			}			


			// Only characters that are moribund and in no later state are moved on; once added to
			// _dyingCastees they keep IsCasteesDropOut false until they drop out.
			if(targetMember.states.HasState<MoribundState>()			&&
				!targetMember.states.HasState<DyingState>()				&&
				!targetMember.states.HasState<DeathState>()				&&
				!targetMember.states.HasState<AnnihilationState>())
			{
				AddDyingCastee(targetMember);
				targetMember.states.ExecuteState<DyingState>();
			}
		}	
	}

	void AddDyingCastee(Character castee)
	{
		if(!_dyingCastees.Contains(castee))
			_dyingCastees.Add(castee);
	}

	public void AddMoribundCastee(Character castee)
	{
		if (castee.DropOut == true) 
		{
			return;
		}

		// A castee already dying is not queued again as moribund, and duplicates are ignored.
		if(_dyingCastees.Contains(castee))
		{
			return;
		}
		if(!_moribundCastees.Contains(castee))
			_moribundCastees.Add(castee);
	}

	public void SetInfo (Character mainCaster,GameState attackState) 
	{
		_mainCaster = mainCaster;
		RegisterAttacker (mainCaster,attackState);
	}

	public void RegisterCastee(Character caster, Character mainCastee, List<Character> castees)
	{
		// Castees are recorded only for a registered attacker acting on the current main castee.
		// For example, if the main castee is A, an ally reporting main castee B adds nothing.
		if(_attackerMemberList.Contains(caster) && mainCastee == _mainCastee)
		{
			foreach(Character castee in castees)
			{
				if (castee == null || castee.IsDestroyed() == true || castee.DropOut == true) {
					continue;
				}
				if (GameRule.IsDeadCharacter (castee)) 
				{					
					continue;
				}
				if (castee.stats.IsDead ()) 
				{
					continue;
				}

				if(!_casteeDic.ContainsKey(castee))
				{
					// Hud text is hidden on first registration and shown again in CheckCastDic
					// once the castee is accomplished.
					castee.assets.hud.HideHudTextForDelay();
					_casteeDic.Add(castee, new List<Character>());
				}
				if(!_casteeDic[castee].Contains(caster))
				{
					_casteeDic[castee].Add(caster);
				}
			}			
		}
	}

	public void CheckCastDic(Character caster)
	{		
		// Keys are removed in a second loop, because removing them while enumerating Keys would
		// throw.
		foreach(Character castee in _casteeDic.Keys)
		{								
			_casteeDic[castee].Remove(caster);
			if(_casteeDic[castee].Count == 0 && !_accomplishedCastees.Contains(castee))
			{
				if (castee == null)
					continue;
				if (castee.DropOut == true) {
					continue;
				}
				if (castee.gameObject == null) {
					continue;
				}
				_accomplishedCastees.Add(castee);
				castee.assets.hud.ShowHudTextForDelay();
			}
		}
		// Covers accomplished castees from earlier calls too; removing a missing key does nothing.
		foreach(Character accomplishedcastee in _accomplishedCastees)
		{
			_casteeDic.Remove(accomplishedcastee);
		}
	}

	public void RegisterAttacker(Character attackerMember, GameState attackState)
	{
		// A duplicate attacker returns early, so its attack state is not added either.
		if(_attackerMemberList.Contains(attackerMember))
		{
			return;
		}
		_attackerMemberList.Add(attackerMember);

		if (!attackStateList.Contains (attackState)) 
		{
			attackStateList.Add (attackState);			
		}		
	}

	public void RemoveAttackerMember(Character attackerMember)
	{
		_attackerMemberList.Remove(attackerMember);
		// Fires even when the member was not registered, as long as the list is empty afterwards.
		if(_attackerMemberList.Count == 0)
		{			
			BattleManager.instance.SetBattleInfoActiveToEnd(this);
		}
	}

	public void RegisterTargetMember(Character targetMember)
	{
		if(_targetMemberList.Contains(targetMember))
		{
			return;
		}
		_targetMemberList.Add(targetMember);
	}

	public void RegisterCaster(Character caster, Character mainCastee, List<Character> castees)
	{
		// Must run before RegisterCastee so the main caster's own castees match the main castee
		// just set.
		if(caster == _mainCaster && mainCastee != null)
		{			
			_mainCastee = mainCastee;
		}
		RegisterCastee(caster, mainCastee, castees);
	}
	


	public void EndBattleInfo()
	{
	}

}
