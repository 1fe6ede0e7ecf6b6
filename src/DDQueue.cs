using System.Collections;

/// <summary>
/// 큐: 중복 확인 시 이미 있는 항목은 맨 뒤로 옮긴다.
/// </summary>
public class DDQueue : ArrayList
{
    private bool m_checkDuplicate;

    public DDQueue(bool checkDuplicate)
    {
        m_checkDuplicate = checkDuplicate;
    }

    public void Enqueue(object obj)
    {
        if (m_checkDuplicate)
        {
            Remove(obj);
        }

        Add(obj);
    }
}
