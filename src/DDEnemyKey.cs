/*
 * Key pairing an actor code with a level, compared by value, so two separately built keys with the
 * same pair hit the same hash-table entry.
 */
using System;

[Serializable]
public class DDEnemyKey {
    private ActorCodes m_actorCode;
    private int m_level;

    public DDEnemyKey(ActorCodes actorCode, int level) {
        m_actorCode = actorCode;
        m_level = level;
    }

    public ActorCodes ActorCode {
        get {
            return m_actorCode;
        }
    }

    public int Level {
        get {
            return m_level;
        }
    }

    /// <summary>
    /// Returns false for null or any object that is not a DDEnemyKey.
    /// </summary>
    public override bool Equals (object otherObj) {
        DDEnemyKey other = otherObj as DDEnemyKey;
        
        if (other == null) {
            return false;
        }
                
        return (
            (m_actorCode == other.m_actorCode) && 
            (m_level == other.m_level));
    }

    /// <summary>
    /// XOR hash; equal keys always hash equally, and collisions are resolved by Equals.
    /// </summary>
    public override int GetHashCode() {
        return 
            m_actorCode.GetHashCode() ^
            m_level.GetHashCode();
    }
}
