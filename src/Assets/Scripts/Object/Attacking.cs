/*
 * Relays player contact with this trigger to the parent EnemyAI: entering sets its inRange flag
 * and leaving clears it, which stops chasing and allows attacks.
 */
using UnityEngine;

public class Attacking : MonoBehaviour
{
    EnemyAI ai;
    private void Start()
    {
        ai = gameObject.GetComponentInParent<EnemyAI>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            ai.inRange = true;
        }

    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            ai.inRange = false;
        }
    }

}
