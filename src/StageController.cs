using UnityEngine;

/// <summary>
/// Runs the stage changes and the stage's sound; one object kept across scene loads.
/// ChangeStage fades out, then sends CHANGE_SCENE to the current MonoBehaviourStage, which
/// answers with ReadyToChangeScene; the next stage's scene is then loaded with
/// Application.LoadLevel (with no live stage it is loaded at once after the fade). Sound plays
/// only while PlayerPrefs "SOUND" is 1 (or not yet set).
/// </summary>
public class StageController : MonoBehaviour
{
    public enum FxType
    {
        CLICK
    }

    const float FadeTime = 0.3f;
    const string SceneMenu = "track_menu";
    const string SceneLoaderToGame = "track_loader_to_game";

    static StageController instance_;

    public static StageController Instance
    {
        get
        {
            if (instance_ == null)
            {
                GameObject go = new GameObject("StageController");
                DontDestroyOnLoad(go);
                instance_ = go.AddComponent<StageController>();
            }
            return instance_;
        }
    }

    StageControllerState state_ = StageControllerState.NO_FADE;
    StageType nextStage_;
    float fadeEnd_;
    MonoBehaviourStage stage_;
    AudioSource[] sources_;
    string bgm_;

    void Awake()
    {
        sources_ = new AudioSource[2];
        sources_[(int)AudioSourceType.BGM] = gameObject.AddComponent<AudioSource>();
        sources_[(int)AudioSourceType.BGM].loop = true;
        sources_[(int)AudioSourceType.FX] = gameObject.AddComponent<AudioSource>();
        AudioListener.volume = IsSoundOn() ? 1f : 0f;
    }

    static bool IsSoundOn()
    {
        return PlayerPrefs.GetInt("SOUND", 1) == 1;
    }

    static AudioClip LoadClip(string path)
    {
        // A clip with no file is a blank one, as the engine stand-in does for images.
        AudioClip clip = Resources.Load<AudioClip>(path);
        if (clip == null)
            clip = new AudioClip { name = path };
        return clip;
    }

    /// <summary>
    /// Chooses the music of the stage; BeginStage starts it.
    /// </summary>
    public void SetBgm(StageType stage)
    {
        switch (stage)
        {
            case StageType.NONE: bgm_ = "Sound/bgm_title"; break;
            case StageType.MAIN: bgm_ = "Sound/bgm_menu"; break;
            default: bgm_ = null; break;
        }
    }

    /// <summary>
    /// The scene's stage has started: the fade-in is over and the chosen music plays.
    /// </summary>
    public void BeginStage()
    {
        state_ = StageControllerState.NO_FADE;

        AudioSource bgm = sources_[(int)AudioSourceType.BGM];
        if (bgm_ == null || !IsSoundOn())
        {
            bgm.Stop();
            return;
        }
        if (bgm.isPlaying && bgm.clip != null && bgm.clip.name == bgm_)
            return;
        bgm.clip = LoadClip(bgm_);
        bgm.Play();
    }

    /// <summary>
    /// Starts the change to stage; a change already under way is kept and this call is ignored.
    /// </summary>
    public void ChangeStage(StageType stage)
    {
        if (state_ == StageControllerState.FADE_OUT || state_ == StageControllerState.FADE_OUT_END)
        {
            Debug.LogWarning("StageController: change to " + nextStage_ + " under way, " + stage + " ignored");
            return;
        }
        if (SceneOf(stage) == null)
        {
            Debug.LogError("StageController: no scene for stage " + stage);
            return;
        }
        nextStage_ = stage;
        state_ = StageControllerState.FADE_OUT;
        fadeEnd_ = Time.time + FadeTime;
    }

    public void PlaySound(FxType fx)
    {
        if (!IsSoundOn())
            return;

        AudioSource source = sources_[(int)AudioSourceType.FX];
        switch (fx)
        {
            case FxType.CLICK: source.clip = LoadClip("Sound/fx_click"); break;
        }
        source.Play();
    }

    internal void RegistStage(MonoBehaviourStage stage)
    {
        stage_ = stage;
    }

    internal void ReadyToChangeScene(MonoBehaviourStage stage)
    {
        if (state_ != StageControllerState.FADE_OUT_END || stage != stage_)
            return;
        LoadNextStage();
    }

    void Update()
    {
        // The music follows the sound setting (PlayerPrefs "SOUND") as soon as it changes.
        AudioSource bgm = sources_[(int)AudioSourceType.BGM];
        if (state_ == StageControllerState.NO_FADE && bgm.isPlaying != (bgm_ != null && IsSoundOn()))
            BeginStage();

        if (state_ != StageControllerState.FADE_OUT || Time.time < fadeEnd_)
            return;

        state_ = StageControllerState.FADE_OUT_END;
        if (stage_ == null)
        {
            LoadNextStage();
            return;
        }
        stage_.ReceiveMessage(0, MonoBehaviourMessageFactory.Instance.GetMessage(MonoBehaviourMessageType.CHANGE_SCENE));
    }

    void LoadNextStage()
    {
        GameLoadingStageStaticVariable.prevStage_ = KartManager.Instance.parameter_.Stage;
        KartManager.Instance.parameter_.Stage = nextStage_;
        stage_ = null;
        state_ = StageControllerState.FADE_IN;
        sources_[(int)AudioSourceType.BGM].Stop();
        Application.LoadLevel(SceneOf(nextStage_));
    }

    static string SceneOf(StageType stage)
    {
        switch (stage)
        {
            case StageType.MAIN: return SceneMenu;
            case StageType.GAME:
            case StageType.GAME_WIFI: return SceneLoaderToGame;
        }
        return null;
    }
}
