/*
 * Plays the game's background music and sound effects from one MonoBehaviour that survives scene
 * loads. PlayBGM stores the requested scene in the static currentScene and currentAudioFileName
 * pair, and OnPlayBGMWhileIncreaseVolume later turns that pair into a looping clip on the
 * manager's own AudioSource through AudioNameAsSceneType. Effect, UI, touch and voice calls map an
 * enum or name to a file and pick a resource directory, then load through
 * ResourceManager.GetSoundClip. PlaySFX and its callers play at GUIManager.anchorGameObject and
 * briefly raise Time.timeScale while it is zero or below, while PlayLoop and PlaySFXForStop use
 * the owner's own AudioSource. Voices and action events lower the BGM to 0.2 for the clip's length
 * and then set it to 0.4.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene keys for background music. None is -1, so Title starts at 0 and Count, the last entry, is
/// 23. AudioNameAsSceneType maps each key to a clip name, and SceneByFileName defers to
/// currentAudioFileName.
/// </summary>
public enum SoundSceneType : int
{
    None = -1,
    Title,
    Lobby,
    WorldMap,
    WorldMapInfinity,
    GuildLobby,
    GuildRaid,
    DungeonBattle,
    DungeonStart,
    DungeonEnd,
    MissionFail,
    MissionSuccess,
    CollectionMeneu,
    Intro,
    Ending,
    Defense,
    Epilogue,
    ArcadeDungeon,
    SceneByFileName,    // 비정기 씬 - 이 경우 PlayBGM에 사용하는 파일명을 추가적으로 지정해준다. (이벤트 던전등에 사용 예정)
    NightmareLobby,     // 이클립스
    WorldBossLobbyPreparation, //대륙의 지배자 로비-준비
    WorldBossLobbyBattle, //대륙의 지배자 로비-원정
    WorldBossBattle, //대륙의 지배자 전투 씬
    WorldBossLobbyRowing, //대륙의 지배자 로비-노젓기

    Count
}


public class SoundManager : MonoBehaviour 
{
    /// <summary>
    /// Scene whose BGM was last requested. PlayBGM writes it, and AudioNameAsSceneType reads it
    /// when OnPlayBGMWhileIncreaseVolume loads the clip. Because it is static, all callers share
    /// it.
    /// </summary>
    public static SoundSceneType currentScene = SoundSceneType.None;
    public static string currentAudioFileName = null; 	// SoundSceneType.SceneByFileName 일 때 사용.
    private bool isForceMute;
    private static SoundManager _instance;
    /// <summary>
    /// Finds the SoundManager in the loaded scenes on first use and caches it. It stays null if
    /// none exists, so the static methods that dereference it need one to be present.
    /// </summary>
    public static SoundManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;
            }
            return _instance;
        }
    }

    /// <summary>
    /// Source of the latest PlayVoice voice, kept so that the next voice or MutePlayVoice can
    /// silence it by setting its volume to 0.
    /// </summary>
    private AudioSource beforeVoice;

    /// <summary>
    /// Objects registered by PlayLoop, each at most once. StopLoop removes one entry and
    /// MuteLoopSound walks all of them.
    /// </summary>
    private List<GameObject> loopSoundOwners = new List<GameObject>();

    /// <summary>
    /// Keeps the manager object, and with it the BGM AudioSource, alive across scene loads.
    /// </summary>
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Only forgets the registered loop owners. Sounds already playing keep playing, and
    /// MuteLoopSound no longer reaches them.
    /// </summary>
    public void Clear()
    {
        ClearLoopSoundInfo();
    }

    public void ClearLoopSoundInfo()
    {
        if(loopSoundOwners != null)
        {
            loopSoundOwners.Clear();
        }
    }

    #region BGM
    // 씬 전환시 호출한다.
    public static void PlayBGM(SoundSceneType sceneType, string fileName = null)
    {
        // The BGM always lives on the manager's own object and is read through the legacy audio
        // shortcut. The source is created on first use.
        AudioSource bgm = instance.gameObject.audio;

        if (bgm == null)
        {
            bgm = instance.gameObject.AddComponent<AudioSource>();
        }

        // 이미 같은 bgm이 플레이 되고 있으면 리턴한다.
        if (bgm.isPlaying && currentScene != SoundSceneType.SceneByFileName && currentScene == sceneType)
        {
            // SceneByFileName is left out of this check because one scene type can stand for many
            // files. For that type, the name comparison below decides.
            return;
        }

        // Both scene types are turned into file names, so scenes that share a track keep playing
        // without a restart. Example: switching from Ending to Epilogue gives
        // "BGM_Scenario_04_Solution" both times, so the method returns at the next check and
        // currentScene stays Ending.
        var curAudioFileName = AudioNameAsSceneType(currentScene);
        var newAudioFileName = sceneType == SoundSceneType.SceneByFileName ? fileName : AudioNameAsSceneType(sceneType);

        if (bgm.isPlaying && curAudioFileName.Equals(newAudioFileName))
        {
            return;
        }

        // State is stored before the option check. A later OnPlayBGMWhileIncreaseVolume call
        // therefore plays the latest request even if the BGM option was 0 when it was made. Any
        // non-null fileName switches currentScene to SceneByFileName, whatever sceneType was
        // passed.
        currentAudioFileName = fileName;
        if (fileName != null)
        {
            currentScene = SoundSceneType.SceneByFileName;
        }
        else
        {
            currentScene = sceneType;
        }

        // [Option Apply]
        if (GameConfig.instance.optoinSoundBGM == 0) return;

        // While a clip is playing, this branch only starts tween group 1 on the manager object and
        // loads nothing. The new track comes from a later OnPlayBGMWhileIncreaseVolume call, which
        // reads the state stored above. When nothing is playing, the track starts at once.
        if (bgm.clip != null && bgm.isPlaying)
        {
            AnimationUtil.PlayTween(instance.gameObject, true, 1, true);
        }
        else
        {
            instance.OnPlayBGMWhileIncreaseVolume();
        }
    }

    /// <summary>
    /// Loads the track for the stored currentScene and starts it from the beginning, looping. An
    /// empty name returns before the clip is touched, as for None or for a dungeon scene with no
    /// playable dungeon.
    /// </summary>
    public void OnPlayBGMWhileIncreaseVolume()
    {
        AudioSource bgm = instance.gameObject.audio;

        if (bgm == null)
        {
            bgm = instance.gameObject.AddComponent<AudioSource>();
        }

        string audioFileName = AudioNameAsSceneType(currentScene);
        if (string.IsNullOrEmpty(audioFileName))
        {
            return;
        }

        // The title track "BGM_GameStart" is kept in the UI effect directory. Every other BGM name
        // is loaded from the BGM directory.
        SoundDirectoryType soundDirectoryType = audioFileName.Equals("BGM_GameStart") ? SoundDirectoryType.UIEffect : SoundDirectoryType.BGM;

        bgm.clip = ResourceManager.GetSoundClip(soundDirectoryType, audioFileName);
        // Playback starts at volume 0, and tween group 2 on the manager object is started after
        // Play. This method itself never raises the volume.
        bgm.volume = 0.0f;
        bgm.loop = true;
        bgm.enabled = true;
        bgm.Play();

        AnimationUtil.PlayTween(instance.gameObject, true, 2, true);
    }

    
    /// <summary>
    /// Stops the BGM source if it exists but leaves currentScene as is. A later PlayBGM for the
    /// same scene is not skipped, because its early return needs isPlaying to be true.
    /// </summary>
    public static void StopBGM()
    {
        AudioSource bgm = instance.gameObject.audio;
        if (bgm != null)
        {
            bgm.Stop();
        }
    }

    /// <summary>
    /// Mute is read and written on the BGM source only. With no source, GetMute returns false and
    /// SetMute does nothing.
    /// </summary>
    public static bool GetMute()
    {
        AudioSource bgm = instance.gameObject.audio;

        if (bgm != null)
        {
            return bgm.mute;
        }

        return false;
    }

    public static void SetMute(bool isMute)
    {
        AudioSource bgm = instance.gameObject.audio;

        if (bgm != null)
        {
            bgm.mute = isMute;
        }
    }
    /// <summary>
    /// Pause and resume act on the BGM source only and do nothing before it exists.
    /// </summary>
    public static void PauseBGM()
    {
        AudioSource bgm = instance.gameObject.audio;
        if (bgm != null)
        {
            bgm.Pause();
        }
    }
    public static void ResumeBGM()
    {
        AudioSource bgm = instance.gameObject.audio;
        if (bgm != null)
        {
            bgm.Play();
        }
    }

    /// <summary>
    /// Turns a scene into its BGM file name. Dungeon scenes return the current dungeon's start,
    /// battle or end track when DungeonManager reports a playable dungeon, and string.Empty
    /// otherwise. None, Count and any other unlisted value also give string.Empty. SceneByFileName
    /// returns currentAudioFileName, which can be null.
    /// </summary>
    private static string AudioNameAsSceneType(SoundSceneType type)
    {
        switch (type)
        {
            case SoundSceneType.Title: return "BGM_GameStart";
            case SoundSceneType.Lobby: return "BGM_S2_Lobby";
            case SoundSceneType.WorldMap: return "BGM_UI_dungeonList";
            case SoundSceneType.WorldMapInfinity: return "BGM_Tower_Battle";
            case SoundSceneType.GuildLobby: return "BGM_Guild_Lobby";
            case SoundSceneType.GuildRaid: return "BGM_Darkfortress_Lobby";
            case SoundSceneType.DungeonBattle:
                if (DungeonManager.instance.isPossibleDungeon())
                    return DungeonManager.instance.curDungeon.bgmPlayerBattle;
                else
                    return string.Empty;
            case SoundSceneType.DungeonStart:
                if (DungeonManager.instance.isPossibleDungeon())
                    return DungeonManager.instance.curDungeon.bgmPlayerStart;
                else
                    return string.Empty;
            case SoundSceneType.DungeonEnd:
                if (DungeonManager.instance.isPossibleDungeon())
                    return DungeonManager.instance.curDungeon.bgmPlayerEnd;
                else
                    return string.Empty;
            case SoundSceneType.MissionFail: return "BGM_Mission_Fail";
            case SoundSceneType.MissionSuccess: return "BGM_Mission_Success";
            case SoundSceneType.CollectionMeneu: return "BGM_01_Lap";
            case SoundSceneType.Intro: return "BGM_Intro_FlashMovie";
            case SoundSceneType.Ending: return "BGM_Scenario_04_Solution";
            case SoundSceneType.Defense: return "BGM_Library_Siril";
            case SoundSceneType.Epilogue: return "BGM_Scenario_04_Solution";
            case SoundSceneType.ArcadeDungeon: return "BGM_BattleArena";
            case SoundSceneType.SceneByFileName: return currentAudioFileName;
            case SoundSceneType.NightmareLobby: return "BGM_Nightmare";
            case SoundSceneType.WorldBossLobbyPreparation: return "BGM_WorldBoss_Ready";
            case SoundSceneType.WorldBossLobbyBattle: return "BGM_WorldBoss_Expedition";
            case SoundSceneType.WorldBossBattle: return "BGM_WorldBoss_Battle";
            case SoundSceneType.WorldBossLobbyRowing : return "BGM_WorldBoss_Minigame";
        }
        return string.Empty;
    }
    #endregion

    #region Audio Load
    /// <summary>
    /// Loads a clip by name from the given directory. It returns null without loading when
    /// Global.IsInvalidValue rejects the name.
    /// </summary>
    public static AudioClip LoadSound(string soundName, SoundDirectoryType type)
    {
        if (Global.IsInvalidValue(soundName))
        {
            return null;
        }
        AudioClip clip = ResourceManager.GetSoundClip(type, soundName);
        return clip;
    }

    /// <summary>
    /// Turns a UI sound type into its file name and loads it from the UI effect directory. Unmapped
    /// types give string.Empty, and the method returns null if Global.IsInvalidValue rejects that
    /// name.
    /// </summary>
    public static AudioClip LoadSound(UISoundType type)
    {
        string audioFileName = AudioNameAsSoundType(type);
        if (Global.IsInvalidValue(audioFileName))
        {
            return null;
        }
        AudioClip clip = ResourceManager.GetSoundClip(SoundDirectoryType.UIEffect, audioFileName);
        return clip;
    }
    #endregion

    #region SFX
    // 스킬 사운드 재생
    public static void PlayEffect(string soundName, GameObject soundOwner, bool isLoop = false)
    {
        if (Global.IsInvalidValue(soundName))
        {
            return;
        }

        // This overload always loads from the Skill directory. The next overload takes the
        // directory from the caller.
        PlaySFX(ResourceManager.GetSoundClip(SoundDirectoryType.Skill, soundName), soundOwner, isLoop);
    }

    public static void PlayEffect(SoundDirectoryType directory, string soundName, GameObject soundOwner, bool isLoop = false)
    {
        if (Global.IsInvalidValue(soundName))
        {
            return;
        }

        PlaySFX(ResourceManager.GetSoundClip(directory, soundName), soundOwner, isLoop);
    }

    public static void PlaySFX(AudioClip soundClip, GameObject soundOwner, bool isLoop = false)
    {
        // Whatever the caller passes, soundOwner is replaced by GUIManager.anchorGameObject. The
        // clip therefore plays at the anchor's local position, and the method returns early when
        // no anchor exists.
        soundOwner = GUIManager.anchorGameObject;
        // [Option Apply]
        if (GameConfig.instance.optionSoundEffect == 0) return;

        if (soundClip == null || soundOwner == null)
        {
            return;
        }

        AudioSource source = soundOwner.GetComponent<AudioSource>();
        if (source == null)
        {
            source = soundOwner.AddComponent<AudioSource>();
        }

        if (isLoop)
        {
            source.loop = true;
        }

        // 쿠쿠박스 타임 스케일을 건들지 않기 위함
        float prevTimeScale = Time.timeScale;
        // While timeScale is 0 or below, it is raised to 1 just for the PlayClipAtPoint call and
        // put back right after, so the net timeScale is unchanged. Example: 0 becomes 1, the clip
        // starts, then the scale is 0 again.
        if (prevTimeScale <= 0)
        {
            Time.timeScale = 1f;
        }

        // PlayClipAtPoint plays through its own temporary object. StopSFX or EndVALRITOOfCreature
        // on an owner therefore cannot stop this sound.
        AudioSource.PlayClipAtPoint(soundClip, soundOwner.transform.localPosition);

        if (prevTimeScale <= 0)
        {
            Time.timeScale = prevTimeScale;
        }
    }

    /// <summary>
    /// A null owner is rejected before the clip is loaded. A failed load is then rejected by the
    /// clip overload.
    /// </summary>
    public static void PlayLoop(UISoundType soundType, GameObject soundOwner)
    {
        if (soundOwner == null)
        {
            return;
        }

        AudioClip soundClip = LoadSound(soundType);
        PlayLoop(soundClip, soundOwner);
    }

    // 루프 사운드는 하나를 재생하면 같은 값으로 요청이 들어와도 또 재생하지는 않는다.
    // 해당 사운드를 다시 재생하려면 StopLoop를 해당 오브젝트에 대해 꼭 실행해주어야 한다.

    public static void PlayLoop(AudioClip soundClip, GameObject soundOwner)
    {
        if (soundClip == null || soundOwner == null)
        {
            return;
        }

        // 루프사운드를 관리하는 리스트에 이미 사운드 오브젝트가 있는지를 검사한다.
        GameObject registeredOwner = instance.loopSoundOwners.Find(o => o == soundOwner);
        // Owners are compared with Unity equality, so each object is registered at most once
        // however often PlayLoop is called for it.
        if(registeredOwner == null)
        {
            instance.loopSoundOwners.Add(soundOwner);
        }

        // 루프로 플레이할 오디오소스를 구한다.
        AudioSource source = soundOwner.GetComponent<AudioSource>();

        // 존재하지 않으면 만들어준다.
        if (source == null)
        {
            source = soundOwner.AddComponent<AudioSource>();
        }
            // 만들어준 오디오 소스 혹은 기존 오디오 소스가 이미 clip을 가지고 있는지 검사한다.
        else if (source.clip != null)
        {
            // A request counts as the same clip when the names match. Example: if the source holds
            // "UI_Lap_Energy" and is playing, a second request returns without a restart; if it
            // had stopped, it resumes with mute taken from the effect option. A different clip
            // falls through and replaces the current one.
            source.loop = true;

            // 만약 플레이 요청이 들어온 사운드 클립과 이미 재생되고 있는 클립이 같다면 따로 재생하지 않는다.
            if (source.clip.name.CompareTo(soundClip.name) == 0)
            {
                if(source.isPlaying == false)
                {
                    // 쿠쿠박스 타임 스케일을 건들지 않기 위함
                    float tempTimeScale = Time.timeScale;
                    if (tempTimeScale <= 0)
                    {
                        Time.timeScale = 1f;
                    }
                    // When the effect option is 0, the loop is muted instead of skipped. It keeps
                    // running silently, and MuteLoopSound can unmute it later.
                    source.mute = (GameConfig.instance.optionSoundEffect == 0 ? true : false);
                    source.Play();
                    if (tempTimeScale <= 0)
                    {
                        Time.timeScale = tempTimeScale;
                    }
                }
                return;
            }
        }

        // Reached for a new source, a source with no clip, or a different clip. The clip is
        // swapped in and playback restarts from the beginning.
        source.loop = true;

        // 인트로 스킵시 음소거
        source.mute = (GameConfig.instance.optionSoundEffect == 0 ? true : false);

        // 쿠쿠박스 타임 스케일을 건들지 않기 위함
        float prevTimeScale = Time.timeScale;
        if (prevTimeScale <= 0)
        {
            Time.timeScale = 1f;
        }
        
        source.clip = soundClip;
        source.Play();

        if (prevTimeScale <= 0)
        {
            Time.timeScale = prevTimeScale;
        }
    }

    /// <summary>
    /// Stops whatever the owner's AudioSource is playing, not only its loop, and unregisters the
    /// owner. Removing an owner that was never registered changes nothing.
    /// </summary>
    public static void StopLoop(GameObject soundOwner)
    {
        if (soundOwner == null)
        {
            return;
        }

        AudioSource source = soundOwner.GetComponent<AudioSource>();
        if (source != null)
        {
            source.Stop();
        }

        instance.loopSoundOwners.Remove(soundOwner);
    }

    /// <summary>
    /// Applies mute to the source of each registered owner, skipping destroyed owners and owners
    /// without a source. Such entries stay in the list until StopLoop or Clear removes them.
    /// </summary>
    public void MuteLoopSound(bool isMute)
    {
        for (int i = 0; i < loopSoundOwners.Count; i++)
        {
            GameObject owner = loopSoundOwners[i];
            if (owner == null)
            {
                continue;
            }

            AudioSource source = owner.GetComponent<AudioSource>();
            if (source == null)
            {
                continue;
            }

            source.mute = isMute;
        }
    }
    /// <summary>
    /// As in the clip overload, effectOwner is replaced by GUIManager.anchorGameObject. The file
    /// name picks the directory: touch button and popup names load from UIEffectDefine, the coocoo
    /// box reward icon and defense gold sounds from SFXOfCommon, and everything else from UIEffect.
    /// </summary>
    public static void PlaySFX(UISoundType type, GameObject effectOwner)
    {
        effectOwner = GUIManager.anchorGameObject;
        if (effectOwner == null)
        {
            return;
        }
        string audioFileName = AudioNameAsSoundType(type);
        if (Global.IsInvalidValue(audioFileName))
        {
            return;
        }

        AudioClip soundClip = null;

        if (instance.isDefineSound(audioFileName))
        {
            soundClip = ResourceManager.GetSoundClip(SoundDirectoryType.UIEffectDefine, audioFileName);
        }
        else if(type == UISoundType.CoocooBoxRewardIconPositioning || type == UISoundType.DefenseGetGoldInGame)
        {
            soundClip = ResourceManager.GetSoundClip(SoundDirectoryType.SFXOfCommon, audioFileName);
        }
        else
        {
            soundClip = ResourceManager.GetSoundClip(SoundDirectoryType.UIEffect, audioFileName);
        }

        // Time.timeScale is raised to at least 1 for the call and afterwards set to
        // GameConfig.instance.timeScale, not to its previous value. Example: a config of 0.5 gives
        // 1 during playback and 0.5 after, while a config of 2 gives 2 throughout.
        Time.timeScale = Mathf.Max(1.0f , GameConfig.instance.timeScale);

        PlaySFX(soundClip, effectOwner, false);
        Time.timeScale = GameConfig.instance.timeScale;

    }

    /// <summary>
    /// Event sounds load from SFXOfCommon through PlayEffect, so the name check there and the
    /// anchor replacement in PlaySFX both apply.
    /// </summary>
    public static void PlaySFX(EventSoundType type, GameObject effectOwner)
    {
        string audioFileName = AudioNameAsSoundType(type);

        PlayEffect(SoundDirectoryType.SFXOfCommon, audioFileName, effectOwner, false);
    }
    #endregion


    #region Voice
    /// <summary>
    /// Plays a voice clip on a new temporary object and returns true. It returns false for a
    /// rejected name, an effect option of 0 or a missing clip. The previous voice is silenced, not
    /// stopped, and the BGM is lowered to 0.2 for this clip's length.
    /// </summary>
    public bool PlayVoice(string soundName)
    {
        if (Global.IsInvalidValue(soundName))
        {
            return false;
        }

        // [Option Apply]
        if (GameConfig.instance.optionSoundEffect == 0) return false;

        AudioClip clip = ResourceManager.GetSoundClip(SoundDirectoryType.Voice, soundName);

        if (clip == null) return false;

        if (beforeVoice != null)
        {
            beforeVoice.volume = 0;
        }
        StartCoroutine(IEResetVolume(clip.length));

        beforeVoice = PlayVoice(clip);

        return true;
    }

    // 일본어 보이스 적용을 위해 추가.
    public bool PlayJPVoice(string soundName)
    {
        if (Global.IsInvalidValue(soundName))
        {
            return false;
        }

        // [Option Apply]
        if (GameConfig.instance.optionSoundEffect == 0) return false;

        AudioClip clip = ResourceManager.GetSoundClip(SoundDirectoryType.Voice, soundName);

        if (clip == null) return false;

        // Unlike PlayVoice, earlier voices are not silenced and this voice is not stored in
        // beforeVoice, so MutePlayVoice cannot reach it. The BGM ducking and the object's lifetime
        // both use the clip length times dungeonTimeScale: a 3 s clip at 1.5 lasts 4.5 s.
        StartCoroutine(IEResetVolume(clip.length * GameConfig.instance.dungeonTimeScale));

        GameObject obj = new GameObject();

        AudioSource tempAudioSource = obj.AddComponent<AudioSource>();
        tempAudioSource.clip = clip;
        tempAudioSource.volume = 1f;
        tempAudioSource.Play();
        Destroy(obj, clip.length * GameConfig.instance.dungeonTimeScale);

        return true;
    }

    /// <summary>
    /// Loads from the Skill directory, lowers the BGM for the clip length, and plays the clip
    /// through PlaySFX, which uses the anchor instead of go.
    /// </summary>
    public void PlaySkillVoice(string soundName, GameObject go)
    {
        if (Global.IsInvalidValue(soundName))
        {
            return ;
        }

        AudioClip clip = ResourceManager.GetSoundClip(SoundDirectoryType.Skill, soundName);

        StartCoroutine(IEResetVolume(clip.length));
        PlaySFX(clip, go);
    }

    /// <summary>
    /// Creates a separate object with its own AudioSource at full volume and schedules its
    /// destruction after clip.length seconds. The returned source is only valid until then.
    /// </summary>
    private AudioSource PlayVoice(AudioClip clip)
    {
        GameObject obj = new GameObject();

        AudioSource audioSource = obj.AddComponent<AudioSource>();
        audioSource.clip = clip;
        audioSource.volume = 1;
        audioSource.Play();
        Destroy(obj, clip.length);

        return audioSource;
    }

    /// <summary>
    /// Silences the last PlayVoice voice and sets the BGM volume to 0.4. Any running IEResetVolume
    /// coroutine still sets 0.4 again when it ends.
    /// </summary>
    public void MutePlayVoice()
    {
        if (beforeVoice != null)
        {
            beforeVoice.volume = 0;
        }
        AudioSource bgmSound = instance.gameObject.audio;
        bgmSound.volume = 0.4f;
    }

    /// <summary>
    /// Plays a voice-directory clip at the anchor's local position. Unlike PlayVoice, it ignores
    /// the effect option and does not lower the BGM.
    /// </summary>
    public void PlayMovie(string soundName)
    {
        if (Global.IsInvalidValue(soundName))
        {
            return;
        }

        AudioClip clip = ResourceManager.GetSoundClip(SoundDirectoryType.Voice, soundName);

        if (clip == null)
        {
            return;
        }

        AudioSource.PlayClipAtPoint(clip, GUIManager.anchorGameObject.transform.localPosition);
    }
    #endregion

    #region touch
    /// <summary>
    /// Touch sounds load from UIEffectDefine for the button and popup names and from UIEffect for
    /// the rest. They then play at the anchor with the same timeScale handling as
    /// PlaySFX(UISoundType).
    /// </summary>
    public static void PlayTouchSound(UITouchSoundType type)
    {
        string audioFileName = AudioNameAsSoundType(type);
        if (Global.IsInvalidValue(audioFileName))
        {
            return;
        }

        // 정식 샌드박스에서 flash부트 하자마자 UI클릭시 에러가 발생하여 막음.
        if(instance == null)
        {
            return;
        }

        AudioClip soundClip = null;
        if (instance.isDefineSound(audioFileName))
        {
            soundClip = ResourceManager.GetSoundClip(SoundDirectoryType.UIEffectDefine, audioFileName);
        }
        else
        {
            soundClip = ResourceManager.GetSoundClip(SoundDirectoryType.UIEffect, audioFileName);
        }

        Time.timeScale = Mathf.Max(1.0f, GameConfig.instance.timeScale);
        PlaySFX(soundClip, GUIManager.anchorGameObject, false);
        Time.timeScale = GameConfig.instance.timeScale;
    }

    /// <summary>
    /// Returns true when the name equals the touch OK, Cancel or Popup file name. Callers use it to
    /// choose UIEffectDefine as the directory.
    /// </summary>
    bool isDefineSound(string soundName)
    {
        if (soundName.Equals(AudioNameAsSoundType(UITouchSoundType.ButtonOK)))
        {
            return true;
        }
        if (soundName.Equals(AudioNameAsSoundType(UITouchSoundType.ButtonCancel)))
        {
            return true;
        }
        if (soundName.Equals(AudioNameAsSoundType(UITouchSoundType.Popup)))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// File names for touch sounds. Unlisted values give string.Empty, which callers pass to
    /// Global.IsInvalidValue before loading.
    /// </summary>
    private static string AudioNameAsSoundType(UITouchSoundType type)
    {
        switch (type)
        {
            case UITouchSoundType.ButtonOK: return "UI_Button_OK";
            case UITouchSoundType.ButtonCancel: return "UI_Button_Cancel";
            case UITouchSoundType.Popup: return "UI_Popup";
            case UITouchSoundType.WorldBossShipTouch: return "UI_ship_touch";
        }
        return string.Empty;
    }
    #endregion

    #region UI Sound

    /// <summary>
    /// File names for UI sounds; unlisted values give string.Empty. The enum name itself is never
    /// used as the file name, so the two can differ, as UISoundType.TileTarget plays "UI_Walk".
    /// </summary>
    private static string AudioNameAsSoundType(UISoundType type)
    {
        switch (type)
        {
            case UISoundType.CoopPlay: return "Dun_P_CoopPlay";										// 해군 함선 제작으로 인한 임시 교환 사운드
            case UISoundType.ButtonSkill: return "UI_Button_Skill";
            case UISoundType.ButtonUnuseSkill: return "UI_Button_UnuseSkill";
            case UISoundType.Count: return "UI_Count";
            case UISoundType.Dialogue: return "UI_Dialogue";
            case UISoundType.Lottery: return "UI_Lottery";
            case UISoundType.Reward: return "UI_Reward";
            case UISoundType.UpgradeFail: return "UI_Upgrade_Fail";
            case UISoundType.UpgradeSuccess: return "UI_Upgrade_Success";
            case UISoundType.UpgradeSuccess10: return "UI_Upgrade_Success2";
            case UISoundType.Button_GoDungeon: return "UI_Button_GoDungeon";
            case UISoundType.Button_MainMenu: return "UI_Button_MainMenu";
            case UISoundType.LordGauge: return "UI_Lord_Guage";
            case UISoundType.Strategy1: return "UI_Stretagy1";
            case UISoundType.Strategy2: return "UI_Stretagy2";
            case UISoundType.Strategy3: return "UI_Stretagy3";
            case UISoundType.Strategy4: return "UI_Stretagy4";
            case UISoundType.TileTarget: return "UI_Walk";
            case UISoundType.CreatureTarget: return "UI_Target";
            case UISoundType.EmoticonHappy: return "UI_Emotion_Happy";
            case UISoundType.EmoticonAngry: return "UI_Emotion_Angry";
            case UISoundType.EmoticonGloomy: return "UI_Emotion_Gloomy";
            case UISoundType.EmoticonNonsense: return "UI_Emotion_Nonsense";
            case UISoundType.EmoticonBling: return "UI_Emotion_Bling";
            case UISoundType.EmoticonSurprise: return "UI_Emotion_Surprise";
            case UISoundType.EmoticonQuestion: return "UI_Emotion_Question";
            case UISoundType.EmoticonAnnoy: return "UI_Emotion_Annoy";
            case UISoundType.EmoticonEllipsis: return "UI_Emotion_Ellipsis";
            case UISoundType.EmoticonEnjoy: return "UI_Emotion_Enjoy";
            case UISoundType.EmoticonFear: return "UI_Emotion_Fear";
            case UISoundType.EmoticonHeart: return "UI_Emotion_Heart";
            case UISoundType.PotentailUpgrade: return "UI_Recreation";
            case UISoundType.PotentailSlotUpgrade: return "UI_SlotUpgrade";
            case UISoundType.EquipSet: return "UI_Equip";
            case UISoundType.Levelup: return "UI_Levelup";
            case UISoundType.ResultPopup: return "UI_Result_Popup";
            case UISoundType.Rebirth: return "UI_Rebirth";
            case UISoundType.HeroEXPCompose1: return "UI_HeroMix1";
            case UISoundType.HeroEXPCompose2: return "UI_HeroMix2";
            case UISoundType.HeroEXPCompose3: return "UI_HeroMix3";
            case UISoundType.GameOverGrade: return "UI_ScoreGrade";
            case UISoundType.ExpeditionLevelUP: return "UI_Expedition_LevelUp";
            case UISoundType.ExpeditionStart: return "UI_ExpeditionStart";
            case UISoundType.AchievementNotification: return "UI_Achieve";
            case UISoundType.CooCooOpenMouth: return "UI_Capsule_ready";
            case UISoundType.CooCooClickButton: return "UI_CapsuleButton";
            case UISoundType.BumpCapSule1: return "UI_Capsule1";
            case UISoundType.BumpCapSule2: return "UI_Capsule2";
            case UISoundType.ShowCapSuleItem1: return "UI_Capsule3";
            case UISoundType.ShowCapSuleItem2: return "UI_Capsule4";
            case UISoundType.PVPEmblem: return "UI_PVP_Emblem";

            case UISoundType.PVPCounting: return "UI_PVP_Count";
            case UISoundType.PVPSelectingIllust: return "UI_PVP_FirstAttack1";
            case UISoundType.PVPCompeleteSelect: return "UI_PVP_FirstAttack2";
            case UISoundType.ScoreFinishi1: return "ETC_ScoreFinish_1";
            case UISoundType.ScoreFinishi2: return "ETC_ScoreFinish_2";
            case UISoundType.ScoreFinishi3: return "ETC_ScoreFinish_3";
            case UISoundType.ScoreFinishi4: return "ETC_ScoreFinish_4";

            case UISoundType.RebirthNewStar: return "UI_RebirthStar";
            case UISoundType.EquipmentOptionChange: return "UI_Remodel"; // 장비 리모델링
            case UISoundType.EquipmentSmelt: return "UI_Smelt"; // 장비 연마

            case UISoundType.LaboratoryGetEnergy: return "UI_Lap_Energy";
            case UISoundType.LaboratoryGetGold: return "UI_Lap_Gold";
            case UISoundType.LaboratoryGetManaStone: return "UI_Lap_Manastone";
            case UISoundType.LaboratoryGetManaStoneJackpot: return "UI_Lap_Manastone2";
                
            case UISoundType.CostumeChange : return "UI_Costume";

            //던젼에서 추가 된것
            case UISoundType.CombatPower: return "UI_CombatPower";

            //누락된 것
            case UISoundType.ClearRegion: return "UI_ClearRegion";
            case UISoundType.NextStage: return "UI_NextStage";
            case UISoundType.NextStory: return "UI_NextStory";

            //쿠쿠상자 획득 모션
            case UISoundType.CoocooBoxOpen : return "UI_Coocoobox_open";
            // Callers load this entry and DefenseGetGoldInGame from SFXOfCommon instead of
            // UIEffect.
            case UISoundType.CoocooBoxRewardIconPositioning : return "UI_Reward_mini";

            //장비잠금
            case UISoundType.EquipLock : return "UI_Equip_Lock";
            //이벤트 코인
            case UISoundType.EventCoinGradeUP : return "UI_CoinEquipProb";

            // 장비 분해 1
			// 장비 분해 2
			// 장비 분해 3
			case UISoundType.EquipAlchemyStoneStart : return "ETC_UI_ItemStone_Start_01";
			case UISoundType.EquipAlchemyStoneIdle : return "ETC_UI_ItemStone_Idle_01";
			case UISoundType.EquipAlchemyStoneOpen : return "ETC_UI_ItemStone_Open_01";

			// 장비 전이
            case UISoundType.EquipDivert: return "UI_Divert_01";

            // 장비 전이 RGB 선택
            case UISoundType.EquipDivertSelect: return "UI_Divert_Select_01";

            // 장비 초월
            case UISoundType.EquipTranscend: return "ETC_UI_Trance_Coocoo_01";

            // 전체 보상 연출
            /* 작은놈 */ case UISoundType.GuildRaidScoreSamllGrade: return "UI_GRaid_Score_01";
            /* 큰놈   */ case UISoundType.GuildRaidScoreBig : return "UI_GRaid_Score_02";
            /* 괜찮은놈 */ case UISoundType.GuildRaidHighScore: return "UI_GRaid_Score_03";
            /* 최고놈 */ case UISoundType.GuildRaidScoreMax: return "UI_GRaid_Score_04";

            // 가이드 퀘스트 최종 보상
            case UISoundType.GuideQuestFinalReward : return "ETC_UI_RewardCoocooBox_01";

            // 동전 골드가 엔딩크레딧으로 날아갈 때
            case UISoundType.DefenseGetGoldInGame : return "Dun_P_DropLuckyGold";

            // 장비 잠재력 변경
            case UISoundType.EquipOptionChangeRecreation : return "UI_RecreationEquip";
            // 장비 원소 변경
            case UISoundType.EquipOptionChangeElement : return "UI_EquipOptionChange";

            // 신규 장비 분해
			case UISoundType.NewDisassemble : return "ETC_UI_AlchemyComplete_01";

            // 마일리지 바 게이지 증가
            case UISoundType.MileageGauge : return "UI_Mileage_Guage";

            // 가챠 획득
            case UISoundType.GachaOpen : return "Gacha_Equip_Open"; 
            case UISoundType.GachaSummon : return "Gacha_Equip_Summon"; 
            case UISoundType.GachaResult : return "Gacha_Equip_Result"; 

			// 내구도 회복
			case UISoundType.ETC_UI_Repair_01 : return "ETC_UI_Repair_01";
			case UISoundType.ETC_UI_Repair_02 : return "ETC_UI_Repair_02";

			// 크랙
			case UISoundType.ETC_UI_Crystal_GradeUP_Loop : return "ETC_UI_Crystal_GradeUP_Loop";
			case UISoundType.ETC_UI_Crystal_GradeUP_Start : return "ETC_UI_Crystal_GradeUP_Start";

            //  대륙의 지배자
            case UISoundType.WorldBossShipHustle : return "UI_ship_hustle";
            // Loaded like the other UI sounds, through whichever PlaySFX, PlayLoop or
            // PlaySFXForStop path the caller picks, not through the BGM path.
            case UISoundType.WorldBossRowingBGM : return "WorldBoss_minigame";
        }
        return string.Empty;
    }

    /// <summary>
    /// Only ScenarioManaRelease has a name; every other value gives string.Empty.
    /// </summary>
    private static string AudioNameAsSoundType(EventSoundType type)
    {
        switch (type)
        {
            case EventSoundType.ScenarioManaRelease: return "Scenario_Mana_Release";
        }
        return string.Empty;
    }

    /// <summary>
    /// Loads from SFXOfCommon without checking the name and plays through PlaySFX, so the sound
    /// comes from the anchor, not from soundOwner.
    /// </summary>
    public static void PlaySFXOfCreature(string soundName, GameObject soundOwner)
    {
        AudioClip soundClip = ResourceManager.GetSoundClip(SoundDirectoryType.SFXOfCommon, soundName);

        PlaySFX(soundClip, soundOwner, false);
    }

    /// <summary>
    /// Stops the object's AudioSource, which holds sounds from PlayLoop or PlaySFXForStop. PlaySFX
    /// one-shots at the anchor are not affected.
    /// </summary>
    public static void EndVALRITOOfCreature(GameObject soundOwner)
    {
        AudioSource source = soundOwner.GetComponent<AudioSource>();
        if (source != null)
        {
            source.Stop();
        }
    }

    /// <summary>
    /// Uses the same directory choice as PlaySFX(UISoundType), but the sound stays on effectOwner's
    /// own AudioSource and Time.timeScale is left alone.
    /// </summary>
    public static void PlaySFXForStop(UISoundType type, GameObject effectOwner)
    {
        if (effectOwner == null)
        {
            return;
        }
        string audioFileName = AudioNameAsSoundType(type);
        if (Global.IsInvalidValue(audioFileName))
        {
            return;
        }

        AudioClip soundClip = null;

        if (instance.isDefineSound(audioFileName))
        {
            soundClip = ResourceManager.GetSoundClip(SoundDirectoryType.UIEffectDefine, audioFileName);
        }
        else if(type == UISoundType.CoocooBoxRewardIconPositioning || type == UISoundType.DefenseGetGoldInGame)
        {
            soundClip = ResourceManager.GetSoundClip(SoundDirectoryType.SFXOfCommon, audioFileName);
        }
        else
        {
            soundClip = ResourceManager.GetSoundClip(SoundDirectoryType.UIEffect, audioFileName);
        }

        PlaySFXForStop(soundClip, effectOwner, false);
    }

    /// <summary>
    /// Plays on the owner's own source and replaces its clip, so StopSFX can stop it. An isLoop of
    /// false leaves loop unchanged, so a source set to loop earlier keeps looping.
    /// </summary>
    public static void PlaySFXForStop(AudioClip soundClip, GameObject soundOwner, bool isLoop = false)
    {
        // [Option Apply]
        if (GameConfig.instance.optionSoundEffect == 0) return;

        if (soundClip == null || soundOwner == null)
        {
            return;
        }

        AudioSource source = soundOwner.GetComponent<AudioSource>();
        if (source == null)
        {
            source = soundOwner.AddComponent<AudioSource>();
        }

        if (isLoop)
        {
            source.loop = true;
        }

        // 쿠쿠박스 타임 스케일을 건들지 않기 위함
        float prevTimeScale = Time.timeScale;
        if (prevTimeScale <= 0)
        {
            Time.timeScale = 1f;
        }

        source.clip = soundClip;
        source.Play();


        if (prevTimeScale <= 0)
        {
            Time.timeScale = prevTimeScale;
        }
    }

    /// <summary>
    /// Stops the owner's AudioSource, which covers PlaySFXForStop and PlayLoop sounds. The owner
    /// stays registered in loopSoundOwners.
    /// </summary>
    public static void StopSFX(GameObject soundOwner)
    {
        AudioSource source = soundOwner.GetComponent<AudioSource>();
        if (source != null)
        {
            source.Stop();
        }
    }
    #endregion

    /// <summary>
    /// Uses the enum value's name as the file name in SFXOfCommon. The BGM is lowered for the clip
    /// length even when PlaySFX returns early because of the effect option.
    /// </summary>
    public void PlaySoundAcionEvent(SoundEffectEventActionType soundType, GameObject effectOwner)
    {
        string audioFileName = soundType.ToString();

        AudioClip soundClip = ResourceManager.GetSoundClip(SoundDirectoryType.SFXOfCommon, audioFileName);

        if (soundClip == null)
        {
             Debug.LogWarning(" === No Sound File ===");
             return;
        }
        float clipLength = soundClip.length;

        PlaySFX(soundClip, effectOwner, false);

        StartCoroutine(IEResetVolume(clipLength));

    }

    /// <summary>
    /// Lowers the BGM to 0.2, waits length seconds of scaled game time, then sets it to 0.4 rather
    /// than to the earlier volume. Overlapping calls don't stack: a 5 s voice at t=0 and a 2 s
    /// voice at t=1 restore 0.4 at t=3, while the first voice still plays.
    /// </summary>
    IEnumerator IEResetVolume(float length)
    {
        AudioSource bgmSound = instance.gameObject.audio;
        if (bgmSound != null)
        {
            bgmSound.volume = 0.2f;
            yield return new WaitForSeconds(length);
            bgmSound.volume = 0.4f;
        }

    }
}   
