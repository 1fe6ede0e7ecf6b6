using UnityEngine;

/// <summary>
/// 사운드 관리: 배경음과 효과음, 음량 단계(0 ~ MaxVolumeLevel)는 설정에 저장
/// </summary>
public class DDSoundManager : MonoBehaviour
{
    public static DDSoundManager Instance;

    /// <summary>
    /// 배경음 (반복 재생)
    /// </summary>
    [SerializeField]
    private AudioSource m_bgmSource;

    /// <summary>
    /// 효과음
    /// </summary>
    [SerializeField]
    private AudioSource m_fxSource;

    private int m_bgmVolumeLevel;

    /// <summary>
    /// 배경음 음량 단계 (바꾸면 바로 적용)
    /// </summary>
    public int BGMVolumeLevel
    {
        get { return m_bgmVolumeLevel; }
        set
        {
            m_bgmVolumeLevel = value;
            m_bgmSource.volume = (float)value / DDGameManager.MaxVolumeLevel;
        }
    }

    public int FXVolumeLevel { get; set; }

    private void Awake()
    {
        Instance = this;

        m_bgmSource.loop = true;
        BGMVolumeLevel = PlayerPrefs.GetInt("BGMVolumeLevel", DDGameManager.MaxVolumeLevel);
        FXVolumeLevel = PlayerPrefs.GetInt("FXVolumeLevel", DDGameManager.MaxVolumeLevel);
    }

    public void SaveVolumeLevels()
    {
        PlayerPrefs.SetInt("BGMVolumeLevel", BGMVolumeLevel);
        PlayerPrefs.SetInt("FXVolumeLevel", FXVolumeLevel);
        PlayerPrefs.Save();
    }

    public void PlayBGM(AudioClip clip)
    {
        m_bgmSource.clip = clip;
        m_bgmSource.Play();
    }

    /// <summary>
    /// 효과음 재생 (클립이 없거나 음량이 0이면 재생하지 않음)
    /// </summary>
    public void PlayFx(AudioClip clip)
    {
        if (clip == null || FXVolumeLevel <= 0)
        {
            return;
        }

        m_fxSource.PlayOneShot(clip, (float)FXVolumeLevel / DDGameManager.MaxVolumeLevel);
    }
}
