/*
 * Each time EventGenerator reports INITED_GAME_SCENE, this creates a DirectionManager from the
 * prefab as a child of this object. The handler is added in Start and removed in OnDestroy through
 * the plain Destroy method.
 */
using UnityEngine;

public class SystemPrefabCreator : MonoBehaviour
{
	[SerializeField]
	private DirectionManager directionManagerPrefab;
	// Use this for initialization
	void Start () 
	{
		EventGenerator.instance.OnGameScene += new EventGenerator.DelegateGameScene(OnGameSceneEvent);
	}
	
	void Destroy () 
	{
		// Removing a newly built delegate works because delegates compare equal by target and
		// method.
		EventGenerator.instance.OnGameScene -= new EventGenerator.DelegateGameScene(OnGameSceneEvent);
	}

	void OnDestroy ()
	{
		Destroy ();
	}
	
	
	private void CreateDirectionManager()
	{
		DirectionManager prefab = Instantiate(directionManagerPrefab) as DirectionManager;
		UtilFunc.SetTransform(prefab.gameObject, gameObject.transform, directionManagerPrefab.transform); 
	}

	public void OnGameSceneEvent(GameSceneEvent gameSceneEvent)
	{
		if(gameSceneEvent != GameSceneEvent.INITED_GAME_SCENE)
			return;
		
		CreateDirectionManager();
	}
}
