using UnityEngine;

/// <summary>
/// 풀에서 꺼내 쓰는 객체 공통 기반 (아이템, 장애물, 이펙트, 텍스트 사인)
/// </summary>
public class DDThing : MonoBehaviour
{
    public GameObject ThisGameObject
    {
        get { return gameObject; }
    }

    /// <summary>
    /// 위치 지정
    /// </summary>
    public DDThing Place(Vector3 position)
    {
        transform.position = position;
        return this;
    }

    /// <summary>
    /// 상태 초기화
    /// </summary>
    public virtual DDThing Reset()
    {
        transform.localScale = Vector3.one;
        return this;
    }

    /// <summary>
    /// 출발 (표시 시작)
    /// </summary>
    public virtual void TakeOff()
    {
        gameObject.SetActive(true);
    }
}
