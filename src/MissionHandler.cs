using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Inspector-held list of the game's missions; it has no behaviour of its own.
/// </summary>
public class MissionHandler : MonoBehaviour
{
    public List<MissionOrganiser> missionArray;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
