/*
 * Marks a home point whose circle radius is _range. When a collider with the enemy's tag leaves
 * it, the enemy's BackPoint coroutine walks it back here.
 */
using UnityEngine;

public class EnemyPoint : MonoBehaviour
{
    [Tooltip("제자리로 돌아갈 오브젝트")]
    public GameObject _enemyOBJ;
    [Tooltip("제자리로 돌아가기전 움직일 수 있는 최대 범위")]
    public float _range;

    private void Awake()
    {
        gameObject.GetComponent<CircleCollider2D>().radius = _range;
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag(_enemyOBJ.tag))
        {
            StartCoroutine(_enemyOBJ.GetComponent<BackPoint>().BackToPoint(gameObject));
        }
    }
}
