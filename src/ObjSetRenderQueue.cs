/*
 * Sets render queues on this object's shared materials when it wakes. The main material gets 3000,
 * then each listed value goes to the material at the same index, stopping at the shorter array.
 */
using UnityEngine;

[AddComponentMenu("NGUI/DepthManager/ObjSetRenderQueue")]
[RequireComponent (typeof (Renderer))]
public class ObjSetRenderQueue : MonoBehaviour 
{
	public int[] m_RenderQueueNums;
	int m_RenderQueueNum = 3000;
	
	void Awake()
	{		
		// 1 이미터 + 0 트레일
		if ((renderer == null) ||
		    (renderer.sharedMaterial == null) ||
		    (m_RenderQueueNums == null))
			return;
		
		renderer.sharedMaterial.renderQueue = m_RenderQueueNum;
		
		for(int i=0; i<m_RenderQueueNums.Length && i < renderer.sharedMaterials.Length; ++i)
		{
			renderer.sharedMaterials[i].renderQueue = m_RenderQueueNums[i];
		}
	}
}
