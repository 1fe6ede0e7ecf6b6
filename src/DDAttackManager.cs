using UnityEngine;

// 공격마다 고유한 공격 ID 를 생성합니다.
public class DDAttackManager
{
    protected static int m_attackId;

    public static int GenerateAttackId()
    {
        m_attackId++;

        return m_attackId;
    }
}
