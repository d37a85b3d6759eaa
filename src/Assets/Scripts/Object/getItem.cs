/*
 * Shows the item's image and sets its child trigger's radius to _range. After a one-second delay
 * it moves toward the player whenever followItem reports the player near. Touching the item's own
 * collider adds its name to the inventory and destroys it.
 */
using UnityEngine;

public class getItem : MonoBehaviour
{
    [Tooltip("아이템 정보")]
    public ItemData _data;
    [Tooltip("아이템이 따라오는 속도")]
    public float _followSpeed;
    [Tooltip("아이템 획득 범위")]

    public float _range;
    [Tooltip("따라오고 있는지의 여부")]
    public bool _follow=false;
    [Tooltip("따라오고 있는지의 여부")]
    public bool _setFollow=false;

    GameObject _player;

     


    private void Start()
    {
        _player = GameObject.FindGameObjectWithTag("Player");
        gameObject.transform.GetChild(0).GetComponent<CircleCollider2D>().radius = _range;
        gameObject.GetComponent<SpriteRenderer>().sprite = _data.ItemImage;
        // The delay keeps a newly spawned item still for a second, even if the player is already
        // close.
        Invoke("Follow", 1f);
    }

    void Follow()
    {
        _setFollow = true;
    }

    private void Update()
    {
        if (_follow&&_setFollow)
        {
            transform.position = Vector2.MoveTowards(transform.position, _player.transform.position, _followSpeed * Time.deltaTime);
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            playerGet();
        }
    }

    public void playerGet()
    {
        Inventory.bag.Push(_data.Name);
        Destroy(gameObject);
    }
}
