/*
 * Fires bullets from the chosen barrel or rockets from the launcher, each spawned at the muzzle's
 * pose and sent toward aimPoint's position at that moment. ChangeWeapon flips currentGun between
 * the two guns, shows only the matching model and passes the UI 1 for MG and 0 for RL.
 */
using UnityEngine;

public class WeaponController : MonoBehaviour
{
    public GameObject mgModel;
    public GameObject rlModel;
    public Transform leftBarrel;
    public Transform rightBarrel;
    public Transform launcher;
    public GameObject bullet;
    public GameObject rocket;
    public Transform aimPoint;
    public Guns currentGun;

    public void ShootFromMG(bool isLeft)
    {
        Shoot(bullet, isLeft ? leftBarrel : rightBarrel);
    }

    public void LaunchWeapon()
    {
        Shoot(rocket, launcher);
    }

    void Shoot(GameObject shot, Transform muzzle)
    {
        GameObject shotObj = Instantiate(shot, muzzle.position, muzzle.rotation) as GameObject;
        // The shot prefab needs a bulletNormal; its target is fixed at spawn.
        shotObj.GetComponent<bulletNormal>().target = aimPoint.position;
    }

    public void ChangeWeapon()
    {
        currentGun = currentGun == Guns.MG ? Guns.RL : Guns.MG;
        mgModel.SetActive(currentGun == Guns.MG);
        rlModel.SetActive(currentGun == Guns.RL);
        GameController.Instance.uiController.ChangeBtnSprite(currentGun == Guns.MG ? 1 : 0);
    }
}
