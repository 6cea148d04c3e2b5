/*
 * Moves this projectile forward every physics step and, when its trigger touches an object tagged
 * "Player" or "Friend", spawns a one-second impact effect, damages that object through its
 * Player3D or Enemy3D component, and destroys itself; other tags pass through untouched.
 */
using UnityEngine;

public class BulletEnemy : MonoBehaviour
{
    Rigidbody rb;
    public int Damage = 10;
    public float speed = 10.0f;
    public GameObject impactEffect;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    /// <summary>
    /// Speed is in units per second, so at the default fixed step of 0.02 s a speed of 10 moves it
    /// 0.2 units along its own forward axis.
    /// </summary>
    void FixedUpdate()
    {
        // mover el bullet
        rb.transform.Translate(Vector3.forward * Time.fixedDeltaTime * speed);
    }

    private void OnTriggerEnter(Collider other)
    {
        switch(other.gameObject.tag)
        {
            case "Player":
                GameObject playerImpact = Instantiate(impactEffect, transform.position, Quaternion.identity);
                other.gameObject.GetComponent<Player3D>().TakeDamage(Damage);
                Destroy(playerImpact, 1.0f);
                Destroy(gameObject);
                break;

            case "Friend":
                GameObject friendImpact = Instantiate(impactEffect, transform.position, Quaternion.identity);
                other.gameObject.GetComponent<Enemy3D>().TakeDamage(Damage);
                Destroy(friendImpact, 1.0f);
                Destroy(gameObject);
                break;

        }
    }
}
