/*
 * Keeps the parent getItem's _follow flag true while the player overlaps this trigger, setting it
 * again every physics step, and false after the player leaves; the item moves only once getItem's
 * own delay also allows it.
 */
using UnityEngine;

public class followItem : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            gameObject.GetComponentInParent<getItem>()._follow = true;
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            gameObject.GetComponentInParent<getItem>()._follow = true;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            gameObject.GetComponentInParent<getItem>()._follow = false;
        }
    }
}
