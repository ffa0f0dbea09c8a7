using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The pool of human enemies, and the running indices of the level's tanks and helicopters.
/// </summary>
public class EnemiesPullingHandling : MonoBehaviour
{
    // Inactive until handed out.
    public List<GameObject> enemies;
    int humveeIndex;
    int heliIndex;

    public GameObject GetAvaiableEnemy()
    {
        foreach (GameObject enemy in enemies)
        {
            if (!enemy.activeSelf)
            {
                enemy.SetActive(true);
                return enemy;
            }
        }
        return null;
    }

    public int GetAvaiableHumvee()
    {
        return humveeIndex++;
    }

    public int GetAvaiableHeliIndex()
    {
        return heliIndex++;
    }
}
