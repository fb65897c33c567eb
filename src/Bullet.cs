using UnityEngine;


//Class description
// Damages what it hits and destroys itself
public class Bullet : MonoBehaviour
{
    public Bullet()
    {

    }

    /// <summary>
    /// Only objects with a Health component take the 10 damage, but the bullet is destroyed on any
    /// hit.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        GameObject other = collision.gameObject;
        Health health = other.GetComponent<Health>();
        if (health != null)
        {
            health.TakeDamage(10);
        }
        Destroy(this.gameObject);
    }
}
