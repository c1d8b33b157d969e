/*
 * Base for character states. Init binds a state to its owner and an exit handler, the state
 * records when it has been awoken and started, and it signals its end through Exit, which passes
 * the state itself to the registered handlers. The owner's game object is looked up once and
 * cached. Type checks compare exact runtime types, so a subclass never counts as its base type.
 */
using UnityEngine;

public abstract class GameState : ObjectBehaviour
{
    private Character _owner;
    private GameObject _ownerGo;

    public delegate void OnExitHandler(GameState exitedState);
    public event OnExitHandler OnExitEvent;   

    #region abstract methods

    public abstract bool IsEndable();    

    #endregion 

    #region mono methods

    public Character owner
    {
        get { return this._owner; }
    }

    public GameObject ownerGo
    {
        get
        {
            if (this._ownerGo == null)
            {
                // Filled on first use from the owner set by Init.
                this._ownerGo = this._owner.gameObject;
            }

            return this._ownerGo;
        }
    }

    public bool isAwoken
    {
        get;
        set;
    }

    public bool isStarted
    {
        get;
        set;
    }
   
    /// <summary>
    /// 해당 스테이트가 어떤 타입의 State인지 판별. 정지말고 IsType 같은 형식으로 사용해야함
    /// </summary>
    /// <param name="rhs"></param>
    /// <returns></returns>
    public bool IsEqualType(GameState rhs)
    {
        return this.IsEqualType(rhs.GetType());
    }

    public bool IsEqualType(System.Type rhs)
    {
        // Exact match: a subclass of AttackState is not equal to typeof(AttackState).
        return this.GetType() == rhs;
    }

    // 어떤 스테이트든 공격 타입이 확실한지 체크
    // Conditions를 사용하면 되지 않을까? -> 불필요한 파악을 해야한다.
    public bool IsAttackType()
    {
        // Because matching is exact, every attack-like state is listed, including CoopOffenseState
        // even though it derives from AttackState.
        if ( IsEqualType(typeof(AttackState)) || 
            IsEqualType(typeof(CoopOffenseState)) || 
            IsEqualType(typeof(PassiveAttackState)) || 
            IsEqualType(typeof(AwakeningAttackState)) || 
            IsEqualType(typeof(AwakeningAttackVer2State)) ||
            IsEqualType(typeof(MapObjectAttackState)))
        {
            return true;
        }

        return false;
    }

    public virtual void Awake(params object[] parameters)
    {
        base.Awake();

        this.isAwoken = true;
    }

    public override void Start()
    {
        base.Start();

        this.isStarted = true;
    }

    public virtual void Reset()
    {
    }    

    public override void OnEnable()
    {
        base.OnEnable();
    }

    public override void OnDisable()
    {
        base.OnDisable();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        // Clearing the event drops every handler added through Init once the state is destroyed.
        this.OnExitEvent = null;
    }

    public override void Update()
    {
        base.Update();
    }

    #endregion

    #region public method

    public void Init(Character owner, OnExitHandler handler)
    {
        this._owner = owner;
        // Handlers accumulate, so calling Init twice registers the handler twice and Exit then
        // calls it twice.
        this.OnExitEvent += handler;
    }

    public void Exit()
    {
        // Exit only notifies the handlers and leaves ending the state to them; the local copy
        // keeps the call from landing on a handler list cleared meanwhile.
        var handler = this.OnExitEvent;
        if (handler != null)
        {
            handler(this);
        }
    }

    #endregion

    /// <summary>
    /// Returns false when the owner is missing, has dropped out, is destroyed or has no game
    /// object; GameStateWithAsset uses it to skip Awake and animation playback.
    /// </summary>
    protected bool CheckNullException()
    {
        if (this.owner == null)
            return false;

        if (owner.DropOut)
            return false;

        if (owner.Destroyed)
            return false;

        if (this.owner.gameObject == null)
        {
            return false;
        }

        return true;
    }    
}
