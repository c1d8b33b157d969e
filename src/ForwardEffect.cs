using UnityEngine;

/// <summary>
/// Holds no behaviour; Start is empty.
/// </summary>
public class ForwardEffect : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () 
	{
	}
		
}
