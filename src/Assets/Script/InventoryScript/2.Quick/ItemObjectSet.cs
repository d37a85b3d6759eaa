/*
 * Handles touch on one inventory slot: a press held for 0.3 seconds lifts the slot's image so it
 * follows the pointer, and a shorter press toggles the item description. Releasing a lifted image
 * calls Inventory.ItemChange with this slot's count. Slots the pointer passes over write their own
 * count to Inventory.itemCodeSet through EnterSet. The image then snaps back to its original
 * parent and position.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class ItemObjectSet : MonoBehaviour
{
    [SerializeField]
    private Sprite sprite;
    private Inventory script;
    private PointerEventData clickPoint;
    private Coroutine enterCoroutine;

    private Vector3 startPos;
    private Transform parentSet;
    [SerializeField]
    private Transform SetClickParent;
    [SerializeField]
    private MsgItem msgScript;

    private bool enterCheck;
    [SerializeField]
    private bool moveCheck;

    [SerializeField]
    private Image mainImage;
    [SerializeField]
    private Text nestingText;
    [SerializeField]
    private GameObject durabilitySlider;
    /// <summary>
    /// Slot index passed to Inventory and MsgItem, set in the Inspector.
    /// </summary>
    [SerializeField]
    private int count;


    public Image MainImage { get { return mainImage; } }
    public Text NestingText { get { return nestingText; } }
    public GameObject DurabilitySlider { get { return durabilitySlider; } }
    public int Count { get { return count; } }
    public void PointEnter(BaseEventData click)
    {
        PointerEventData pointerEventData = click as PointerEventData;
        // Stops a hold timer left from an earlier press, so only one timer at a time can start a
        // drag.
        if (enterCoroutine != null)
        {
            StopCoroutine(enterCoroutine);
        }
        enterCoroutine = StartCoroutine(Enter(pointerEventData));
    }
    public void PointExit()
    {
        Exit();
    }
    public void EnterSet()
    {
        enterSet();
    }
    void Start()
    {
        script = GameObject.FindWithTag("Inventory").GetComponent<Inventory>();
        startPos = mainImage.transform.localPosition;
        parentSet = mainImage.transform.parent;
    }
    void Update()
    {
        if (moveCheck)
        {
            mainImage.transform.position = clickPoint.position;
        }
    }
    //클릭 이벤트를 실행하는 코드
    IEnumerator Enter(PointerEventData click)
    {
        // A slot whose image shows the serialized sprite never starts a hold.
        if(mainImage.sprite == sprite)
        {
            yield break;
        }
        enterCheck = true;
        yield return new WaitForSeconds(0.3f);
        // Exit clears enterCheck, so a release within 0.3 seconds ends the coroutine here without
        // dragging.
        if (!enterCheck)
        {
            yield break;
        }
        moveCheck = true;
        clickPoint = click;
        // Reparenting under SetClickParent lets the image move freely while Update tracks the
        // pointer. Exit restores parentSet and startPos.
        mainImage.transform.parent = SetClickParent;
        Handheld.Vibrate();

    }
    private void enterSet()
    {
        script.itemCodeSet = count;
    }
    private void Exit()
    {
        // No drag was started, so the press counts as a tap and toggles the description panel for
        // this slot.
        if(!moveCheck)
        {
            msgScript._inventoryNum = count;
            msgScript._Explanation();
        }

        if (mainImage.sprite != sprite)
        {
            // Only a non-empty slot that was actually dragged triggers ItemChange.
            if(moveCheck)
            {
                script.ItemChange(count);
            }
        }
        moveCheck = false;
        enterCheck = false;
        mainImage.transform.parent = parentSet;
        mainImage.transform.localPosition = startPos;
    }
}
