/*
 * Turns drags on the joystick into player movement. The drag handlers move the knob, clamp it to
 * stickRange and store its direction. While dragging, Update passes that direction to player.Move
 * and plays the move sound each frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Move_Joystick : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    [SerializeField] private RectTransform stick;
    [SerializeField] private Transform center;
    [SerializeField] private Transform left;
    private RectTransform stickBack;

    [SerializeField][Range(10f, 200f)] private float stickRange;
    private Vector2 inputVecter;
    private bool isMove;

    private PlayerController player;   

    private void Awake() {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        stickBack = GetComponent<RectTransform>();
        // stickRange is recomputed from where left sits at startup, replacing the Inspector value.
        stickRange = Vector3.Distance(center.localPosition, left.localPosition);
    }

    private void Update() {
        if(isMove){
            SoundManager.instance.MePlay("MoveSound");
            player.Move(inputVecter);
        }
        else{
            SoundManager.instance.MeStop();
        }
    }
        
    public void OnBeginDrag(PointerEventData eventData){
        JoystickControll(eventData);
        isMove = true;
        player.anim_Player.SetBool("isMove", isMove);
    }

    public void OnDrag(PointerEventData eventData){
        JoystickControll(eventData);
        isMove = true;
        player.anim_Player.SetBool("isMove", isMove);
    }

    public void JoystickControll(PointerEventData eventData){
        // left is moved to the pointer and serves to measure the pointer's distance from center.
        left.position = eventData.position;
        if(Vector3.Distance(center.localPosition, left.localPosition) <= stickRange){        
            stick.transform.position = eventData.position;
        }
        else{        
            float x_Pos = eventData.position.x - center.position.x;
            float y_Pos = (eventData.position.y - center.position.y);
            Vector2 x_y_Pos = new Vector2(x_Pos, y_Pos).normalized;
            // Outside the range, the knob is pinned to the edge in the pointer's direction. With
            // range 100, a pointer far to the right gives local (100, 0).
            stick.transform.localPosition = x_y_Pos * stickRange;
        }
        // Normalizing keeps only the direction, so short and long drags give input of the same
        // length.
        inputVecter = stick.localPosition.normalized;

    }
    public void OnEndDrag(PointerEventData eventData){     

        isMove = false;
        player.anim_Player.SetBool("isMove", isMove);
        // inputVecter keeps its last value, but isMove is now false, so Update stops calling Move.
        stick.anchoredPosition = Vector2.zero;
    }
}
