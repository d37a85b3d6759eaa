/*
 * Switches an enemy's AI and its light on while a collider on the OcclusionCulling layer overlaps
 * this trigger, and off when that collider leaves.
 */
using UnityEngine;

public class MonsterOFF : MonoBehaviour
{
    [SerializeField]
    private EnemyAI enemy;
    [SerializeField]
    private GameObject light;
    void OnTriggerEnter2D(Collider2D collision)
    {
        // The layer index is looked up by name on every trigger event.
        if(collision.gameObject.layer ==LayerMask.NameToLayer("OcclusionCulling"))
        {
            enemy.enabled = true;
            light.SetActive(true);
        }
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("OcclusionCulling"))
        {
            enemy.enabled = false;
            light.SetActive(false);
        }
    }
}
