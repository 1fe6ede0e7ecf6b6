using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 다른 앱 목록 (종료 팝업의 교차 홍보)
/// </summary>
public class DDOtherAppsManager : MonoBehaviour
{
    public static DDOtherAppsManager Instance;

    public List<DDOtherAppInfo> OtherAppInfoList;

    private void Awake()
    {
        Instance = this;
    }
}
