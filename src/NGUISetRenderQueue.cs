/*
 * Raises the render queues of renderers under this object above an NGUI panel, so that they draw
 * after the panel's widgets. Each public method takes the highest finalRenderQueue among the
 * panel's draw calls, with 4500 as the lowest value, and adds the caller's offset. SetRenderQueue
 * covers this object's own material and its child particle systems. SetRendersQueue covers only
 * the child particle systems. SetRenderQueueAllRenderer covers every child renderer and also moves
 * child panels above them. currentRenderQueue records the last queue assigned.
 */
using UnityEngine;

[ExecuteInEditMode]
public class NGUISetRenderQueue : MonoBehaviour 
{
	public int          currentPanelQueue;
	/// <summary>
	/// Keeps 3000 until one of the Set methods assigns a queue.
	/// </summary>
	public int          currentRenderQueue = 3000;		
	
	void Awake ()
	{			
	}
	
	void OnDestroy ()
	{
	}
	
	/// <summary>
	/// Set renderQueue of UIPanel's drawCall to parent 
	/// </summary>
	public void SetRenderQueue(UIPanel panel, int plus)
	{
		if(panel == null)
			return;
		
		if(renderer == null || renderer.material == null)
			return;
		
		// The scan only raises this floor: draw calls at 3000 and 3001 leave it at 4500, and with
		// plus 2 the material gets 4502.
		int finalQueueValue = 4500;
		foreach (UIDrawCall draw in panel.drawCalls) {	
			if(finalQueueValue < draw.finalRenderQueue)
				finalQueueValue = draw.finalRenderQueue;
		}
		renderer.material.renderQueue = finalQueueValue + plus;		
		
		ParticleSystem[] particleRenderer = gameObject.GetComponentsInChildren<ParticleSystem>();		
		for(int i= plus; i < particleRenderer.Length + plus; i++)
		{
			for(int j=0; j< particleRenderer.Length; j++)
			{
				particleRenderer[j].renderer.material.renderQueue = finalQueueValue + i;
			}
		}
		currentRenderQueue = finalQueueValue + plus;
	}
	
	public void SetRendersQueue(UIPanel panel, int plus)
	{
		if(panel == null)
			return;
		
		

		// Returns early when this object has no child particle systems, so currentRenderQueue
		// keeps its previous value.
		ParticleSystem[] obj = GetComponentsInChildren<ParticleSystem>();
		if (obj == null
		||	obj.Length == 0) {
			return;			
		}
		
		Renderer[] particles = new Renderer[obj.Length];
		
		for(int i=0; i<obj.Length; ++i) {
			particles[i] = obj[i].renderer;
		}

		int finalQueueValue = 4500;
		foreach (UIDrawCall draw in panel.drawCalls) {	
			if(finalQueueValue < draw.finalRenderQueue)
				finalQueueValue = draw.finalRenderQueue;
		}

		for(int i=0; i<particles.Length; ++i) {
			particles[i].material.renderQueue = finalQueueValue + plus;
		}
		
		currentRenderQueue = finalQueueValue + plus;
	}
	
	public int SetRenderQueueAllRenderer(UIPanel parentPanel, int plus)
	{
		// Reset first, so that a null panel returns 0 and leaves this at 0.
		currentPanelQueue = 0;
		if(parentPanel == null)
			return 0;
		
		int finalQueueValue = 4500;
		foreach (UIDrawCall draw in parentPanel.drawCalls) {
			if(finalQueueValue < draw.finalRenderQueue)
				finalQueueValue = draw.finalRenderQueue;
		}
		
		// Passing true includes inactive children, so effects that are switched on later already
		// carry the queue.
		Renderer[] allRenderer = transform.GetComponentsInChildren<Renderer>(true);
		for(int i=0; i<allRenderer.Length; i++)
		{
			if(allRenderer[i].sharedMaterials == null)
				continue;
			
			for(int j=0; j<allRenderer[i].sharedMaterials.Length; j++)
			{
				if(allRenderer[i].sharedMaterials[j] == null)
					continue;
				
				//몇몇 FX_Combat_Skill_11 나 FX_Combat_Skill_15의 경우..
				//Repect가 ps_01  ps_02 ps_03로 나뉘어 져있는데, 이 경우 2번 째 index의 메터리얼에만 uv_mask가 쓰여졌음.
				//서로 간의 위치 보정만 시켜주면 됨. 따라서 둘 다 같은 finalRenderQueue을 사용
				allRenderer[i].material.renderQueue = finalQueueValue + plus;
			}
		}
		currentRenderQueue = finalQueueValue + plus;
		
		// The parent panel is skipped if it is found among the children, so its own queue stays as
		// it is.
		UIPanel[] childPanel = transform.GetComponentsInChildren<UIPanel>(true);
		for(int i=0; i<childPanel.Length; i++)
		{
			if(childPanel[i] == parentPanel)
				continue;
			
			childPanel[i].renderQueue = UIPanel.RenderQueue.StartAt;
			// Child panels start one offset above the renderers: with a floor of 4500 and plus 2,
			// the renderers get 4502 and the panels start at 4504, which is also the return value.
			childPanel[i].startingRenderQueue = currentRenderQueue + plus;
		}
		currentPanelQueue = currentRenderQueue + plus;
		return currentPanelQueue;
	}
	
}
