/*
 * Moves this object along a curved path with HOTween and raises completion events when it arrives.
 * TweenStart uses only the first entry of pathlist, treating its points as offsets from the
 * current local position, and OnComplete then raises OnCompleteEvent followed by
 * OnCompleteWithGOEvent with this component.
 */
using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

public class CurveTweenPosition : MonoBehaviour
{
    [SerializeField] public Vector3Path[] pathlist;
	[SerializeField] public float delay;
	
    public delegate void OnCompleteHandler();
    public event OnCompleteHandler OnCompleteEvent;
    public delegate void OnCompleteWithGOHandler( CurveTweenPosition go );
    public event OnCompleteWithGOHandler OnCompleteWithGOEvent;

	void Awake()
	{
	}
	
	void OnEnable()
	{
	}
	
	void OnDisable()
	{
	}
	
	void Start()
	{
	}
	
	void OnDestroy()
	{
	}
	
    public void TweenStart()
    {
		if(pathlist == null || pathlist.Length <= 0)
			return;

		gameObject.SetActive(true);
		
		Vector3Path path = pathlist[0];
		
		Vector3[] path2 = new Vector3[path.path.Length];
		for(int i = 0; i < path2.Length; ++i)
		{
			// Offsets become absolute local positions; e.g. point (0, 10, 0) from localPosition
			// (5, 0, 0) becomes (5, 10, 0).
			path2[i] = path.path[i] + transform.localPosition;
		}
		
        HOTween.To(gameObject.transform,
            path.playTime,
            new TweenParms()
                .Prop("localPosition", new PlugVector3Path(path2, PathType.Curved))
                .Loops(1)
                .Ease(path.easeType)
				.Delay( delay )
                .OnComplete(OnComplete)
        );
    }

    void OnComplete()
    {
		if( OnCompleteEvent != null )
			OnCompleteEvent();
		
        if( OnCompleteWithGOEvent != null )
			OnCompleteWithGOEvent(this);
    }
}
