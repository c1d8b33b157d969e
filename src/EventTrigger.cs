/*
 * Base for event triggers: each frame, Update runs UpdateTrigger, asks IsTriggerable and, if it
 * holds, runs DoTrigger and raises OnTriggerEvent with this trigger. Subclasses override those
 * three steps and the CSV read and write.
 */
using UnityEngine;

public abstract class EventTrigger : GameBehaviour
{
	private GameEvent gameEvent;

	public delegate void OnTrigger(EventTrigger trigger);

	public event OnTrigger OnTriggerEvent;

	[SerializeField]
	private int _count = 1;

	public virtual int count
	{
		get
		{
			return this._count;
		}
		set
		{
			// Global.Infinite marks an unlimited count and is the lowest value allowed; DoTrigger
			// decrements any other count, and 0 means completed.
			this._count = Mathf.Max(Global.Infinite, value);
		}
	}

	public virtual bool isCompletedTrigger
	{
		get
		{
			return this.count == 0 ? true : false;
		}
	}

	public override void Awake()
	{
		base.Awake();

	}

	public override void Start()
	{
		base.Start();

		gameEvent = this.gameObject.GetComponent<GameEvent>();
	}

	public override void Setup()
	{
		base.Setup();
	}


	protected override void OnEnable()
	{
		base.OnEnable();

	}

	protected override void OnDisable()
	{
		base.OnDisable();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();     
	}

	public void Update()
	{
		UpdateTrigger();
		if (IsTriggerable())
		{
			DoTrigger();

			if (OnTriggerEvent != null)
			{
				OnTriggerEvent(this);
			}
		}
	}

	protected virtual void UpdateTrigger()
	{
	}

	protected virtual bool IsTriggerable()
	{
		return this.count == Global.Infinite || this.count > 0;

	}

	protected virtual void DoTrigger()
	{
		if (this.count != Global.Infinite)
			this.count--;


	}

	public virtual int SelfCreateTrigger(string[] strdata)
	{
		// Index 0 of the data is the type name, so subclasses start reading at 1.
		int currentData = 1;
		return currentData;
	}

	public virtual string SerializeAsCsv()
	{
		return ExtractionSetupDataToStr();
	}

	public virtual int DeserializeAsCsv(params string[] serializedDatas)
	{
		return SelfCreateTrigger(serializedDatas);
	}

	public abstract string ExtractionSetupDataToStr();
}
