using UnityEngine;

public class heli_controller : MonoBehaviour
{
    // The wave slot that LevelOrganiser.FreeIndex frees when this helicopter is destroyed.
    public int index;
}
