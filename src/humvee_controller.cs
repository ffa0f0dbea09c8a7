using UnityEngine;

public class humvee_controller : MonoBehaviour
{
    // The wave slot that LevelOrganiser.FreeIndex frees when this tank is destroyed.
    public int index;
}
