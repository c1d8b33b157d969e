/*
 * Walks the owner along a found path to a destination tile, then turns it to a given direction and
 * queues an idle state. Awake reads the destination, the direction and a movestateinfo, computes
 * the time per tile, searches a path with all AI tiles unlocked, and starts the first step. Each
 * step tweens the owner onto the next tile, and each tween's completion starts the following step
 * until the path is used up. Update shifts the camera by the owner's movement when camera follow
 * is on. Every exit goes through ExitComplete, which undoes the grid enabling done for a blocked
 * start tile.
 */
using UnityEngine;
using System.Collections.Generic;
using Ghost.ServiceProvider;
using Holoville.HOTween;

public class EventMoveState : GameStateWithAsset
{
    #region game state

    protected override AnimationType animationType
    {
        get { return AnimationType.Move; }
    }

    protected override WrapMode wrapMode
    {
        get { return WrapMode.Loop; }
    }

    public override bool IsEndable()
    {
        return true;
    }

    #endregion

    #region member variables

    GameMapTile destinationTile;

    List<PathFinderNode> path;
    int currentNode;
    Vector3 prevPosition;

    DirectionType directiontype;

    bool IsCameraMove;

    float startMoveTime;
    public static bool IsUsedPortal { get; private set; }
    /// <summary>
    /// Seconds each tile step takes, despite the name; OnCompleteMoveToNode is called when that
    /// step's tween finishes.
    /// </summary>
    private float movespeed = 1f;
    private bool isEnableMoveTile;
    private GameMapTile enabledMoveTile;
    /// <summary>
    /// Set when the last Awake found no path to the destination, so the move ended at once.
    /// </summary>
    public bool FailFindPath { get; private set; }
    #endregion

    #region mono methods

    public override void Awake(params object[] parameters)
    {
        isEnableMoveTile = false;
        FailFindPath = false;

        if (parameters == null)
        {
            this.ExitComplete();
            return;
        }

        // The parameters are the destination tile, the direction as a boxed int, and a
        // movestateinfo. A null destination only turns the owner, queues idle and exits, without
        // playing the Move clip.
        if (parameters.Length <= 3)
        {
            this.destinationTile = parameters[0] as GameMapTile;
            this.directiontype = (DirectionType)(int)parameters[1];
            movestateinfo inf = (movestateinfo)parameters[2];

            this.IsCameraMove = inf.IsCamera;
            // Example: 0.3 seconds per tile from GameRule and an info speed of 2 give 0.15 seconds
            // per step.
            this.movespeed = GameRule.instance.movingTimePerTile * (1f / inf.movespeed);

            if (this.destinationTile == null)
            {
                this.owner.assets.ResetRotationOnTile(this.directiontype);
                this.owner.states.PushToBack<IdleState>(null, AnimationType.Idle, WrapMode.Loop);
                this.ExitComplete();

                return;
            }

            // base.Awake runs only once a destination is known, so the early exits above never
            // start the Move clip.
            base.Awake(parameters);

            if (this.IsCameraMove)
            {
                GameCamera.MoveTo(this.owner.assets.tile, 0f, 0f, false);
            }



            bool isAirborne = (this.owner is MapObject);
            // The unlock and relock bracket only the path search, and the start tile's grid
            // enabling is kept until ExitComplete.
            AIManager.instance.UnLockWholeTiles();

            //이동가능 타일이 막혀있습니다. 막힌 타일중 이동가능 타일 하나를 해제해 줍니다. 
            //유닛끼리 가둬두는 현상 해결 
            if (AIManager.instance.IsEnableMoveTile(owner.assets.tile) == false)
            {
                isEnableMoveTile = true;
                enabledMoveTile = owner.assets.tile;
                AIManager.instance.EnableResetGrid(owner.assets.tile);
            }

            // Find Player Path
            path = GameStage.currentMap.FindPath(this.owner.assets.tile, this.destinationTile, true, isAirborne);

            AIManager.instance.LockWholeTiles();

            if (path != null)
            {
                this.owner.UnsetGameObjectMarks(true);

                // Nodes are taken from the end toward index 0, and MoveToNextNode decrements
                // before use; with 4 entries, for example, the steps go to indices 2, 1 and 0, and
                // the entry at Count - 1 is never moved to.
                this.currentNode = path.Count - 1;
                // When no first step can be made, the completion handler runs at once and finishes
                // the move where the owner stands.
                if (!this.MoveToNextNode())
                {
                    this.path = null;
                    this.OnCompleteMoveToNode();
                }
            }
            else
            {
                // Callers can read FailFindPath after Awake to tell a failed search from an
                // arrival.
                FailFindPath = true;
                this.ExitComplete();
            }
        }
    }

    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        base.Update();

        if (this.IsCameraMove)
        {
            // Moves the camera by the owner's local-position change since the last frame or step,
            // then remembers the new position.
            GameCamera.AddTo(this.owner.transform.localPosition - this.prevPosition);
            this.prevPosition = this.owner.transform.localPosition;
        }
    }

    #endregion

    #region private methods
    private bool MoveToNextNode()
    {
        if (this.path == null)
        {
            return false;
        }

        this.currentNode--;
        if (this.currentNode < 0)
        {
            this.path.Clear();
            this.path = null;

            return false;
        }

        // The map is indexed with the current tile's indexY and the node's X and Y; a missing tile
        // ends the walk as if the path were done.
        GameMapTile tile = GameStage.currentMap[this.owner.assets.tile.indexY, this.path[this.currentNode].X, this.path[this.currentNode].Y];
        if (tile == null)
        {
            return false;
        }

        this.owner.assets.LookAt(tile);
        // The owner is assigned to the next tile before the tween starts, so its tile already
        // reads as the next one during the step.
        this.owner.assets.tile = tile;

        // Must Cache Local Position Before ResetPositionOnTile...
        this.prevPosition = this.owner.transform.localPosition;
        this.owner.assets.ResetPositionOnTile();   

        // The tween slides local position to (0, 0, z), keeping the z the owner has after
        // ResetPositionOnTile.
        HOTween.To(this.ownerGo.transform, this.movespeed, new TweenParms()
            .Prop("localPosition", new Vector3(0, 0, this.ownerGo.transform.localPosition.z))
            .Ease(EaseType.Linear)
            .OnComplete(OnCompleteMoveToNode));

        this.startMoveTime = this.movespeed;

        return true;
    }

    private void OnCompleteMoveToNode()
    {
        // The path is finished or broken: the owner snaps to its tile, faces the requested
        // direction, queues idle, hides the destination mark, ends its creature sound and exits.
        if (!MoveToNextNode())
        {
            this.owner.assets.ResetPositionOnTile();
            this.owner.assets.ResetRotationOnTile(this.directiontype);

            this.owner.states.PushToBack<IdleState>(null, AnimationType.Idle, WrapMode.Loop);

            GUIManager.instance.uiGameGUI.HideTileMark(this.destinationTile, GUITileMarkType.Destination);

            SoundManager.EndVALRITOOfCreature(this.ownerGo);

            this.ExitComplete();
        }
    }

    private void ExitComplete()
    {
        // The grid enabling is undone only when Awake enabled the blocked start tile.
        if (isEnableMoveTile) AIManager.instance.DisEnableResetGrid(enabledMoveTile);
        
        this.Exit();
    }
    #endregion
}
