/*
 * Relays player contact with this trigger to the parent BossAI's inRange flag, which makes the
 * boss stop moving while its pattern timer keeps running.
 */
using UnityEngine;

public class BossPattern : MonoBehaviour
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
