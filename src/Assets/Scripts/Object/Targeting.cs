/*
 * Sets the parent EnemyAI's follow flag while the player is inside this trigger and clears it on
 * exit, which starts and stops chasing.
 */
using UnityEngine;

public class Targeting : MonoBehaviour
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
            ai.follow = true;
        }

    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            ai.follow = false;
        }
    }
}
