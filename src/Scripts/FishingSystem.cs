/*
 * Runs a two-press fishing cycle. The first Fishing call toward an object tagged "Water" within 2
 * units starts a coroutine that waits and then opens a bite window shown by "!". The second call
 * reels in, and it succeeds only inside that window. A catch picks a size from fishingStickPhase,
 * pushes an item into Inventory.bag and shows UI that SetUI clears a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class FishingSystem : MonoBehaviour
{
    private int fishingStickPhase = 1;
    private float fishSize = 0f;
    private float amount = 2f;


    public bool isFishing = false;
    private bool canGetFish = false;
    [SerializeField]
    private Image fishImage;
    private Vector2 rayDir;
    private float getTime = 1f;
    private Animator playerAnim;
    private Coroutine fishingCoroutine;

    [SerializeField]Text FistSizeText;
    [SerializeField]Text text; /*'!' 표시 text*/
    [SerializeField]Text plusText;

    void Start()
    {
        FistSizeText.text = "";
        text.text = "";
        plusText.text = "";
        fishImage.gameObject.SetActive(false);
        playerAnim = this.GetComponentInChildren<Animator>();
    }

    /// <summary>
    /// Sets the phase that SetFishData reads. Phases other than 1 and 2 keep the last fish size.
    /// </summary>
    public void ChangePhase(int num)
    {
        fishingStickPhase = num;
    }

    public void Fishing()
    {
        rayDir = this.GetComponent<PlayerController>().playerDir;
        int layerMask = 1 << LayerMask.NameToLayer("Object");
        RaycastHit2D hit = Physics2D.Raycast(this.transform.position, rayDir, 2, layerMask);
        Debug.DrawRay(this.transform.position, rayDir * 2f, Color.red, 0.1f);
        if (hit.collider != null && hit.collider.tag == "Water")
        {
            SoundManager.instance.SePlay("fishing");
            // Both the cast and the reel-in cost durability, since both pass through this branch.
            Inventory.bag._DecreaseDurability();
            
            if (!this.isFishing) //낚시 중이 아닐 때
            {
                playerAnim.SetBool("isFishing", true);
                Debug.Log("낚시 시작");
                this.isFishing = true;
                fishingCoroutine = StartCoroutine(FishingSystemCoroutine());
            }
            else //낚시 중일 때 
            {
                playerAnim.SetBool("isFishing", false);
                CheckGetFish();
            }
        }
    }
    
    IEnumerator FishingSystemCoroutine()
    {
        // The int overload excludes the upper bound, so the wait is a whole 3 to 9 seconds.
        float time = UnityEngine.Random.Range(3,10);
        yield return new WaitForSeconds(time); //기다리는 시간
        if(isFishing == false) //만약 시간 지나기전 낚시 취소했으면 코루틴 종료
        {
            yield break;
        }
        this.canGetFish = true;
        text.text = "!";
        Debug.Log("물고기 등장");
        yield return new WaitForSeconds(getTime);
        text.text = "";
        this.canGetFish = false;
    }

    /// <summary>
    /// Stopping the coroutine ends the bite window early. A reel before the window logs failure;
    /// one inside it gets the fish.
    /// </summary>
    private void CheckGetFish()
    {
        if (fishingCoroutine != null)
        {
            StopCoroutine(fishingCoroutine);
            fishingCoroutine = null;
        }
        this.isFishing = false;
        if (this.canGetFish)
        {
            this.canGetFish = false;
            GetFish();
        }
        else
            Debug.Log("실패");
    }

    private void GetFish()
    {
        text.text = "";
        SetFishData();
        fishImage.gameObject.SetActive(true);
        plusText.text = "+1";
        FistSizeText.text = fishSize.ToString();
        Inventory.bag.Push("물고기");
        // SetUI is invoked by name one second later to hide the catch display.
        Invoke("SetUI", 1f);
    }
    private void SetFishData()
    {
        switch (fishingStickPhase) {
            case 1:
                // Range(5, 10) yields 5 to 9, and phase 2's Range(11, 15) yields 11 to 14.
                fishSize = UnityEngine.Random.Range(5, 10);
                break;
            case 2:
                fishSize = UnityEngine.Random.Range(11, 15);
                break;
        }
        amount *= fishSize;
    }

    private void SetUI()
    {
        FistSizeText.text = "";
        text.text = "";
        plusText.text = "";
        fishImage.gameObject.SetActive(false);
    }
}
