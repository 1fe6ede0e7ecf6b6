using UnityEngine;

/// <summary>
/// 다른 앱 정보
/// </summary>
[System.Serializable]
public class DDOtherAppInfo
{
    public string Id;

    public Sprite IconSprite;
}
