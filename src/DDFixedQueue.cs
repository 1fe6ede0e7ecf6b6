/// <summary>
/// Queue that keeps at most m_maxSize items: its Enqueue drops the entry at index 0 once Count
/// exceeds the cap.
/// </summary>
public class DDFixedQueue : DDQueue {
    
    private int m_maxSize = 5;
    
    public DDFixedQueue(int maxSize, bool checkDuplicate) : base(checkDuplicate) {
        m_maxSize = maxSize;
    }

    public void Enqueue(object obj) {
        base.Enqueue(obj);
        
        if (Count > m_maxSize) {
            RemoveAt(0);
        }
    }
}
