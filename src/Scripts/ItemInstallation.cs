/*
 * Previews and places installable objects in front of the player. Awake indexes every prefab under
 * the "4.SetObject" Resources folder by name. Each frame, for a selected item of type 5 or 12,
 * SetItem keeps a preview two units along playerDir and tints it green or red. Type 5 needs space
 * with no Object-layer collider and sets canInstall; type 12 needs a collider tagged "farming" and
 * sets check. Attack_Button reads those flags before calling InstallItem, which finalises the
 * preview and spends one from the stack.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ItemInstallation : MonoBehaviour
{
    Dictionary<string, GameObject> _object = new Dictionary<string, GameObject>();

    [SerializeField]
    GameObject installItem;
    [SerializeField]
    GameObject item;
    string itemName;
    [SerializeField]
    Transform itemPoint;
    Vector2 itemPos;
    Color redColor;
    Color greenColor;
    Color originColor;
    public bool canInstall = false;
    public bool check = false;
    bool installed = false;

    [SerializeField]
    List<GameObject> installItems;

    private void Awake() {
        GameObject[] prefab = Resources.LoadAll<GameObject>("4.SetObject");
        for (int i = 0; i < prefab.Length; i++)
        {
            // Dictionary.Add throws if two prefabs share a name.
            _object.Add(prefab[i].name, prefab[i]);
        }
    }

    private void Start() {
        redColor = new Color(1f, 0f, 0f, 0.5f);
        greenColor = new Color(0f, 1f, 0f, 0.5f);
        originColor = GetComponentInChildren<SpriteRenderer>().color;
        
    }

    private void Update() {
        if(Inventory.bag._itemName[Inventory.bag._useItemNum] != null){     
            SetItem();
        }
    }

    private void SetItem()
    {
        //설치가능한 아이템이면 아이템의 이름을 가져옴
        if (Inventory.bag._nowWeaponData.Type == 5 || Inventory.bag._nowWeaponData.Type == 12)
        {
            itemName = Inventory.bag._nowWeaponData.ItemSpriteName;
            // An unknown sprite name leaves installItem on the previous prefab.
            if (_object.ContainsKey(itemName))
            {
                installItem = _object[itemName];
            }
        }
        //설치가능한 아이템이 아니면 null 처리
        else
        {
            installItem = null;
        }
        //이전 아이템과 다른 아이템일 경우 기존 아이템 삭제 처리
        if (item != installItem)
        {
            Destroy(item);
            item = null;
        }
        //선택된 아이템이 있으면 해당 아이템 위험에 생성
        if (!item && installItem)
        {
            //아이템 설치
            item = Instantiate(installItem, itemPoint.position, Quaternion.identity);
            installed = false;
            // With its collider off, the preview cannot be found by its own placement BoxCast.
            item.GetComponent<Collider2D>().enabled = false;
            
        }
        if (Inventory.bag._nowWeaponData.Type == 5)
        {
            Item1();
        }
        else if(Inventory.bag._nowWeaponData.Type == 12)
        {
            Item2();
        }
        
    }

    private void Item1()
    {
        // Both flags are cleared first, so a result left by the other item type never carries
        // over.
        canInstall = false;
        check = false;
        itemPos = this.GetComponent<PlayerController>().playerDir;
        
        ChangeItemPos(); //플레이어와 가까운 곳 (위치변경)

        int layerMask = 1 << LayerMask.NameToLayer("Object");
        // The box is half the preview's scale and centred on it; zero direction and distance make
        // it an overlap test.
        RaycastHit2D hit = Physics2D.BoxCast(item.transform.position, item.transform.localScale / 2, 0, Vector2.zero, 0, layerMask);
        
        if(hit.collider == null)
        {
            canInstall = true;
            ChangeColor(greenColor);
        }
        else
        {
            canInstall = false;
            ChangeColor(redColor);
        }

    }

    private void Item2()
    {
        canInstall = false;
        check = false;
        itemPos = this.GetComponent<PlayerController>().playerDir;

        ChangeItemPos(); //플레이어와 가까운 곳 (위치변경)

        int layerMask = 1 << LayerMask.NameToLayer("Object");
        RaycastHit2D hit = Physics2D.BoxCast(item.transform.position, item.transform.localScale / 2, 0, Vector2.zero, 0, layerMask);
        if(hit.collider != null)
        {
            if(hit.collider.CompareTag("farming"))
            {
                check = true;
                ChangeColor(greenColor);
            }
            else if(!hit.collider.CompareTag("farming"))
            {
                check = false;
                ChangeColor(redColor);
            }
        }
        else
        {
            check = false;
            ChangeColor(redColor);
        }

        
    }

    private void ChangeItemPos()
    {
        // installed is set by InstallItem and cleared when a new preview spawns.
        if(installed)
        {
            return;
        }

        // Example: playerDir (0, -1) puts itemPoint at local (0, -2).
        itemPos *=2f;
        itemPoint.localPosition = itemPos;          //위치 바뀐후 설치하려고 하면 바뀐위치에 설치되어 문제가 생김
        item.transform.position = itemPoint.position;
    }

    public void InstallItem()
    {
        // The collider is enabled before either branch runs, so the placed object collides from
        // now on.
        item.GetComponent<Collider2D>().enabled = true;
        if(canInstall)
        {
            // Only type-5 objects move to the Object layer. That makes them block later type-5
            // placements and Shovel.
            item.layer = LayerMask.NameToLayer("Object");
            installItems.Add(item);
            ChangeColor(originColor);
            installed = true;
            canInstall = false;
            installItem = null;
            // Clearing both references leaves the object to installItems, so the next SetItem
            // spawns a fresh preview.
            item = null;
        }
        else if(check)
        {
            installItems.Add(item);
            ChangeColor(originColor);
            installed = true;
            check = false;
            installItem = null;
            item = null;
        }
        //설치 후 갯수 감소처리
        Inventory.bag.information[Inventory.bag._useItemNum].Nesting -= 1;
        //0개가 되었으면 데이터 삭제
        if (Inventory.bag.information[Inventory.bag._useItemNum].Nesting <= 0)
        {
            // The stack count drops by one on every call, and at zero the slot is emptied.
            Inventory.bag.information[Inventory.bag._useItemNum].Durability = 0;
            Inventory.bag.information[Inventory.bag._useItemNum].Nesting = 0;
            Inventory.bag._itemName[Inventory.bag._useItemNum] = null;
        }
    }

    private void ChangeColor(Color color)
    {
        item.GetComponent<SpriteRenderer>().color = color;
    }



}
