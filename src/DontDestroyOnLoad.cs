/*
 * Keeps its GameObject alive across scene loads by marking it in both Awake and Start.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	void Start()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	void Update()
	{
	}
}
