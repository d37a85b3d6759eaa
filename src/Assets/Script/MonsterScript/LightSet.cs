/*
 * Stops monsters following the player while the player stays inside this trigger, and resumes
 * following once the player leaves, through the shared Gamemanager flag.
 */
using UnityEngine;

public class LightSet : MonoBehaviour
{
    void OnTriggerStay2D(Collider2D collision)
    {
        if(collision.CompareTag("Player"))
        {
            if(Gamemanager.instance._followMonster)
            {
                Gamemanager.instance._followMonster = false;
            }
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            Gamemanager.instance._followMonster = true;
        }
    }
}
