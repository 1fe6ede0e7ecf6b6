/*
 * A DDThing that carries an obstacle code assigned in the inspector, which other code can read but
 * not set.
 */
using UnityEngine;

/// <summary>
/// 장애물
/// </summary>
public class DDObstacle : DDThing
{
    [SerializeField]
    private ObstacleCodes m_obstacleCode;

    public ObstacleCodes ObstacleCode
    {
        get { return m_obstacleCode; }
    }
}
