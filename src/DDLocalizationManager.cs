using System.Collections;
using UnityEngine;

/// <summary>
/// 로컬라이제이션: 처음 사용할 때 텍스트 표를 리소스에서 읽는다. 없는 키는 키 그대로 돌려준다.
/// </summary>
public static class DDLocalizationManager
{
    private const string m_textDataPath = "Data/localization";

    private static Hashtable m_textTable;

    public static string GetText(string key)
    {
        if (m_textTable == null)
        {
            TextAsset textAsset = (TextAsset)Resources.Load(m_textDataPath);
            m_textTable = (textAsset == null ? null : DDMiniJSON.JsonDecode(textAsset.text) as Hashtable) ?? new Hashtable();
        }

        object text = m_textTable[key];
        return text == null ? key : text.ToString();
    }
}
