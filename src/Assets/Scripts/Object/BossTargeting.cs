/*
 * Sets the parent BossAI's follow flag while the player is inside this trigger, and refreshes the
 * boss's health slider on entry, so chasing starts there.
 */
using UnityEngine;

public class BossTargeting : MonoBehaviour
{
    BossAI ai;
    private void Start()
    {
        ai = gameObject.GetComponentInParent<BossAI>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            ai.follow = true;
            ai.updateCanvas();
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
