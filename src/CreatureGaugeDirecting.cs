/*
 * Runs a timed creature directing sequence: the character's HP gauge tweens to its current value
 * while the creature plays a directing animation, then idles. After the tween has fully elapsed,
 * it reports completion through OnEventDirectingComplete. A caller creates the component,
 * subscribes to the delegate, then calls PlayDirectingGaugeEvent.
 */
using UnityEngine;
using System.Collections;

public class CreatureGaugeDirecting : MonoBehaviour
{
	public delegate void DelegateCompleteDelegate( bool IsDiretingComplete );
	public DelegateCompleteDelegate OnEventDirectingComplete;
	
	public void PlayDirectingGaugeEvent( Character spawnCharacter )
	{
		StartCoroutine( IePlayDirectingGauge( spawnCharacter ) );
	}
	
	IEnumerator IePlayDirectingGauge( Character spawnCharacter )
	{
		// SetHpWithTween returns the tween's length, and every wait below is derived from it.
		float tweenduration = spawnCharacter.assets.hud.SetHpWithTween( spawnCharacter.stats.hp, spawnCharacter.stats.maxHp, true );
		
		// The tween is split in half. For example, a 2 second tween gives 1 second of the CC
		// directing animation followed by 1 second of idle.
		float knockdownTime = tweenduration * 0.5f;
		
		spawnCharacter.states.ExecuteState<DirectingAniState>( null, new object[2]{AnimationType.CC,  knockdownTime});
		
		// Waits are scaled by GameConfig's timeScale so the pauses stay in step with the scaled
		// tween.
		yield return new WaitForSeconds( knockdownTime * GameConfig.instance.timeScale );
		
		float remainTime = tweenduration - knockdownTime;

		spawnCharacter.states.ExecuteState<IdleState>( null, new object[0]);
		
		yield return new WaitForSeconds( remainTime * GameConfig.instance.timeScale );
		// A short extra pause comes after the tween before completion is reported; the delegate is
		// invoked only if someone subscribed.
		yield return new WaitForSeconds( 0.01f );
		
		if( OnEventDirectingComplete != null )
			OnEventDirectingComplete( true );
	}
}
