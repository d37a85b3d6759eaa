/*
 * Forwards each attack start and end call to the assigned PlayerController, one method per call,
 * without adding any logic.
 */
using UnityEngine;

public class AnimMethod : MonoBehaviour
{
    [SerializeField]
    private PlayerController pc;

    private void attackStart(){
        pc.attackStart(); 
    }

    private void attackEnd(){
        pc.attackEnd(); 
    }

    private void weaponAttackStart(){
        pc.weaponAttackStart(); 
    }

    private void weaponAttackEnd(){
        pc.weaponAttackEnd(); 
    }
}
