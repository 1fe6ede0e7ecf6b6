using UnityEngine;

/// <summary>
/// 사운드 관리: 배경음과 효과음, 음량 단계(0 ~ MaxVolumeLevel)는 설정에 저장
/// </summary>
public class DDSoundManager : MonoBehaviour
{
    public static DDSoundManager Instance;

    /// <summary>
    /// 재생 중인 배경음
    /// </summary>
    public AudioClip CurrentBGM { get; private set; }

    /// <summary>
    /// 재생된 효과음 수
    /// </summary>
    public int PlayedFxCount { get; private set; }

    public int BGMVolumeLevel { get; set; }

    public int FXVolumeLevel { get; set; }

    private void Awake()
    {
        Instance = this;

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
        CurrentBGM = clip;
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

        PlayedFxCount++;
    }
}
