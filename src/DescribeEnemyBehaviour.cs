/*
 * Marks an enemy as alerted when AlertEnemy is called.
 */
using UnityEngine;

public class DescribeEnemyBehaviour : MonoBehaviour
{
    public bool isAlerted;

    public void AlertEnemy()
    {
        isAlerted = true;
    }
}
