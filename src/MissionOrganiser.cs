using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Inspector-held list of one mission's levels; it has no behaviour of its own.
/// </summary>
public class MissionOrganiser : MonoBehaviour
{
    public List<LevelOrganiser> levelsArray;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
