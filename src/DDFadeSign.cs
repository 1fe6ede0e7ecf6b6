using System.Collections;
using UnityEngine;

/// <summary>
/// 잠시 보였다가 사라지는 표시 공통 기반
/// </summary>
public class DDFadeSign : MonoBehaviour
{
    /// <summary>
    /// 표시 시간
    /// </summary>
    [SerializeField]
    protected float m_showTime = 1.0f;

    protected void Awake()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 표시 후 사라짐
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);

        StopAllCoroutines();
        StartCoroutine(CoFade());
    }

    private IEnumerator CoFade()
    {
        yield return new WaitForSeconds(m_showTime);

        gameObject.SetActive(false);
    }
}
