/*
 * Drives the on-screen action button. Every frame it places a grid-aligned marker in front of the
 * player while the held item's Type is 10, and tints it red when an Object-layer collider covers
 * that cell. On press it dispatches by item Type. Item data comes from the shared Inventory.bag.
 * The player is found by the "Player" tag in Awake, so it must exist by then. Mark and Shovel
 * compute the same cell, so the highlighted square is the one Shovel tills; change both together.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Tilemaps;

public class Attack_Button : MonoBehaviour
{
    PlayerController player;
    [SerializeField]Tilemap map;
    [SerializeField]TileBase mapSet;
    Image weapon_img;

    SpriteRenderer markRenderer;
    Color markColor;
    [SerializeField]
    GameObject markObject;
    public GameObject tilledGround;

    private void Awake() {
        markRenderer = markObject.GetComponent<SpriteRenderer>();
        // The marker's starting color is cached so Mark can restore it after showing the blocked
        // tint.
        markColor = markRenderer.color;
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        // Assumes the button's first child carries the Image that shows the current weapon.
        weapon_img = this.transform.GetChild(0).gameObject.GetComponent<Image>();
    }

    private void Start() {
        if(player.handItem){
            weapon_img.sprite = Inventory.bag._nowWeaponData.ItemImage;
        }
    }

    private void Update() {
        Mark();
    }

    /// <summary>
    /// Runs every frame from Update. When the selected slot is empty nothing is touched, so the
    /// marker keeps whatever active state it had.
    /// </summary>
    private void Mark(){
        Inventory.bag.ItemUpdate(Inventory.bag._useItemNum);
        if(Inventory.bag._itemName[Inventory.bag._useItemNum] != null){     
            if(Inventory.bag._nowWeaponData.Type == 10){    /* ¼ÎÀ̺긦 µé¾ú´Ù¸é mark ¶ç¿ò*/
                // Ensure the mark object is active
                markObject.SetActive(true);

                // Calculate x position
                float x = Mathf.RoundToInt(Mathf.Abs(player.transform.position.x)) * Mathf.Sign(player.transform.position.x * 10);
                // The magnitude is rounded and the sign reapplied; Mathf.Sign returns 1 for zero.
                // Example: position x -2.6 gives -3, and playerDir.x 1 adds 1, so x is -2.
                x += Mathf.RoundToInt(Mathf.Abs(player.playerDir.x)) * Mathf.Sign(player.playerDir.x * 10);

                // Calculate y position with offset
                float y = Mathf.RoundToInt(Mathf.Abs(player.transform.position.y)) * Mathf.Sign(player.transform.position.y * 10);
                // This -1 and the +1 below cancel. Example: position y 1.4 facing (0, -1) gives 1
                // - 1 - 1 = -1, then +1 puts the cell at y 0.
                y += Mathf.RoundToInt(Mathf.Abs(player.playerDir.y)) * Mathf.Sign(player.playerDir.y * 10) - 1;

                // Apply the calculated position to the mark object
                markObject.transform.position = new Vector2(x, y + 1);  


                int layerMask = 1 << LayerMask.NameToLayer("Object");

                // A zero direction and zero distance make this an overlap test of a 0.5 by 0.5 box
                // centred on the cell.
                if(Physics2D.BoxCast(new Vector2(x, y + 1), new Vector2(0.5f, 0.5f), 0f, Vector2.zero, 0f, layerMask))
                {
                    markRenderer.color = new Color32(255, 0, 0, 105);
                }
                else
                {
                    markRenderer.color = markColor;
                }
            }
            else{
                if(markObject.activeSelf){
                    markObject.SetActive(false);
                }
            }
        }
        
    }

    /// <summary>
    /// Types 0, 10, 4, 5 and 12 return from their own branch. Every other non-empty type, and an
    /// empty slot, falls through to the single player.Attack() call at the end.
    /// </summary>
    public void playerAttack(){
        if(Inventory.bag._itemName[Inventory.bag._useItemNum] != null){     // ¾ÆÀÌÅÛ ±â´É
            if(Inventory.bag._nowWeaponData.Type == 0){ //¹«±â¸¦ µé¾ú´ÂÁö È®ÀÎ. (¹«±â´Â typeÀº 0 ÀÔ´Ï´Ù.)
                player.handItem = false;
                player.Attack();
                return;
            }
            else if(Inventory.bag._nowWeaponData.Type == 10){   //¼ÎÀ̺ê »ç¿ë
                Shovel();
                return;
            }
            else if(Inventory.bag._nowWeaponData.Type == 4){
                player.gameObject.GetComponent<FishingSystem>().Fishing();
                return;
            }
            else if(Inventory.bag._nowWeaponData.Type == 5){   //¿Àºê, ÀοµÈï ¼³Ä¡°¡´ÉÇÑ ¾ÆÀÌÅÛ¿¡ ¸Â´Â type ¹øÈ£´Â 5ÀÔ´Ï´Ù.
                // Installing depends on the placement result ItemInstallation computes each frame:
                // canInstall for type 5, check for type 12.
                if(!player.gameObject.GetComponent<ItemInstallation>().canInstall){
                    return;
                }
                player.gameObject.GetComponent<ItemInstallation>().InstallItem();
                return;
            }
            else if(Inventory.bag._nowWeaponData.Type == 12){   //½ÄÁöÀÚ, µ¶Á×ÀÌ, °¿¾É
                if(!player.gameObject.GetComponent<ItemInstallation>().check){
                    return;
                }
                player.gameObject.GetComponent<ItemInstallation>().InstallItem();
                return;
            }
            else{
                // These types show the item sprite in the player's hand. Types 1, 2 and 3 also
                // retag WeaponImage; any other type keeps the tag from the previous selection.
                player.handItem = true;
                player.sr_Weapon.sprite = Inventory.bag._nowWeaponData.ItemImage;        // ¹«±â ÀÌ¹ÌÁö º¯°æ
                if(Inventory.bag._nowWeaponData.Type == 1){     // ¼Ò¹ÞÀÌ¸é¼­ ¹«±âÀÌ¶ó¸é ÇÜµå¾î¼®ÀÇ notHandItemAttack()°¡ ½ÇÇàµÇÁö ¾Ê°í. handItemAttack() ½ÇÇàµÊ
                player.WeaponImage.tag = "weapon";
                }
                else if(Inventory.bag._nowWeaponData.Type == 2){
                    player.WeaponImage.tag = "axe";
                }
                else if(Inventory.bag._nowWeaponData.Type == 3){
                    player.WeaponImage.tag = "pick";
                }
            }
        }
        else{
            player.handItem = false;    /* ¾ÆÀÌÅÛÀÌ ¾ø´Ù¸é, ÇÜµå¾î¼®Àº false·Î if¹® »ç¿© notHandItemAttack()°¡ ½ÇÇàµÇ¾î µµ·Á³ÖÀ½. ±×·¸°Ô ÇÔÀ¸·Î½á ¾ÆÀÌÅÛÀ» Â¯ ¿Ã¸° ³»¿ëÀ», ¹è ÀÔ·ÂÀ¸·Î ´ÙÀ½ ÇàµøÀ» µµÁß¿¡ ÀÔ·ÂÇÏ´ø³»¿ëÀ» ³¯¸®´Â ° Áö¿ì°í, ÀàÀ» ÈíµéÀ» ¶§ »õ·Î¿î ÇàµøÀ¸·Î ÇØ¼­ÀÇ ÀÔ·ÂÀÌ ½ÃÀÛµÉ ¼ö ÀÖµµ·Ï ÇÔ*/
        }
        player.Attack();
    }

    /// <summary>
    /// Uses the same cell maths as Mark. If an Object-layer collider covers the cell, nothing
    /// happens, not even the attack. Otherwise it spawns tilledGround, sets the tile, records the
    /// cell in Gamemanager.groundPos and attacks.
    /// </summary>
    private void Shovel(){
        player.handItem = true;
            player.WeaponImage.tag = "Untagged";

            float x = Mathf.RoundToInt(Mathf.Abs(player.transform.position.x)) * Mathf.Sign(player.transform.position.x * 10);
            x += Mathf.RoundToInt(Mathf.Abs(player.playerDir.x)) * Mathf.Sign(player.playerDir.x * 10);
            
            float y = Mathf.RoundToInt(Mathf.Abs(player.transform.position.y)) * Mathf.Sign(player.transform.position.y * 10);
            y += Mathf.RoundToInt(Mathf.Abs(player.playerDir.y)) * Mathf.Sign(player.playerDir.y * 10) - 1;

            // The rounded world point is converted to the tilemap cell that contains it.
            Vector3Int setMap = map.WorldToCell(new Vector3(x , y + 1));

            int layerMask = 1 << LayerMask.NameToLayer("Object");

            if(!Physics2D.BoxCast(new Vector2(x, y + 1), new Vector2(0.5f, 0.5f), 0f, Vector2.zero, 0f, layerMask))
            {
                Instantiate(tilledGround).transform.position = new Vector2(x, y + 1);
                map.SetTile(setMap, mapSet);
                Gamemanager.instance.groundPos.Add(new Vector2(x, y + 1));
                player.Attack();
            }
    }
}
