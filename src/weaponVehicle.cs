using System.Collections.Generic;

/// <summary>
/// A level's vehicles of one kind: how many in all, how many at the start, the size of each wave,
/// and the metas of the initial and wave vehicles.
/// </summary>
[System.Serializable]
public class weaponVehicle
{
    public int enemiesCount;
    public int initialCount;
    public int[] enemiesInWaveArray;
    public List<EnemyMeta> initialMeta;
    public List<EnemyMeta> wavesMeta;
}
