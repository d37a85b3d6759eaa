/*
 * Keeps a fixed set of item slots as parallel arrays indexed by slot number. _itemName holds each
 * slot's item key, information holds its stack count (Nesting) and the summed durability of that
 * stack, and the UI arrays hold the slot's widgets. Item definitions are read once from a CSV text
 * resource into _itemData, and every slot operation looks items up there by name. The Push, Pop,
 * _DecreaseDurability and slot-move paths each change the arrays and then call ItemUpdate, which
 * redraws a slot and refreshes _nowWeaponData from the slot picked by _useItemNum. The first
 * instance is kept across scene loads and is reached through the static bag field.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public class Inventory : MonoBehaviour
{
    [SerializeField]
    [Header("슬롯이 비어있을때 이미지")]
    private Sprite nullImage;

    [Header("저장된 아이템 데이터")]
    public Dictionary<string, ItemData> _itemData= new Dictionary<string, ItemData>();

    /// <summary>
    /// Its length fixes the number of slots, and every loop over slots runs up to
    /// findObject.Length.
    /// </summary>
    [SerializeField]
    [Header("아이템 슬롯들")]
    private GameObject[] findObject;
    [SerializeField]
    [Header("중첩 갯수 텍스트")]
    private Text[] nestingText;
    [SerializeField]
    [Header("아이템 이미지")]
    private Image[] mainImage;
    [SerializeField]
    [Header("내구도 슬라이더")]
    private Slider[] durabilitySlider;

    [SerializeField]
    [Header("내구도 슬라이더 오브젝트")]
    private GameObject[] durabilitySliderObject;
    [Header("아이템 정보")]
    public Information[] information;

    private GameObject player;

    public static Inventory bag;
    /// <summary>
    /// Starts true so that the toggle made in Awake leaves the inventory panel hidden.
    /// </summary>
    private bool _inventoryOnCheck = true;

    [SerializeField]
    private GameObject _inventory;
    [SerializeField]
    private GameObject dropItem;

    /// <summary>
    /// Index of the selected slot; ItemQuick.Change writes it, and both durability loss and the
    /// current weapon data follow it.
    /// </summary>
    public int _useItemNum { get; set; }

    public ItemData _nowWeaponData { get; set; }
    public string[] _itemName { get; set; }
    /// <summary>
    /// Source slot for the next ItemChange call; only the setter is public, so it must be set
    /// before that call.
    /// </summary>
    public int itemCodeSet { private get; set; }

    private void Awake()
    {
        // The first instance becomes the shared one and survives scene changes; later copies
        // destroy their own object.
        if(bag == null)
        {
            bag = this;
            DontDestroyOnLoad(gameObject);
        }
        else if(bag !=this)
        {
            Destroy(this.gameObject);
        }
        // Order matters: UI sizes the slot arrays before any ItemUpdate runs, and the final toggle
        // hides the panel.
        UI();
        DataLoad();
        inventoryOff();
    }

    private void UI()
    {
        player = GameObject.FindWithTag("Player");
        findObject = GameObject.FindGameObjectsWithTag("InventoryBox");
        //플레이어 Ui의 갯수를 세서 배열에 지정
        nestingText = new Text[findObject.Length];
        mainImage = new Image[findObject.Length];
        durabilitySlider = new Slider[findObject.Length];
        _itemName = new string[findObject.Length];
        information = new Information[findObject.Length];
        durabilitySliderObject = new GameObject[findObject.Length];

        ItemObjectSet slotParent;
        // Slots are placed by each ItemObjectSet's own Count rather than by search order, so the
        // Count values must cover 0 to slot count minus one with no repeats.
        foreach (GameObject obj in findObject)
        {
            slotParent = obj.GetComponent<ItemObjectSet>();
            nestingText[slotParent.Count] = slotParent.NestingText;
            mainImage[slotParent.Count] = slotParent.MainImage;
            durabilitySliderObject[slotParent.Count] = slotParent.DurabilitySlider;
            durabilitySlider[slotParent.Count] = durabilitySliderObject[slotParent.Count].GetComponent<Slider>();
        }
        // Draws every slot in its starting empty state.
        for (int i = 0; i < findObject.Length;i++)
        {
            ItemUpdate(i);
        }
    }

    private void DataLoad()
    {
        // Item sprites are taken from this atlas by the name in the second column.
        SpriteAtlas atlas = Resources.Load<SpriteAtlas>("1.ItemImage/Item");
        //한 줄씩 읽는 부분
        string[] text = Resources.Load<TextAsset>("ItemData").text.Split("\n");
        // Starts at 1 to skip the header row; blank lines, such as one left by a trailing newline,
        // are skipped.
        for(int i=1; i<text.Length; i++)
        {
            if(text[i] !="")
            {
                //(,)마다 나눠서 읽는 부분
                string[] text2 = text[i].Split(",");
                // Column order is name, sprite name, max stack, max durability, text, Hp, ATK,
                // Type. A non-numeric value in a numeric column makes int.Parse throw, and a
                // repeated name makes Add throw.
                ItemData data = new ItemData();
                data.Type = int.Parse(text2[7]);
                data.ATK =int.Parse(text2[6]);
                data.Hp = int.Parse(text2[5]);
                data.Text = text2[4];
                data.MaxDurability = int.Parse(text2[3]);
                data.MaxNesting = int.Parse(text2[2]);
                data.Name = text2[0];
                data.ItemImage = atlas.GetSprite(text2[1]);
                data.ItemSpriteName = text2[1];
                _itemData.Add(text2[0], data);
            }
        }
    }
    /// <summary>
    /// An int durability is stored per item as given, so Push("x", 3, 40) adds three units of 40
    /// each.
    /// </summary>
    public void Push(string item,int itemNesting,int itemDurability)
    {
        PushDurabilityPercent(item, itemDurability, itemNesting);
    }
    /// <summary>
    /// A float durability is a fraction of the item's maximum: with MaxDurability 40, Push("x", 2,
    /// 0.25f) adds two units of 10 each.
    /// </summary>
    public void Push(string item, int itemNesting, float itemDurability)
    {
        PushDurabilityNumber(item, itemDurability, itemNesting);
    }
    public void Push(string item, int itemNesting)
    {
        PushRepeat(item, itemNesting);
    }
    public void Push(string item)
    {
        // Adds one unit at full durability.
        PushItem(item, _itemData[item].MaxDurability);
    }
    /// <summary>
    /// True when the stacks of this item across all slots hold at least count units together.
    /// </summary>
    public bool Check(string item)
    {
        return ItemCheck(item,1);
    }
    public bool Check(string item,int count)
    {
        return ItemCheck(item, count);
    }
    public void Pop(string itemName)
    {
        ItemPop(itemName,1);
    }
    public void Pop(string itemName,int count)
    {
        ItemPop(itemName, count);
    }
    public void _inventoryOff()
    {
        inventoryOff();
    }
    private void inventoryOff()
    {
        // Each call flips the panel between shown and hidden.
        _inventoryOnCheck =!_inventoryOnCheck;
        _inventory.SetActive(_inventoryOnCheck);
    }

    /// <summary>
    /// Wears the selected slot by one point of its summed durability; reaching zero empties the
    /// whole slot, stack and all.
    /// </summary>
    public void _DecreaseDurability()
    {
        information[_useItemNum].Durability -= 1;
        if(information[_useItemNum].Durability <=0)
        {
            information[_useItemNum].Durability = 0;
            information[_useItemNum].Nesting = 0;
            _itemName[_useItemNum] = null;
        }
        ItemUpdate(_useItemNum);
    }

    private void PushDurabilityPercent(string itemName,int itemDurability,int itemNesting)
    {
        for (int i =0; i <itemNesting; i++)
        {
            PushItem(itemName, itemDurability);
        }
    }
    private void PushDurabilityNumber(string itemName,float itemDurability, int itemNesting)
    {
        int item = Mathf.RoundToInt(_itemData[itemName].MaxDurability * itemDurability);
        for (int i=0; i<itemNesting;i++)
        {
            PushItem(itemName, item);
        }
    }
    private void PushRepeat(string itemName,int itemNesting)
    {
        for (int i = 0; i < itemNesting; i++)
        {
            PushItem(itemName, _itemData[itemName].MaxDurability);
        }
    }
    /// <summary>
    /// Places one unit in the first slot that is either empty or already holds the same item with
    /// room below MaxNesting. Durability is added to the slot's total, so a slot's Durability is
    /// the sum over its whole stack.
    /// </summary>
    private void PushItem(string name, int durability)
    {
        bool check = false;
        for (int i=0; i<findObject.Length;i++)
        {
            if(_itemName[i] ==null)
            {
                _itemName[i] = name;
                if(_itemData[name].MaxNesting > information[i].Nesting)
                {
                    information[i].Nesting += 1;
                    information[i].Durability += durability;
                    check = true;
                    ItemUpdate(i);
                    break;
                }
            }
            else if(_itemName[i] == name)
            {
                if (_itemData[name].MaxNesting > information[i].Nesting)
                {
                    information[i].Nesting += 1;
                    information[i].Durability += durability;
                    check = true;
                    ItemUpdate(i);
                    break;
                }
            }
            
        }
        // When no slot accepts the unit, it is spawned as a pickup at the player's position
        // instead of being lost.
        if(!check)
        {
            Debug.LogError("인벤토리가 꽉차 있음");
            GameObject dum = Instantiate(dropItem);
            dum.transform.position = player.transform.position;
            dum.GetComponent<getItem>()._data = _itemData[name];
        }
    }
    /// <summary>
    /// Redraws one slot from the arrays; a slot whose item has MaxDurability 0 shows no durability
    /// bar.
    /// </summary>
    public void ItemUpdate(int itemCnt)
    {
       if(_itemName[itemCnt] == null)
        {
            mainImage[itemCnt].sprite = nullImage;
        }
        else
        {
            mainImage[itemCnt].sprite = _itemData[_itemName[itemCnt]].ItemImage;
        }
        if(_itemName[itemCnt] == null || _itemData[_itemName[itemCnt]].MaxDurability == 0)
        {
            durabilitySliderObject[itemCnt].SetActive(false);
        }
        else
        {
            durabilitySliderObject[itemCnt].SetActive(true);
            // The bar shows the stack's average wear: three units of a max-50 item holding 120 in
            // total give 120 / 150 = 0.8.
            durabilitySlider[itemCnt].value = (float)information[itemCnt].Durability / (_itemData[_itemName[itemCnt]].MaxDurability * information[itemCnt].Nesting);
        }
        // The count label is blank for empty slots and for items that never stack.
        if (information[itemCnt].Nesting == 0 || _itemData[_itemName[itemCnt]].MaxNesting == 1)
        {
            nestingText[itemCnt].text = "";
        }
        else
        {
            nestingText[itemCnt].text = information[itemCnt].Nesting.ToString();
        }
        // Keeps _nowWeaponData in step with the selected slot on every redraw; it keeps its last
        // value while that slot is empty.
        if(_itemName[_useItemNum] != null)
        {
            _nowWeaponData = _itemData[_itemName[_useItemNum]];
        }
        
    }
        
    private bool ItemCheck(string itemName,int count)
    {
        int check = 0;
        for (int i = 0; i < findObject.Length; i++)
        {
            if(itemName == _itemName[i])
            {
                check += information[i].Nesting;
            }
        }
        if (check >= count)
            return true;
        return false;
    }
    /// <summary>
    /// Removes count units, walking slots from last to first so later slots are drained first; the
    /// remaining count carries from slot to slot until it runs out.
    /// </summary>
    private void ItemPop(string name,int count)
    {
        for (int i =findObject.Length-1; i>=0; i--)
        {
            if(name == _itemName[i])
            {
                while(true)
                {
                    // A slot drained to zero units loses its item name.
                    if(information[i].Nesting ==0)
                    {
                        _itemName[i] = null;
                    }
                    if(information[i].Nesting == 0 || count==0)
                    {
                        break;
                    }
                    // Each unit takes an even share of the slot's total by integer division: 120
                    // over 3 units removes 40.
                    information[i].Durability -= information[i].Durability / information[i].Nesting;
                    information[i].Nesting -= 1;
                    count--;
                    Debug.Log(name + "이(가)" +count.ToString() + "번째 슬롯 인벤토리에 빠짐");
                }
                ItemUpdate(i);
            }
        }
    }

    public void ItemChange(int itemCntSet)
    {
        //배열 속 데이터를 교환한다.
        itemChange(itemCntSet);

    }
    /// <summary>
    /// Moves the contents of slot itemCodeSet against the slot given here: different items trade
    /// places, while equal names are merged into itemCodeSet.
    /// </summary>
    private void itemChange(int itemCntSet)
    {
        if(_itemName[itemCntSet] != _itemName[itemCodeSet])
        {
            string tmp = _itemName[itemCntSet];
            _itemName[itemCntSet] = _itemName[itemCodeSet];
            _itemName[itemCodeSet] = tmp;

            Information stat = information[itemCntSet];
            information[itemCntSet] = information[itemCodeSet];
            information[itemCodeSet] = stat;
        }
        else
        {
            Debug.Log("같은데?");
            int itemNesting = information[itemCodeSet].Nesting;
            // Moves units from itemCntSet into itemCodeSet until itemCodeSet reaches MaxNesting,
            // each carrying the source's average durability rounded down, and the last source unit
            // carries whatever durability is left. Example: target at 8 of 10, source 3 units
            // holding 90: two units of 30 move, leaving the source one unit of 30.
            while (itemNesting < _itemData[_itemName[itemCodeSet]].MaxNesting)
            {
                int tmp;
                information[itemCodeSet].Nesting += 1;
                tmp = Mathf.FloorToInt((float)information[itemCntSet].Durability / information[itemCntSet].Nesting);
                information[itemCntSet].Nesting -= 1;
                if(information[itemCntSet].Nesting == 0)
                {
                    information[itemCodeSet].Durability += information[itemCntSet].Durability;
                    information[itemCntSet].Durability = 0;
                    _itemName[itemCntSet] = null;
                    break;
                }
                information[itemCodeSet].Durability += tmp;
                information[itemCntSet].Durability -= tmp;
                itemNesting++;
            }
        }
        // Both slots are redrawn, which also refreshes _nowWeaponData.
        ItemUpdate(itemCntSet);
        ItemUpdate(itemCodeSet);
    }
        
}
