using UnityEngine;

/// <summary>
/// 이펙트: 출발하면 파티클을 재생하고 수명이 다하면 꺼진다.
/// </summary>
public class DDEffect : DDThing
{
    [SerializeField]
    private ParticleSystem m_particle;

    [SerializeField]
    private float m_lifeTime = 1.0f;

    public override void TakeOff()
    {
        base.TakeOff();

        m_particle.Play();

        Invoke("Hide", m_lifeTime);
    }

    private void Hide()
    {
        gameObject.SetActive(false);
    }
}
