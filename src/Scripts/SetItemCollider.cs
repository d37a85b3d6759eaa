/*
 * Once col becomes enabled, enables this object's own Collider2D and removes this script. Destroy
 * is deferred, so the line after it still runs.
 */
using UnityEngine;

public class SetItemCollider : MonoBehaviour
{
    public Collider2D col;
    void Update()
    {
        if(col.enabled)
        {
            Destroy(this);
            transform.GetComponent<Collider2D>().enabled = true;
        }
    }
}
