/*
 * Counts elapsed time on an effect object. When destoryTime is reached, it destroys the particle
 * renderer's materials and either raises OnEffectDestroyEvent or, with no subscriber, destroys the
 * object itself. When eventTime is nonzero, OnBeforeEffectDestroyEvent fires that many seconds
 * earlier.
 */
using UnityEngine;

public class DestoryEffectTimer : MonoBehaviour 
{
	public delegate void OnBeforeEffectDestroyHandler();
	public delegate void OnEffectDestroyHandler();
	
	public event OnEffectDestroyHandler OnEffectDestroyEvent;
	public event OnBeforeEffectDestroyHandler OnBeforeEffectDestroyEvent;
	
	[SerializeField] public float destoryTime = 6.0f;
	[SerializeField] public float eventTime = 0.0f;
	
	[SerializeField] public string tagName = string.Empty;
	
	public bool IsEventDestory = false;
	
	float elpsedTime = 0.0f;
	
	void Start()
	{
		if(destoryTime < 0.0f)
		{
			UtilFunc.Destroy(gameObject);
		}
		
		elpsedTime = 0.0f;
	}
	
	void Update()
	{
      	if(IsEventDestory)
			return;
		
		elpsedTime += Time.deltaTime;
		
		if(elpsedTime >= destoryTime)
		{
			if( particleSystem != null && particleSystem.renderer != null && particleSystem.renderer.materials != null )
				for (int i = 0; i < particleSystem.renderer.materials.Length; ++i)
					Destroy(particleSystem.renderer.materials[i]);

			if(null != OnEffectDestroyEvent)
				OnEffectDestroyEvent();
			else
				UtilFunc.Destroy(gameObject);
			
			// Clearing the events makes each fire at most once, and the flag stops Update
			// afterwards.
			OnEffectDestroyEvent = null;
			IsEventDestory = true;
		}
		else if(eventTime != 0.0f && elpsedTime >= (destoryTime - eventTime) )
		{
			if(null != OnBeforeEffectDestroyEvent)
				OnBeforeEffectDestroyEvent();
			
			OnBeforeEffectDestroyEvent = null;
		}
	}
}
