/*
 * Holds the player's damage and armour points; a medic kit clears damage and reports it to the
 * gameplay UI, and firing toggles the camera's isFiring flag.
 */
using UnityEngine;

public class player_damage_controller : MonoBehaviour
{
    public int overall_damage;
    public int armourPoints;
    public Animator cameraAnimator;

    public void use_medic_kit()
    {
        overall_damage = 0;
        GameController.Instance.uiController.health_changes(overall_damage);
    }

    public void ArmourPurchased(int points)
    {
        armourPoints = points;
    }

    public void PlayCameraAnimation(bool play)
    {
        cameraAnimator.SetBool("isFiring", play);
    }
}
