using UnityEngine.UI;

/// <summary>
/// 숫자 표시 텍스트
/// </summary>
public class DDCountingText : Text
{
}
