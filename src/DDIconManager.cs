/*
 * Holds sprite arrays assigned in the inspector and exposes them to other code through the static
 * Instance set in Awake.
 */
using UnityEngine;

/// <summary>
/// 아이콘 목록
/// </summary>
public class DDIconManager : MonoBehaviour
{
    public static DDIconManager Instance;

    public Sprite[] IconCompanyList;

    public Sprite[] IconCostumeList;

    public Sprite[] IconCyberCafeList;

    public Sprite[] IconGearList;

    public Sprite[] IconGradeList;

    public Sprite[] IconLeagueList;

    private void Awake()
    {
        Instance = this;
    }
}
