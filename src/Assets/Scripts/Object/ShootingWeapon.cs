/*
 * Launches a projectile at the player once, using the attack and speed its spawner set. It damages
 * the player and removes itself on contact, or is removed after 8 seconds.
 */
using UnityEngine;

public class ShootingWeapon : MonoBehaviour
{
    [HideInInspector]
    public int _atk;
    [HideInInspector]
    public float _speed;
    Transform player;
    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        float _x = transform.position.x - player.position.x;
        float _y = transform.position.y - player.position.y;
        // The vector points from player to projectile, so the negated impulse below flies it
        // toward the player; e.g. at (0,2) with the player at the origin, the push is (0,-_speed).
        Vector2 _dir = new Vector2(_x, _y).normalized;


        float angle = Mathf.Atan2(_dir.y, _dir.x) * Mathf.Rad2Deg;	
        transform.rotation = Quaternion.AngleAxis (angle, Vector3.forward); 
        Destroy(gameObject, 8);
        gameObject.GetComponent<Rigidbody2D>().AddForce(_dir * -(_speed), ForceMode2D.Impulse);
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            collision.gameObject.GetComponent<PlayerController>().getDamage(_atk);
            Destroy(gameObject);
        }
    }
}
