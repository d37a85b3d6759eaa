/*
 * Walks an enemy or boss back to a given point when EnemyPoint starts the BackToPoint coroutine.
 * The object's AI script is disabled on the way, and HP is refilled up to the value read in Awake.
 * The mob field picks whether BossAI or EnemyAI is read and toggled, so it must match the script
 * on the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BackPoint : MonoBehaviour
{
    [Tooltip("적 역할 설정")]
    public mob Mob;
    [Tooltip("돌아가는 속도")]
    public float _backSpeed;


    Animator _anim;
    Slider hpSlider;
    /// <summary>
    /// Starting HP, read in Awake before any damage, is the cap for the refill during the return.
    /// </summary>
    int _originHP;

    private void Awake()
    {
        _anim = gameObject.GetComponent<Animator>();
        if (Mob == mob.Boss)
        {
          _originHP =   gameObject.GetComponent<BossAI>()._hp;
        }

        else if (Mob == mob.Enemy)
        {
            _originHP = gameObject.GetComponent<EnemyAI>()._hp;
        }
    }

    void Start()
    {
        if (Mob == mob.Boss)
        {
            // Only a boss has a slider to keep in step; for an Enemy hpSlider stays null and is
            // never read.
            hpSlider = gameObject.GetComponent<BossAI>().bossCanvas.GetComponentInChildren<Slider>();
        }
    }

    public IEnumerator BackToPoint(GameObject _point)
    {
        if (Mob == mob.Boss)
        {
            gameObject.GetComponent<BossAI>().enabled = false;
            // The boss's box collider becomes a trigger so it passes through colliders on the way
            // back; both changes are undone after the loop.
            gameObject.GetComponent<BoxCollider2D>().isTrigger = true;
        }

        else if (Mob == mob.Enemy)
        {
            gameObject.GetComponent<EnemyAI>().enabled = false;
        }

        _anim.SetBool("Follow", true);
        // Runs once per frame until the object is at the point; MoveTowards lands exactly on the
        // target, so the loop ends.
        while (transform.position != _point.transform.position)
        {
            if ((_point.transform.position - transform.position).x < 0)
            {
                gameObject.GetComponent<SpriteRenderer>().flipX = false;
            }
            else if ((_point.transform.position - transform.position).x > 0)
            {
                gameObject.GetComponent<SpriteRenderer>().flipX = true;
            }

            transform.position = Vector2.MoveTowards(transform.position, _point.transform.position, _backSpeed * Time.deltaTime);

            if (Mob == mob.Boss)
            {
                // Refill is one HP per frame, not per second: at 70 of 100 HP, 30 frames restore
                // full health, and if the boss arrives sooner the rest is not restored.
                if (gameObject.GetComponent<BossAI>()._hp < _originHP)
                {
                    gameObject.GetComponent<BossAI>()._hp++;
                    hpSlider.value = gameObject.GetComponent<BossAI>()._hp;
                }
            }
            else if (Mob == mob.Enemy)
            {
                if (gameObject.GetComponent<EnemyAI>()._hp < _originHP)
                {
                    gameObject.GetComponent<EnemyAI>()._hp++;
                }
            }
            yield return null;
        }

        _anim.SetBool("Follow", false);
        if (Mob == mob.Boss)
        {
            gameObject.GetComponent<BossAI>().enabled = true;
            gameObject.GetComponent<BoxCollider2D>().isTrigger = false;
        }
        else if (Mob == mob.Enemy)
        {
            gameObject.GetComponent<EnemyAI>().enabled = true;
        }
        
    }

    public enum mob {Enemy,Boss};
}
