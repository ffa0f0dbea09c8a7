// Stand-in for the standard asset's MouseLook, which GamePlayUiController names and nobody calls.
using UnityEngine;

public class MouseLook : MonoBehaviour
{
}
