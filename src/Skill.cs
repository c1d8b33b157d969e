/*
 * Adds to SkillBase the checks that decide whether and where a skill can be cast, plus the
 * auto-mode preference. Cast costs come from neededHp and neededMp, which scale the skill's use
 * parameter by the owner's cast point rate; neededMp then subtracts potential and equipment
 * reductions. IsCastable checks those costs against the owner's HP and MP, and also checks
 * blocking status effects and awakening reuse. IsCastableTo chains IsCastable, the owner-based
 * range test, target liveness and IsProperSkillTargetType. Range tests all funnel into the static
 * IsInRange, which dispatches on RangeType to grid helpers. useInAutoMode caches a per-stage-type,
 * per-skill flag in _useInAutoMode and persists it through ES2.
 */
using UnityEngine;

using GameToolbox.Diagnostic;

public class Skill : SkillBase
{
    /// <summary>
    /// Cached auto-mode flag: any value greater than zero means on. It starts at -1; the
    /// useInAutoMode getter resolves defaults or storage only while Global.IsInvalidValue reports
    /// the cached value invalid.
    /// </summary>
    public int _useInAutoMode                                                                                                   = -1;

    public Skill(Character owner, SkillData skilldata, int rootSkillId=-1, SkillFromType skillFromType=SkillFromType.Character)
                 : base(owner, skilldata, rootSkillId, skillFromType)
    {
        // An invalid cooltime in the shared skill data is overwritten with 0, so later cooldown
        // logic always sees a usable number.
        if(Global.IsInvalidValue(data.cooltime))
        {
            data.cooltime                                                                                                                   = 0;
        }
    }

    /// <summary>
    /// HP cost: the use parameter counts only when the cost kind is HP or Both, and it is scaled by
    /// the owner's cast point rate. The int cast truncates, so 25 at rate 1.5 gives 37. Unlike
    /// neededMp, no extra cost or reduction applies.
    /// </summary>
    public int neededHp 
    { 
        get 
        { 
            float rawNeededHp                   = IsEqualNeededPointType(SkillNeededPointType.HP) || IsEqualNeededPointType(SkillNeededPointType.Both) ? data.useParameter : 0;
            var castPointRate                   = owner.stats.castPointRate;
            
            return (int)(rawNeededHp*castPointRate);
        }
    }

    /// <summary>
    /// MP cost, recomputed on every read: base plus level-table extra, scaled and truncated, then
    /// minus potential and equipment reductions. Example: use parameter 40, extra 10, rate 1.0
    /// gives 50. Potential const 5 and rate 0.1 give 5 + floor(5.0) = 10, and equipment rate 0.2
    /// gives floor(10.0) = 10, leaving 30.
    /// </summary>
    public int neededMp
    {
        get
        {
            float rawNeededMp                                                                                                               = IsEqualNeededPointType(SkillNeededPointType.MP) || IsEqualNeededPointType(SkillNeededPointType.Both) ? data.useParameter : 0;

            // The level-table extra is added whatever the cost kind, so an HP-only skill can still
            // need MP if the table returns a nonzero value for it.
            rawNeededMp += SkillLevelTableManager.instance.GetSkillCastExtraCost(triggerSkillId, level, (SkillNeededPointType)data.useParameterKind);

            var castPointRate               = owner.stats.castPointRate;

            var correctNeededMp             = (int)(rawNeededMp*castPointRate);

            var reduceSkillMpConst          = (int) owner.data.GetPotentialValue(PotentialType.ReduceSkillMPConst);
            // Both rate reductions are taken from the scaled cost before any subtraction, so the
            // potential and equipment reductions do not compound.
            var reduceSkillRate             = (int) Mathf.FloorToInt(correctNeededMp* owner.data.GetPotentialValue(PotentialType.ReduceSkillMPRate));

            var reduceSkillMpEquipConst     = (int) owner.data.GetEquipmentPotentialValue(PotentialType.ReduceSkillMPConst);
            var reduceSkillEquipRate        = (int) Mathf.FloorToInt(correctNeededMp* owner.data.GetEquipmentPotentialValue(PotentialType.ReduceSkillMPRate));

            // Potential and equipment reductions are subtracted separately, and the result is
            // clamped so it never goes below zero.
            correctNeededMp                 -= (reduceSkillMpConst+reduceSkillRate);
            correctNeededMp                 -= (reduceSkillMpEquipConst+ reduceSkillEquipRate);

            return Mathf.Max(0, correctNeededMp);
        }
    }

    /// <summary>
    /// Strict comparison: MP exactly equal to neededMp counts as enough, matching the &gt;= test in
    /// IsCastable.
    /// </summary>
    public bool IsNotEnoughMp
    {
        get
        {
            if(owner.stats.mp < neededMp)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Same rule for HP: having exactly neededHp is enough.
    /// </summary>
    public bool IsNotEnoughHp
    {
        get
        {
            if(owner.stats.hp < neededHp)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Lazily resolves the auto-mode flag on first read and caches it in _useInAutoMode. Defaults
    /// from HasDefalutUseInAutoMode win over storage and are not saved. A missing stored key is
    /// created with 1, so auto mode is on unless the user has turned it off.
    /// </summary>
    public bool useInAutoMode
    {
        get
        { 
            if(Global.IsInvalidValue(_useInAutoMode))
            {
                // The field itself is passed by ref, so a default written here stays cached and
                // later reads skip both the defaults and storage.
                if((true == HasDefalutUseInAutoMode(ref _useInAutoMode)))
                {
                    return (_useInAutoMode > 0) ? true : false;
                }

                // The storage key combines the current stage type and skill id, so the same skill
                // keeps a separate flag per stage type. The setter builds the identical key and
                // must stay in step with it.
                var path                            = string.Format("UseInAutoMode_mode{0}skillId{1}", GameStage.instance.stageType, data.skillId);           
                var keyFilePath                     = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, path);
                if(true == ES2.Exists(keyFilePath))
                {
                    _useInAutoMode                                                                                                          = ES2.Load<int>(keyFilePath);
                }
                else
                {
                    _useInAutoMode                                                                                                          = 1;
                    ES2.Save<int>(_useInAutoMode, keyFilePath);
                }
            }

            return (_useInAutoMode > 0) ? true : false;
        }
        // Stores 1 or 0 and writes to ES2 only when the value changes. An unresolved cache of -1
        // never equals either value, so the first set always saves.
        set
        {
            var valueToSet                          = (true == value) ? 1 : 0;

            if(_useInAutoMode == valueToSet)
            {
                return;
            }

            _useInAutoMode                          = valueToSet;

            var path                                = string.Format("UseInAutoMode_mode{0}skillId{1}", GameStage.instance.stageType, data.skillId);           
            var keyFilePath                         = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, path);

            ES2.Save<int>(_useInAutoMode, keyFilePath); 
        }
    }

    /// <summary>
    /// Returns true when a fixed auto-mode value applies, writing it into the cache. Inactive
    /// skills and tutorial-player owners get 1, and awakening skills in Defense stages get 0. Any
    /// other case returns false and leaves the cache for storage to fill.
    /// </summary>
    private bool HasDefalutUseInAutoMode(ref int useInAuto)
    {
        if(false == IsActive())
        {
            useInAuto                                                   = 1;
            return true;
        }

        // The condition holds exactly when owner is non-null and its type is TutorialPlayer.
        if(((null != owner && CharacterType.Player != owner.characterType)) && (CharacterType.TutorialPlayer == owner.characterType))
        {
            useInAuto                                                   = 1;
            return true;
        }

        if((GameStageType.Defense == GameStage.instance.stageType) && (IsAwakeningSkill == true))
        {
            // This writes the field directly instead of the ref parameter. The only shown caller
            // passes the field itself, so the effect is the same.
            _useInAutoMode                                                          = 0;
            return true;
        }


        return false;
    }

    /// <summary>
    /// Compares the raw byte cost kind in the skill data with the enum value, so Both matches only
    /// Both, not HP or MP.
    /// </summary>
    public bool IsEqualNeededPointType(SkillNeededPointType pointType)
    { 
        return data.useParameterKind == (byte)pointType;
    }

    /// <summary>
    /// Each flag can switch off a check: with isCheckCastCosts false HP and MP are ignored, and
    /// with isCheckActableState false status effects are ignored. Since &amp;&amp; binds tighter
    /// than ?:, a null owner makes both of those results true. Passing a log object records the
    /// intermediate flags.
    /// </summary>
    public bool IsCastable(bool isCheckCastCosts=true, bool isCheckActableState=true, GameLogObject log=null)
    {
        bool isEnoughPoint      = (null != owner) && isCheckCastCosts ? owner.stats.hp >= neededHp && owner.stats.mp >= neededMp : true;
        // Any takable unablecast, unableskillcast, stupidness or rigor effect in any container
        // blocks casting.
        bool isActableState     = (null != owner) && isCheckActableState ? !(owner.effects.HasTakableEffect(SkillEffectType.unablecast, StatusEffectContainerType.All) || owner.effects.HasTakableEffect(SkillEffectType.unableskillcast, StatusEffectContainerType.All) || owner.effects.HasTakableEffect(SkillEffectType.stupidness, StatusEffectContainerType.All) || owner.effects.HasTakableEffect(SkillEffectType.rigor, StatusEffectContainerType.All)) : true;
        bool isNotReusedAwakeningSkill = false;

        if(IsAwakeningSkill)
        {
            // Awakening skills are refused outright when the current region's type equals 10,
            // before cost or cooldown results are considered.
            if(10 == DungeonManager.instance.CurRegion.regionType)
            {
                return false;
            }

            int remainTurn                              = GameRule.GetAwakeningSkillRemainTurn(this);

            // An awakening skill is blocked once the owner has used an awakening skill, or while
            // GameRule reports turns remaining.
            isNotReusedAwakeningSkill                   = owner.stats.awakeningSkillUsed || (remainTurn > 0);
        }

        if(null != log)
        {
            GameLogObject.Log(log, string.Format("isEnoughPoint : {0}, isActableState : {1}, owner : {2}, skill : {3}",
                                                    isEnoughPoint, isActableState,
                                                    (null != owner && false == owner.Destroyed) ? owner.name : "null",
                                                    data.skillName));
        }


        return (isEnoughPoint && isActableState && !isNotReusedAwakeningSkill);
    }

    /// <summary>
    /// Range to cast: measured from the owner's current tile, with the skill's cast range type and
    /// the owner's range for this skill narrowed to a byte.
    /// </summary>
    public bool IsCastableRange(GameMapTile targetTile)
    {
        return IsInRange(owner, owner.assets.tile, targetTile, (RangeType)data.skillRangeType, (byte)owner.GetSkillRange(this));
    }

    /// <summary>
    /// Range of effect: unlike IsCastableRange, the caster and casting tile are parameters, so the
    /// area can be tested from a tile other than the owner's current one.
    /// </summary>
    public bool IsAffectableRange(Character caster, GameMapTile castingTile, GameMapTile affectedTile)
    {
        return IsInRange(caster, castingTile, affectedTile, (RangeType)data.skillEffectRangeType, (byte)GetSkillEffectRange());
    }

    /// <summary>
    /// Core grid test shared by both range checks. A null tile or an invalid range gives false.
    /// Each RangeType is evaluated by index comparisons or by the tile helpers for distance, angle
    /// and side offset from the caster's front. Cases that break out of the switch fall to the
    /// final false, as do unknown types.
    /// </summary>
    private static bool IsInRange (Character caster, GameMapTile castingTile, GameMapTile targetTile, RangeType rangeType, byte range)
    {
        if(null == castingTile || null == targetTile)
        {
            return false;
        }

        if (true == Global.IsInvalidValue(range))
            return false;

        switch (rangeType)
        {
        case RangeType.Normal:
        case RangeType.Normal_Self:
            {
                // Plain distance check; the _Self variant uses the same test, and the casting tile
                // itself has distance 0 so it is always included.
                return castingTile.GetDistance(targetTile, false) <= range;
            }
        case RangeType.Square:
        case RangeType.Square_Self:
            return IsInSqureRange(caster, castingTile, targetTile, rangeType, range);
        case RangeType.Half_Squre_Self:
            return IsInHalfSquare(caster, castingTile, targetTile, range);
        case RangeType.All:
            return true;
        case RangeType.Vertical:
            // Vertical matches tiles sharing indexZ, and Horizontal matches tiles sharing indexX,
            // with no distance limit.
            return castingTile.indexZ == targetTile.indexZ;
        case RangeType.Horizontal:
	        return castingTile.indexX == targetTile.indexX;
        case RangeType.Cross:
        case RangeType.Cross_Self:
            // Cross needs both a shared row or column and tile distance within range, so range 2
            // covers up to two tiles in each of four lines.
            if ((castingTile.indexZ == targetTile.indexZ || castingTile.indexX == targetTile.indexX) 
                    && castingTile.GetDistance(targetTile, false) <= range)
                return true; 
        break;
        case RangeType.Sector:
            if(IsSector((DirectionType)caster.assets.direction, caster, castingTile, targetTile, range))
            {
                return true;
            }
        break;
        case RangeType.Piercing1:   // single
            // When the caster's angle is a multiple of 90 the reach is doubled, and only targets
            // at angle 0 from the front count.
            if(( (int)caster.assets.angle % 90 ) == 0)
            {
                range*=2;
            }
            if(targetTile.GetAngleFromFront(caster) == 0)
            {
                if(targetTile.GetDistanceFromFront(caster) <= range)
                {
                    return true;
                }
            }
        break;
        case RangeType.Piercing1_Self:   // single
        {
            var depth                                                                                                                                   = targetTile.GetAngleFromFront(caster);
            // The _Self variant also accepts targets directly behind (angle 180), giving a line
            // through the caster in both directions.
            if((depth == 0) || (depth == 180))
            {
                if(targetTile.GetDistanceFromFront(caster) <= range)
                {
                    return true;
                }
            }
            break;
        }
        case RangeType.Piercing3:   // backnback
        {
            // For Front, Right, Left and Back the range is doubled, and the code walks a diagonal
            // line of tiles from the casting tile until the map returns null. Each step moves
            // indexZ and indexX by one in the signs chosen by the direction. A target on a walked
            // tile or next to it on a shared row or column passes if it is within 45 degrees of
            // front and within range.
            if(IsDiagonalDirection(caster.assets.direction))
            {
                range*=2;
                var startTile                                                                                                                                   = castingTile;
                while(null != startTile)
                {
                    // int.MaxValue is a sentinel for tiles sharing neither row nor column with the
                    // target, so the <= 1 test below fails for them.
                    var value                                                                                                                                   = (startTile.indexZ == targetTile.indexZ) 
                                                                                                                                                                    ? (startTile.indexX - targetTile.indexX) 
                                                                                                                                                                    : (startTile.indexX == targetTile.indexX)
                                                                                                                                                                        ? (startTile.indexZ - targetTile.indexZ)
                                                                                                                                                                        : int.MaxValue;
                    if(Mathf.Abs(value) <= 1)
                    {
                        if(targetTile.GetAngleFromFront(caster) <= 45)
                        {
                            if(targetTile.GetDistanceFromFront(caster) <= range)
                            {
                                return true;
                            }
                        }
                    }
                    
                    var mapTileIndexZ                                                                                                                           = (caster.assets.direction == DirectionType.Front || caster.assets.direction == DirectionType.Right) ? startTile.indexZ-1 : startTile.indexZ+1;
                    var mapTileIndexX                                                                                                                           = (caster.assets.direction == DirectionType.Front || caster.assets.direction == DirectionType.Left) ? startTile.indexX-1 : startTile.indexX+1;

                    startTile                                                                                                                                   = GameStage.currentMap[startTile.indexY, mapTileIndexZ, mapTileIndexX];
                }
            }
            else
            {
                // The other four directions use the strip test in IsPiercing3.
                return IsPiercing3(caster, castingTile, targetTile, range);
            }
        break;
        }
        case RangeType.Piercing3_Self:   // backnback
        {
            // The casting tile always counts.
            if(castingTile.IsEqualTile(targetTile))
            {
                return true;
            }

            var isDependIndeX                                                           = true;
            // For FrontRight and BackLeft the axis roles are swapped. The point tested below takes
            // one coordinate from the target and the other from the caster, with the variable
            // names crossing axes as written.
            if((caster.assets.direction == DirectionType.FrontRight) || (caster.assets.direction == DirectionType.BackLeft))
            {
                isDependIndeX = false;
            }

            var indexX                                                          = isDependIndeX ? targetTile.indexZ : castingTile.indexZ;
            var indexZ                                                          = isDependIndeX ? castingTile.indexX : targetTile.indexX;
            var indexY                                                          = castingTile.indexY;

            var angle                                                           = Mathf.Abs(castingTile.GetAngleFromFront(indexZ, indexX, 45f));
            // If that mixed point lies straight ahead, to the side or behind, it must be within
            // one tile, or the target is rejected.
            if((angle == 0) || (angle == 90) || (angle == 180))
            {
                var dist                                                        = castingTile.GetDistance(indexY,indexX,indexZ);
                if(dist > 1)
                {
                    return false;
                }
            }

            // Targets sharing the caster's indexX (or indexZ for the swapped directions) are
            // rejected. A last front-distance check then applies the range.
            if(isDependIndeX)
            {
                if(castingTile.indexX == targetTile.indexX)
                {
                    return false;
                }
            }
            else
            {
                if(castingTile.indexZ == targetTile.indexZ)
                {
                    return false;
                }
            }

            if(targetTile.GetDistanceFromFront(caster) > range)
            {
                return false;
            }

            return true;
        }
        case RangeType.Piercing5:   // back (deep 5, left,right 1)
        {
            var angle                                                                                                                                   = targetTile.GetAngleFromFront(caster);
            // Accepts targets within 75 degrees of front, up to range tiles deep and at most
            // sideRange (2) tiles to either side.
            if(angle > 75)
            {
                return false;
            }

            var deep                                                                                                                                    = targetTile.GetDistanceFromFront(caster);
            var side                                                                                                                                    = targetTile.GetDistanceFromSide(caster);

            const int sideRange                                                                                                                         = 2;

            if(deep > range || side > sideRange)
            {
                return false;
            }

            return true;
        }
        case RangeType.Bearing:     // square 
        case RangeType.Bearing_Self:
        {
            // Bearing limits the square area to tiles whose angle from the casting tile is 0, 45,
            // 90, 135 or 180, so only straight and diagonal lines inside the square count.
            if(false == IsInSqureRange(caster, castingTile, targetTile, rangeType, range))
            {
                return false;
            }
            
            var angle                                                                                                                               = castingTile.GetAngleFromFront(targetTile.indexX, targetTile.indexZ, 45f);
            if((angle == 0) || (angle == 45) || (angle == 90) || (angle == 135) || (angle == 180))
            {
                return true;
            }
        }
        break;
        case RangeType.XCross:      // square나 팔각 방향 타일
        case RangeType.XCross_Self:
        {
            // XCross keeps the square bound but, apart from the casting tile itself, accepts only
            // tiles at 45 or 135 degrees. Unlike Bearing, this angle is measured from the target
            // toward the caster.
            if(false == IsInSqureRange(caster, castingTile, targetTile, rangeType, range))
            {
                return false;
            }

            if(targetTile.IsEqualTile(castingTile))
            {
                return true;
            }

            var angle                                                                                                                               = targetTile.GetAngleFromFront(castingTile.indexX, castingTile.indexZ, 45f);
            if((angle == 135) || (angle == 45))
            {
                if((angle != 0) && (angle != 90))
                {
                    return true;
                }
            }
        }
        break;

        case RangeType.Piercing1_Cross_Self:    
        {
            // The same doubling as Piercing3 for Front, Right, Left and Back. The target must then
            // be within front distance and on the caster's facing line according to
            // IsTileFromFront.
            if(IsDiagonalDirection(caster.assets.direction))
            {
                range*=2;
            }
            if(targetTile.GetDistanceFromFront(caster) > range)
            {
                return false;
            }
    
            if(targetTile.IsTileFromFront(castingTile, caster.assets.direction))
            {
                return true;
            }
        }
        break;

        default:
            
        break;
        }

        return false;
    }

    /// <summary>
    /// Returns true for the four single-word directions: Front, Right, Left and Back. IsInRange,
    /// IsSector and Piercing3 double or widen reach for exactly this set.
    /// </summary>
    private static bool IsDiagonalDirection(DirectionType type)
    {
        if( (DirectionType.Front == type) || (DirectionType.Right == type) || 
            (DirectionType.Left == type) || (DirectionType.Back == type) )
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The complement of IsDiagonalDirection: true only for the four compound directions.
    /// </summary>
    private static bool IsStraightDirection(DirectionType type)
    {
        if( (DirectionType.FrontRight == type) || (DirectionType.FrontLeft == type) || 
            (DirectionType.BackLeft == type) || (DirectionType.BackRight == type) )
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Fan-shaped area in front of the caster; the casting tile always counts. For Front, Right,
    /// Left and Back the depth allowance grows by 2 and the target must lie strictly inside the
    /// matching quadrant. For the compound directions the target must be on the facing side of one
    /// axis and inside an angle band. A direction not listed passes once depth fits.
    /// </summary>
    private static bool IsSector(DirectionType type, Character caster, GameMapTile castingTile, GameMapTile targetTile, int range)
    {
        if(castingTile.IsEqualTile(targetTile))
        {
            return true;
        }

        if(IsDiagonalDirection(type))
        {
            range += 2;

            var deep                                                                                                                                = targetTile.GetDistanceFromFront(caster);
            if(deep > range)
            {
                return false;
            }

            switch (type)
            {
            case DirectionType.Left:
                // Left: the target needs a larger indexZ and a smaller indexX than the caster.
                // With the caster at (5,5), (4,6) passes but (5,6) and (4,5) fail.
                if(castingTile.indexZ >= targetTile.indexZ)
                {
                    return false;
                }
                if(targetTile.indexX >= castingTile.indexX)
                {
                    return false;
                }

                break;
            case DirectionType.Back:
                if(castingTile.indexZ >= targetTile.indexZ)
                {
                    return false;
                }
                if(targetTile.indexX <= castingTile.indexX)
                {
                    return false;
                }
                break;
            case DirectionType.Front:
                if(castingTile.indexZ <= targetTile.indexZ)
                {
                    return false;
                }
                if(castingTile.indexX <= targetTile.indexX)
                {
                    return false;
                }

                break;
            case DirectionType.Right:
                if(castingTile.indexZ <= targetTile.indexZ)
                {
                    return false;
                }

                if(targetTile.indexX <= castingTile.indexX)
                {
                    return false;
                }
                break;
            }
        }
        else
        {
            var deep                                                                                                                                = targetTile.GetDistanceFromFront(caster);
            if(deep > range)
            {
                return false;
            }

            // The absolute angle, so mirror-image targets on either side of the caster get the
            // same value here.
            var angle                                                                                                                               = Mathf.Abs(castingTile.GetAngleFromFront(targetTile.indexX, targetTile.indexZ, 45f));
            switch (type)
            {
            // FrontLeft accepts targets not past the caster on indexX and beyond 135 degrees.
            // FrontRight and BackLeft use the open band between 45 and 135. BackRight needs angles
            // under 45.
            case DirectionType.FrontLeft:
                if(castingTile.indexX < targetTile.indexX)
                {
                    return false;
                }
                if(angle <= 135)
                {
                    return false;
                }
                break;
            case DirectionType.FrontRight:
                if(castingTile.indexZ < targetTile.indexZ)
                {
                    return false;
                }
                if(angle <= 45 || angle >= 135)
                {
                    return false;
                }
                break;
            case DirectionType.BackRight:
                if(castingTile.indexX > targetTile.indexX)
                {
                    return false;
                }
                if(angle >= 45)
                {
                    return false;
                }
                break;
            case DirectionType.BackLeft:
                if(castingTile.indexZ > targetTile.indexZ)
                {
                    return false;
                }
                if(angle <= 45 || angle >= 135)
                {
                    return false;
                }
                break;
            }
        }

        return true;
    }

    /// <summary>
    /// Three-wide strip for the compound directions: the casting tile counts, and other targets
    /// need side offset at most 1 and depth within range. They must also be strictly ahead on the
    /// axis the direction faces, such as a smaller indexX for FrontLeft.
    /// </summary>
    private static bool IsPiercing3(Character caster, GameMapTile castingTile, GameMapTile targetTile, int range)
    {
        if(castingTile.IsEqualTile(targetTile))
        {
            return true;
        }

        var sideRange                                                                                                                                   = 1;
        if(targetTile.GetDistanceFromSide(caster) > sideRange)
        {
            return false;
        }

        var deep                                                                                                                                        = targetTile.GetDistanceFromFront(caster);
        if(deep > range)
        {
            return false;
        }

        var direction                                                                                                                                   = caster.assets.direction;
        switch (direction)
        {
        case DirectionType.FrontLeft:
            if(castingTile.indexX <= targetTile.indexX)
            {
                return false;
            }

            break;
        case DirectionType.FrontRight:
            if(castingTile.indexZ <= targetTile.indexZ)
            {
                return false;
            }

            break;
        case DirectionType.BackRight:
            if(castingTile.indexX >= targetTile.indexX)
            {
                return false;
            }

            break;
        case DirectionType.BackLeft:
            if(castingTile.indexZ >= targetTile.indexZ)
            {
                return false;
            }

            break;
        }

        return true;
    }

    /// <summary>
    /// Half of the square around the caster. The casting tile counts, and front and side distance
    /// must fit the range. One axis is then cut to the half on the facing side, including the
    /// caster's line. With range 2 at (x=5,z=5) facing FrontLeft, x runs 3..5 and z 3..7. Any
    /// direction other than the four compound ones yields false.
    /// </summary>
    private static bool IsInHalfSquare(Character caster, GameMapTile castingTile, GameMapTile targetTile, byte range)
    {
        if(castingTile.IsEqualTile(targetTile))
        {
            return true;
        }

        if(targetTile.GetDistanceFromFront(caster) > range)
        {
            return false;
        }

        if(targetTile.GetDistanceFromSide(caster) > range)
        {
            return false;
        }
        // The local names cross axes: casterIndexX holds the tile's indexZ and is compared with
        // target indexZ, so each comparison still stays on one axis.
        var casterIndexX                                                                                                                        = castingTile.indexZ;
        var casterIndexZ                                                                                                                        = castingTile.indexX;

        var tileStartIndexX                                                                                                                           = (targetTile.indexX >= (casterIndexZ-range)) && (targetTile.indexX <= (casterIndexZ+range)) ? true : false;
        var tileStartIndexZ                                                                                                                           = (targetTile.indexZ >= (casterIndexX-range)) && (targetTile.indexZ <= (casterIndexX+range)) ? true : false;

        switch (caster.assets.direction)
        {
        case DirectionType.FrontLeft:
            tileStartIndexX = (targetTile.indexX >= (casterIndexZ-range)) && (targetTile.indexX <= (casterIndexZ)) ? true : false;
            break;
        case DirectionType.BackRight:
            tileStartIndexX = (targetTile.indexX <= (casterIndexZ+range)) && (targetTile.indexX >= (casterIndexZ)) ? true : false;
            break;
        case DirectionType.BackLeft:
            tileStartIndexZ = (targetTile.indexZ <= (casterIndexX+range)) && (targetTile.indexZ >= (casterIndexX)) ? true : false;
            break;
        case DirectionType.FrontRight:
            tileStartIndexZ = (targetTile.indexZ >= (casterIndexX-range)) && (targetTile.indexZ <= (casterIndexX)) ? true : false;
            break;
        default:
            tileStartIndexZ         = false;
            tileStartIndexX         = false;
            break;
        }

        if(tileStartIndexX && tileStartIndexZ)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Axis-aligned box of half-width range around the casting tile, edges included. Range 1 at
    /// (4,4) covers indexX and indexZ 3..5, a 3x3 block. The byte range widens to int, so bounds
    /// below zero are allowed.
    /// </summary>
    private static bool IsInSqureRange(Character caster, GameMapTile castingTile, GameMapTile targetTile, RangeType rangeType, byte range)
    {
        
        var casterIndexX                                                                                                                        = castingTile.indexZ;
        var casterIndexZ                                                                                                                        = castingTile.indexX;

        var tileStartIndexX                                                                                                                     = casterIndexZ - range;
        var tileEndIndexX                                                                                                                       = casterIndexZ + range;

        var tileStartIndexZ                                                                                                                     = casterIndexX - range;
        var tileEndIndexZ                                                                                                                       = casterIndexX + range;

        if(tileStartIndexZ <= targetTile.indexZ && targetTile.indexZ <= tileEndIndexZ && tileStartIndexX <= targetTile.indexX && targetTile.indexX <= tileEndIndexX)
        {
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// The same checks as IsCastableTo minus the target-type filter. Range is measured from the
    /// owner's tile through IsCastableRange. The target tile must hold a character that has not
    /// dropped out and is not dead.
    /// </summary>
    public bool IsCastableWithTakenAbnormal(Character caster, GameMapTile casterTile, GameMapTile targetTile)
    {
        // check cost
        if(false == IsCastable())
        {
            return false;
        }

        // check range
        if(false == IsCastableRange(targetTile))
        {
            return false;
        }

        Character target                                                                                                                            = targetTile.character;
        if(null == target)
        {
            return false;
        }
        if(true == target.DropOut)
        {
            return false;
        }
        if(target.stats.IsDead())
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Full check for casting at a tile: default IsCastable, then the owner's range and target
    /// liveness. It ends with the skill's target-type rule between caster and target.
    /// </summary>
    public bool IsCastableTo(Character caster, GameMapTile casterTile, GameMapTile targetTile)
    {
        // check cost
        if(false == IsCastable())
        {
            return false;
        }

        // check range
        if(false == IsCastableRange(targetTile))
        {
            return false;
        }

        Character target                                                                                                                            = targetTile.character;
        if(null == target)
        {
            return false;
        }
        if(true == target.DropOut)
        {
            return false;
        }
        if(target.stats.IsDead())
        {
            return false;
        }

        // check type
        return IsProperSkillTargetType(caster, target);
    }
    

    /// <summary>
    /// Matches the target against the skill's target type and the caster's state. Skills with
    /// indifference, bringconfrontation, bringalli or transparent_taunt effects ignore the caster's
    /// abnormal state. A null caster can only use All-target skills.
    /// </summary>
    public bool IsProperSkillTargetType(Character caster, Character castee)
    {
        if(null == castee)
        {
            return false;
        }

        if(true == castee.DropOut)
        {
            return false;
        }

        SkillTargetType targetType                                                                                                              = (SkillTargetType) data.skillTarget;

        bool isCheckAbnormalState = true;
        if (HasEffect(SkillEffectType.indifference) || HasEffect(SkillEffectType.bringconfrontation) || 
            HasEffect(SkillEffectType.bringalli) || HasEffect(SkillEffectType.transparent_taunt))
        {
            isCheckAbnormalState = false;
        }

        if (null == caster)
        {
            return (targetType == SkillTargetType.All);
        }

        switch (targetType)
        {
        case SkillTargetType.Caster:
            if(castee != caster)
            {
                return false;
            }
            break;
        case SkillTargetType.Oppoenent:
            if(castee == caster)
            {
                return false;
            }

            // While abnormal, charm inverts the side so an opponent skill may only hit allies, and
            // provoke keeps the normal opponent rule. An abnormal state that is neither charm nor
            // provoke applies no side check at all.
            if (isCheckAbnormalState && caster.effects.IsAbnormalState)
            {
                if (caster.effects.IsCharmed)
                {
                    if (false == castee.IsAlly(caster))
                    {
                        return false;
                    }
                }
                else if(caster.effects.IsProvoked)
                {
                    if (false == castee.IsOpponent(caster))
                    {
                        return false;
                    }
                }
            }
            else
            {
                if (false == castee.IsOpponent(caster))
                {
                    return false;
                }
            }

            break;
        case SkillTargetType.Party:
            // Party always lets the caster target itself. For others, charm inverts the side to
            // opponents and provoke keeps allies; otherwise the target must be an ally.
            if(castee != caster)
            {
                if (isCheckAbnormalState && caster.effects.IsAbnormalState)
                {
                    if (caster.effects.IsCharmed)
                    {
                        if (false == castee.IsOpponent(caster))
                        {
                            return false;
                        }
                    }
                    else if(caster.effects.IsProvoked)
                    {
                        if (false == castee.IsAlly(caster))
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    if (false == castee.IsAlly(caster))
                    {
                        return false;
                    }
                }
            }
            break;
        case SkillTargetType.PartyWithoutCaster:
            // Same side rules as Party but the caster itself is excluded.
            if(castee == caster)
            {
                return false;
            }

            if (isCheckAbnormalState && caster.effects.IsAbnormalState)
            {
                if (caster.effects.IsCharmed)
                {
                    if (false == castee.IsOpponent(caster))
                    {
                        return false;
                    }
                }
                else if(caster.effects.IsProvoked)
                {
                    if (false == castee.IsAlly(caster))
                    {
                        return false;
                    }
                }
            }
            else
            {
                if (false == castee.IsAlly(caster))
                {
                    return false;
                }
            }
            break;
        case SkillTargetType.AllWithoutCaster:
            
            if(castee == caster)
            {
                return false;
            }

            // Characters of any side pass; only MapObject targets must be opponents.
            if(castee is MapObject)
            {
                if(false == castee.IsOpponent(caster))
                {
                    return false;
                }
            }

            break;
        case SkillTargetType.All:

            if(castee != caster)
            {
                if(castee is MapObject)
                {
                    if(false == castee.IsOpponent(caster))
                    {
                        return false;
                    }
                }
            }

            break;
        default :
            return false;
        }

        return true;
    }

    /// <summary>
    /// True only when the AI manager maps the skill's effect range type to the Caster center type,
    /// meaning the effect area centres on the owner.
    /// </summary>
    public bool IsCastFromOwner()
    {
        RangeType rangeType             = (RangeType)data.skillEffectRangeType;
        CenterAttackType type           = AIManager.instance.GetCenterAttackType(rangeType);
        switch (type)
        {
        case CenterAttackType.Caster:
            return true;
        default:
            break;
        }

        return false;
    }

    /// <summary>
    /// True if any non-null effect entry reports that it can affect the caster; an empty effect
    /// list gives false.
    /// </summary>
    public bool CouldCasterBeAffectableTargetByEffect(Character caster)
    {
        foreach(var info in effectData)
        {
            if(null == info)
            {
                continue;
            }

            if(info.IsSelfAffectable(caster))
            {
                return true;
            }
        }
        return false;
    }

    public override void StartGame() 
    {
        base.StartGame();

        // Awakening skills start each game with their remaining cooldown cleared to zero.
        if (true == IsAwakeningSkill)
        {
            int remainTurn      = GameRule.GetReaminTurnCount(this);
            ResetRemainCoolTime();
        }
    }

    /// <summary>
    /// This and the following turn and update overrides only delegate to SkillBase.
    /// </summary>
    public override void GameOver() 
    {
        base.GameOver();
    }

    public override void StartTurn() 
    {
        base.StartTurn();
    }

    public override void EndTurn() 
    {
        base.EndTurn();
    }

    public override void StartSystemTurn() 
    {
        base.StartSystemTurn();
    }

    public override void Update() 
    {
        base.Update();
    }

    /// <summary>
    /// Classifies the skill by its effects and keeps the strongest support type, judged by
    /// SupportType's underlying byte value. Null entries and ids of -1 are skipped, and an empty
    /// list yields None.
    /// </summary>
    public SupportType GetSupportSkill()
    {
        SupportType resultSupportType   = SupportType.None;
        SupportType type                = SupportType.None;
        int headerOfEffectId            = -1;

        for(int i=0; i<effectData.Length; i++)
        {
            if(null == effectData[i])
            {
                continue;
            }
            if(-1 == effectData[i].skillEffectId)
            {
                continue;
            }

            // The effect id is converted through DataFunc and divided by 10000 to get the header
            // compared below.
            headerOfEffectId            = DataFunc.ConvertDecToHex(effectData[i].skillEffectId)/10000;
            
            switch (headerOfEffectId)
            {
            case 139:   // healconfluent
            case 102:   // hpfeed
            case 131:   // healattackdamage
            case 151:   // dotdamageheal
            {
                type                    = SupportType.Heal;
                break;
            }

            case 140:   // dispelconfluence
            case 142:   // dispel
            {
                type                    = SupportType.RemoveDebuff;
                break;
            }
            case 145:   // restoratereducesp
            case 148:   // mpfeed
            {
                type                    = SupportType.RecoveryMp;
                break;
            }
            }


            // type is not reset per entry, so an entry with an unlisted header reuses the previous
            // match. That cannot change the result, which is already at least that value.
            if((byte)resultSupportType < (byte)type)
            {
                resultSupportType = type;
            }
        }

        return resultSupportType;
    }

    /// <summary>
    /// A remaining cooldown of zero means the skill is ready again at once; StartGame uses this for
    /// awakening skills.
    /// </summary>
    public void ResetRemainCoolTime()
    {
        SetRemainCoolTime(0);
    }
}
