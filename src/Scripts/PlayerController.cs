/*
 * Moves the player along a given direction, feeds direction, speed and held-item state into the
 * player animator, and starts bare-hand or weapon attacks. Attack timing rests on _delayTime:
 * Update adds frame time to it, the four attack start/end methods reset it to zero, and Attack
 * acts only once it reaches _attackSpeed. Those methods also set nowAttack, which blocks Move, and
 * switch the hand or weapon collider on or off. Awake finds child objects by index; Start then
 * fetches their components and runs both end methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    private GameObject PlayerImage;         
    [SerializeField]GameObject WeaponImageSet;  
    public GameObject WeaponImage {get;set;}  

    private GameObject HandOBJ;       

    private float _speed = 5f;
    private float _delayTime;
    private float _attackSpeed = 0.75f;

    public bool handItem;
    private bool first;
    private bool nowAttack;

    [HideInInspector]
    public Animator anim_Player;
    private Animator anim_Weapon;

    private PolygonCollider2D pc_Weapon;

    private  Animator anim_Hand;

    private BoxCollider2D bc_Hand;

    public SpriteRenderer sr_Weapon {get;set;}

    public Vector2 playerDir;

    private void Awake() {
        PlayerImage = transform.GetChild(0).gameObject;     
        // Found by position: the first child of PlayerImage's first child, so reordering the
        // hierarchy picks up the wrong object.
        WeaponImage = PlayerImage.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject;
        // The hand is the first child of PlayerImage's second child.
        HandOBJ = PlayerImage.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject;
    }

    private void Start() {
        StartSet();
        // Both end methods need the components from StartSet. Calling them here starts the game
        // with the hand and weapon objects hidden, their colliders off and the weapon sprite
        // cleared.
        weaponAttackEnd();    // ±³¼ö´ÔÀº StartSet()¸¸ ½ÃÀÛÇÔ. µû·Î ÇÔ¼ö µÎ°³ ´õ »Ñ¾îÁÖ¾ú´Ù. ¸ÞÀεé°í ½ÇÇà ÇÑ¹ø. ¸ÞÀεé°í ¾È´©¸£°í ¾îÅÃ ÈÄ Å©·¹Á§ ¹«±â ¹Ù²Ü¶§ ÀÚµ¿ ½ÇÇà
        attackEnd();
    }

    private void StartSet(){
        anim_Player = PlayerImage.GetComponent<Animator>();
        anim_Weapon = WeaponImage.GetComponent<Animator>();
        anim_Hand = HandOBJ.GetComponent<Animator>();   
        // The sprite comes from the separately assigned WeaponImageSet, not from WeaponImage.
        sr_Weapon = WeaponImageSet.GetComponent<SpriteRenderer>();  
        pc_Weapon = WeaponImage.GetComponent<PolygonCollider2D>();  
        bc_Hand = HandOBJ.GetComponent<BoxCollider2D>();
    }

    private void Update() {
        anim_Player.SetBool("handItem", handItem);
        // At 60 frames per second, about 45 frames after a reset this reaches the 0.75 needed to
        // attack.
        _delayTime += Time.deltaTime;            /** ½ÇÇà°£°Ý */
    }

    public void Move(Vector2 _dir){
        // Expects a FishingSystem on this same object.
        if(GetComponent<FishingSystem>().isFishing)
        {
            return;
        }
        if(!nowAttack){
            playerDir = _dir;
            anim_Player.SetFloat("xDir", playerDir.x);    // £Ûeß±æ
            anim_Player.SetFloat("yDir", playerDir.y);    // £Û³ëß±æ (Ã³À½ ¹Ù¶óº¸´Â ¹æÇâ)
            // For example, (0.6, 0.8) sums to 1.4 and clamps to 1, while (0, 0) gives 0.
            anim_Player.SetFloat("Speed", Mathf.Clamp01(Mathf.Abs(_dir.x) + Mathf.Abs(_dir.y)));    /** ÇÜµå¾î¼®ÀÇ isMove Boolean¿¡ Á¢±ÙÇÏ°íÀÚ Ãß°¡ÇÔ*/
            gameObject.transform.position += _speed * Time.deltaTime * (Vector3)_dir;
        }
        
    }

    public void Attack(){
        // Attack does not reset _delayTime itself; the reset happens only when a start or end
        // method runs.
        if(_delayTime >= _attackSpeed){
            if(handItem){       // ¹«±â¸¦ µé°í ÀÖÀ»¶§
                // Durability drops before the swing animation starts.
                Inventory.bag._DecreaseDurability();    /* ÆÄ±«ÇàÀ§ È£Ãâ*/
                handItemAttack();
            }
            else if(!handItem){ // ¸Ç¼ÕÀº?
                notHandItemAttack();
            }
        }
    }

    private void handItemAttack(){      
        // Types 1 to 3 play "Sword" and type 10 plays "shovel". Any other type plays no sound, but
        // the animation still runs.
        if(Inventory.bag._nowWeaponData.Type == 1){
            SoundManager.instance.SePlay("Sword");
        }
        else if(Inventory.bag._nowWeaponData.Type == 2){
            SoundManager.instance.SePlay("Sword");
        }
        else if(Inventory.bag._nowWeaponData.Type == 3){
            SoundManager.instance.SePlay("Sword");
        }
        
        if(Inventory.bag._nowWeaponData.Type == 10){
            SoundManager.instance.SePlay("shovel");
        }
        // Shows the weapon again after weaponAttackEnd hid it.
        WeaponImage.SetActive(true);    // ¹«±â È°¼º
        anim_Weapon.SetFloat("xDir", playerDir.x);  // ÇÃ·¹ÀÌ¾î°¡ º¸´Â ¹æÇâÀ¸·Î ¹«±â ¹æÇâ º¯°æ
        anim_Weapon.SetFloat("yDir", playerDir.y);
        anim_Weapon.SetTrigger("isAttack"); // ³ú±â Á¢±Ù
        anim_Player.SetTrigger("isAttack");
    }

    private void notHandItemAttack(){
         HandOBJ.SetActive(true);   
        // Flipping this on every bare-hand attack makes FirstAttack alternate between true and
        // false.
        first = !first;
        anim_Hand.SetFloat("xDir", playerDir.x);
        anim_Hand.SetFloat("yDir", playerDir.y);
        anim_Player.SetBool("FirstAttack", first);
        anim_Player.SetTrigger("isAttack");
        anim_Hand.SetTrigger("isAttack");
    }
    public void attackStart(){      // AnimMethodÀÇ ½ÃÀÛÇÔ¼ö
        _delayTime = 0f;
        // While this stays true, Move ignores input, until an end method clears it.
        nowAttack = true;
        bc_Hand.enabled = true;
    }

    public void attackEnd(){        // AnimMethod ³¡ÇÔ¼ö
        _delayTime = 0f;
        nowAttack = false;
        // Hides the hand object; notHandItemAttack shows it again.
        bc_Hand.gameObject.SetActive(false);
        bc_Hand.enabled = false;
    }

    public void weaponAttackStart(){      // AnimMethodÀÇ ÇÔ¼ö
        _delayTime = 0f;
        nowAttack = true;
        pc_Weapon.enabled = true;
    }

    public void weaponAttackEnd(){      // AnimMethod ³¡ÇÔ¼ö
        _delayTime = 0f;
        nowAttack = false;
        pc_Weapon.gameObject.SetActive(false);
        sr_Weapon.sprite = null;
        pc_Weapon.enabled = false;
    }
    public void getDamage(int _atk){
        Debug.Log("getDamage");
        // Damage is only passed on to Gamemanager; it is not applied here.
        Gamemanager.instance.PlayerDamage(_atk);
    }
}
