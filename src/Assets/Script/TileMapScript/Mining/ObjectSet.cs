/*
 * Drives one mineable map object. Start draws it from the ObjectState held in _object, which must
 * be assigned before Start runs. Hits from colliders tagged with the object's type or "hand" lower
 * its hp, and at zero hp it spawns its drops and destroys itself. Whenever it is removed this way,
 * the spawner's counter for its type (pick, axe or weapon) is lowered.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ObjectSet : MonoBehaviour
{
    public ObjectState _object { get; set; }
    private int hp;
    [SerializeField]
    private SpriteRenderer big_UP;
    [SerializeField]
    private SpriteRenderer big_Down;
    [SerializeField]
    private SpriteRenderer small;
    [SerializeField]
    private GameObject canvas;
    [SerializeField]
    private GameObject _damageMsg;
    [SerializeField]
    private GameObject _attack;
    [SerializeField]
    private Transform SpriteSet;
    [SerializeField]
    private Slider hpSlider;
    [SerializeField]
    private Text ObjectName;
    public SpawnObject script;

    [SerializeField]
    private GameObject dropItem;

    void Start()
    {
        hp = _object.hp;
        // Big objects use two stacked sprites, image for the upper part and image2 for the lower.
        if(_object.size.Equals("Big"))
        {
            big_Down.gameObject.SetActive(true);
            big_UP.gameObject.SetActive(true);
            big_Down.sprite = _object.image2;
            big_UP.sprite = _object.image;
        }
        else
        {
            small.gameObject.SetActive(true);
            small.sprite = _object.image;
        }
        hpSlider.value = 1;
        ObjectName.text = _object.name;
        // The name and hp bar stay hidden until the first hit.
        canvas.SetActive(false);
    }

    /// <summary>
    /// Touching another object tagged Object removes this one and releases its spawn count, just as
    /// breaking it would.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.CompareTag("Object"))
        {
            if (_object.type == "pick")
            {
                script.pickCnt--;
            }
            else if (_object.type == "axe")
            {
                script.axeCnt--;
            }
            else if (_object.type == "weapon")
            {
                script.allCnt--;
            }
            Destroy(this.gameObject);
        }
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        // Sprites are shown only while inside an OcclusionCulling-layer trigger and are hidden
        // again on exit.
        if(collision.gameObject.layer == LayerMask.NameToLayer("OcclusionCulling"))
        {
            SpriteSet.gameObject.SetActive(true);
        }
        if (collision.CompareTag(_object.type) || collision.CompareTag("hand"))
        {
            if(collision.CompareTag("axe"))
            {
                SoundManager.instance.SePlay("attack");
            }
            else if(collision.CompareTag("pick"))
            {
                SoundManager.instance.SePlay("stone (1)");
            }
            StartCoroutine(move());
            int atk;
            // A tool hit adds the ATK of the item in the selected inventory slot to the player's
            // attack; a bare hand uses the player's attack alone.
            if(!collision.CompareTag("hand"))
            {
                atk = Gamemanager.instance._playerAtk + Inventory.bag._itemData[Inventory.bag._itemName[Inventory.bag._useItemNum]].ATK;
            }
            else
            {
                atk =Gamemanager.instance._playerAtk;
            }
            canvas.SetActive(true);
            hp -= atk;
            GameObject dum = Instantiate(_damageMsg);
            dum.GetComponent<DamageMsg>()._Damage(atk);
            dum.transform.position = transform.position;
            GameObject atkMsg = Instantiate(_attack);
            atkMsg.transform.position = transform.position;
            Destroy(atkMsg, 1f);
            if (hp<=0)
            {
                SoundManager.instance.SePlay("stone (2)");
                if (_object.type == "pick")
                {
                    script.pickCnt--;
                }
                else if(_object.type == "axe")
                {
                    script.axeCnt--;
                }
                else if(_object.type == "weapon")
                {
                    script.allCnt--;
                }
                // Destroy takes effect at the end of the frame, so the drop loop below still runs
                // and reads this object's position.
                Destroy(this.gameObject);
                for(int i=0; i< _object.dropCount; i++)
                {
                    GameObject dum2 = Instantiate(dropItem);
                    dum2.transform.position=transform.position;
                    dum2.GetComponent<getItem>()._data = Inventory.bag._itemData[_object.drop];
                }
            }
            // Fraction of hp left, e.g. 30 of 100 gives 0.3.
            hpSlider.value = (float)hp / _object.hp;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("OcclusionCulling"))
        {
            SpriteSet.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Shakes the sprites up-right, back, down-left and back in 0.05 s steps, ending where they
    /// began.
    /// </summary>
    IEnumerator move()
    {
        SpriteSet.position = new Vector2(SpriteSet.position.x + 0.05f, SpriteSet.position.y + 0.05f);
        yield return new WaitForSeconds(0.05f);
        SpriteSet.position = new Vector2(SpriteSet.position.x - 0.05f, SpriteSet.position.y - 0.05f);
        yield return new WaitForSeconds(0.05f);
        SpriteSet.position = new Vector2(SpriteSet.position.x - 0.05f, SpriteSet.position.y - 0.05f);
        yield return new WaitForSeconds(0.05f);
        SpriteSet.position = new Vector2(SpriteSet.position.x + 0.05f, SpriteSet.position.y + 0.05f);
    }
}
