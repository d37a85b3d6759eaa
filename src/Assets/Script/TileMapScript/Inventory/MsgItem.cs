/*
 * Toggles an item description panel for the inventory slot given by _inventoryNum and fills it
 * from Inventory.bag. The slot's item name selects the ItemData entry that supplies the sprite,
 * text and stat bonuses. The slot's Information supplies durability and count.
 */
using UnityEngine;
using UnityEngine.UI;

public class MsgItem : MonoBehaviour
{
    [SerializeField]
    private Text itemText;
    [SerializeField]
    private Text itemName;
    [SerializeField]
    private Text itemState;
    [SerializeField]
    private Image spriteItem;
    [SerializeField]
    private GameObject panel;
    private bool _on;
    public int _inventoryNum { get; set; }
    public void _Explanation()
    {
        // _on tracks whether the panel is shown, so each call alternates between showing and
        // hiding it. A slot whose name is null leaves the panel hidden.
        if(!_on)
        {
            if(Inventory.bag._itemName[_inventoryNum] == null)
            {
                return;
            }
            _on = true;
            panel.SetActive(true);
            Explanation();
        }
        else
        {
            _on = false;
            panel.SetActive(false);
        }
    }

    private void Explanation()
    {
        spriteItem.sprite = Inventory.bag._itemData[Inventory.bag._itemName[_inventoryNum]].ItemImage;
        itemText.text = Inventory.bag._itemData[Inventory.bag._itemName[_inventoryNum]].Text;
        itemName.text = Inventory.bag._itemName[_inventoryNum];
        // Maximum durability scales with the stack. For example, MaxDurability 10 with Nesting 3
        // shows a maximum of 30 and a count of 3.
        itemState.text = "내구도 : " + Inventory.bag.information[_inventoryNum].Durability.ToString() + " / " + (Inventory.bag._itemData[Inventory.bag._itemName[_inventoryNum]].MaxDurability * Inventory.bag.information[_inventoryNum].Nesting).ToString() + "\n갯수 : " +
            Inventory.bag.information[_inventoryNum].Nesting.ToString();

        // Attack and HP lines are appended only when the bonus is nonzero.
        if (Inventory.bag._itemData[Inventory.bag._itemName[_inventoryNum]].ATK != 0)
        {
            itemState.text += "\n( + ) 공격력 : " + Inventory.bag._itemData[Inventory.bag._itemName[_inventoryNum]].ATK.ToString();
        }
        if(Inventory.bag._itemData[Inventory.bag._itemName[_inventoryNum]].Hp != 0)
        {
            itemState.text += "\n( + ) HP : " + Inventory.bag._itemData[Inventory.bag._itemName[_inventoryNum]].Hp.ToString();
        }
    }

}
