/*
 * Mirrors one inventory slot, chosen by count, on a quick-bar button each frame by reading the
 * shared Inventory.bag directly, and lets that button make the slot the one in use.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemQuick : MonoBehaviour
{
    public int count;
    public Slider _slider;
    public Text _CountText;
    public Image Image;
    public GameObject frame;
    public Sprite nullSet;
    void Update()
    {
        if(Inventory.bag._itemName[count] != null)
        {
            Image.sprite = Inventory.bag._itemData[Inventory.bag._itemName[count]].ItemImage;
            // The bar is shown only when the item's MaxDurability exceeds 1; its value is the
            // stack's average wear, worked out as in the inventory.
            if (Inventory.bag._itemData[Inventory.bag._itemName[count]].MaxDurability > 1)
            {
                _slider.gameObject.SetActive(true);
                _slider.value = (float)Inventory.bag.information[count].Durability / (Inventory.bag._itemData[Inventory.bag._itemName[count]].MaxDurability * Inventory.bag.information[count].Nesting);
            }
            else
            {
                _slider.gameObject.SetActive(false);
            }
            if (Inventory.bag._itemData[Inventory.bag._itemName[count]].MaxNesting == 1)
            {
                _CountText.text = "";
            }
            else
            {
                _CountText.text = Inventory.bag.information[count].Nesting.ToString();
            }
        }
        else
        {
            Image.sprite = nullSet;
            _slider.gameObject.SetActive(false);
            _CountText.text = "";
        }

        // The frame is hidden on the selected slot and shown on all others.
        if(count == Inventory.bag._useItemNum)
        {
            frame.SetActive(false);
        }
        else
        {
            frame.SetActive(true);
        }
    }
    /// <summary>
    /// Selecting a slot here changes which item the inventory wears down and treats as the current
    /// weapon.
    /// </summary>
    public void Change()
    {
        Inventory.bag._useItemNum = count;
    }
}
