using UnityEngine;

/// <summary>
/// One enemy to spawn: where it starts, what it is made from and the path it drives.
/// </summary>
[System.Serializable]
public class EnemyMeta
{
    public Transform enemyTransform;
    public GameObject prefab;
    public SWS.PathManager path;
    public float speed;

    public void CopyCOnstructor(EnemyMeta other)
    {
        enemyTransform = other.enemyTransform;
        prefab = other.prefab;
        path = other.path;
        speed = other.speed;
    }
}
