/*
 * Moves a bullet each frame toward an assigned target point and deactivates it when it hits
 * anything.
 */
using UnityEngine;

public class bulletNormal : MonoBehaviour
{
    private Vector3 initialVelocity;
    public Rigidbody rig;

    [HideInInspector]
    public Vector3 target;

    public float MuzzleVelocity=200;
    public float LifeTime=2;
    public float Damage=5;
    public float damage=2;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // A target of exactly Vector3.zero counts as unset, so the bullet stays still until one is
        // assigned.
        if (target != Vector3.zero)
        {
            // MoveTowards advances at most 100 units per second and stops exactly on the target.
            if (transform.position != target)
                transform.position = Vector3.MoveTowards(transform.position, target, 100 * Time.deltaTime);
        }
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Player")
        {
        }
        // Runs on every collision, whatever the tag.
        gameObject.SetActive(false);
    }

}
