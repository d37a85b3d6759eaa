/*
 * Runs an ordinary enemy each frame. It chases the player while follow is set by its trigger or
 * while the game manager reports the player in darkness. It then accumulates a delay timer and
 * triggers the Attack animation when in range. attackStart, attackEnd, hitStart and hitEnd set the
 * flags that stateCheck reads, so an attack or hit in progress freezes movement and new attacks.
 * Melee enemies damage the player directly, long-range ones spawn a ShootingWeapon, and death
 * lowers the spawner's monsterCnt.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour
{
    Animator _anim;
    public bool longDistans ;
    public float _speed;
    public int _hp;
    public int _atk;
    public float _round;
    public float _range;
    public float _atkDelay;
    public float _weaponSpeed;
    public GameObject _weaponPf,_damagePf;
    GameObject player,shootPos;
    BoxCollider2D _hitCol;
    CircleCollider2D _roundCol, _rangeCol;
    bool _hit=false, _dead=false, _attack=false;
    public bool inRange = false,follow = false,playerInDark =false;
    public float _delayTime;
    public SpawnObject script;




    private void Awake()
    {
        _anim = gameObject.GetComponent<Animator>();
        _hitCol = gameObject.GetComponent<BoxCollider2D>();
        _roundCol = transform.GetChild(0).GetComponent<CircleCollider2D>();
        _rangeCol = transform.GetChild(1).GetComponent<CircleCollider2D>();
        player = GameObject.FindGameObjectWithTag("Player");

    }

    private void Start()
    {
        if (longDistans)
        {
            // Only long-range enemies need a third child as the projectile origin; melee ones
            // never read shootPos.
            shootPos = transform.GetChild(2).gameObject;
        }
        _rangeCol.radius = _range;
        _roundCol.radius = _round;
    }
    private void Update()
    {
        playerInDark = Gamemanager.instance._followMonster;
        FollowTarget();
        Attack();

    }
    void FollowTarget()
    {
        
        if (stateCheck())
        {
         if (follow|| playerInDark)
          {
                _anim.SetBool("Follow", true);

                if ((player.transform.position - transform.position).x < 0)
                {
                    gameObject.GetComponent<SpriteRenderer>().flipX = false;
                }
                else if ((player.transform.position - transform.position).x > 0)
                {
                    gameObject.GetComponent<SpriteRenderer>().flipX = true;
                }

                // Darkness overrides range, so the enemy keeps closing in even while inRange.
                if (!inRange || playerInDark)
                {
                    transform.position = Vector2.MoveTowards(transform.position, player.transform.position, _speed * Time.deltaTime);
                }
                else
                    _anim.SetBool("Follow", false);
            }
        }
        else
            _anim.SetBool("Follow", false);

    }

    public void Attack()
    {
        // The timer also grows while out of range, so an enemy that has waited long enough attacks
        // as soon as the player enters range; e.g. with _atkDelay 1.5 and 2 seconds elapsed it
        // attacks at once.
        if (stateCheck() && _atkDelay <= _delayTime && inRange)
        {
            _delayTime = 0;
            _anim.SetTrigger("Attack");
        }
        else
        {
            _delayTime += Time.deltaTime;
        }
    }

    void attackStart()
    {
        _attack = true;
    }

    void attackNowStart()
    {
        if(longDistans)
        {
        SoundManager.instance.SePlay("lance");
        shootWeapon();
        }
       else
        {
            SoundManager.instance.SePlay("Bat_Attack_01");

            // Melee damage lands only if the player is still in range at the moment this runs.
            if (inRange)
            {
                giveDamage();
            }
        }

    }

    void attackEnd()
    {
        _delayTime = 0;
        _attack = false;
    }


    void shootWeapon()
    {
        GameObject _weaponOBJ = Instantiate(_weaponPf, shootPos.transform.position, Quaternion.identity);
       // The projectile takes this enemy's attack and speed before its own Start runs, which aims
       // and launches it.
       _weaponOBJ.GetComponent<ShootingWeapon>()._atk = _atk;
       _weaponOBJ.GetComponent<ShootingWeapon>()._speed = _weaponSpeed;

    }
    public void giveDamage()
    {
        player.GetComponent<PlayerController>().getDamage(_atk);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        GameObject _damageMsg =null;

        if (other.CompareTag("weapon") || other.CompareTag("hand"))
        {
            if (!_hit && !_dead)
            {
                _damageMsg = Instantiate(_damagePf);
                _damageMsg.transform.position = this.transform.position;
                Destroy(_damageMsg, 1f);
            }
        }
        if (other.CompareTag("weapon")&&!_hit&& !_dead)
        {
            // Weapon hits deal the player's base attack plus the equipped weapon's ATK; hand hits
            // deal a flat 10. _damageMsg is non-null here because the same !_hit and !_dead test
            // created it.
            _damageMsg.GetComponent<DamageMsg>()._Damage(Gamemanager.instance._playerAtk + Inventory.bag._nowWeaponData.ATK);
            getDamage(Gamemanager.instance._playerAtk + Inventory.bag._nowWeaponData.ATK);
            
        }

        if (other.CompareTag("hand")&&!_hit && !_dead)
        {
            _damageMsg.GetComponent<DamageMsg>()._Damage(10);
            getDamage(10);
        }
    }

    void getDamage(int _atk)
    {
        _anim.SetTrigger("Hit");
        SoundManager.instance.SePlay("Bat_Wound_04");
        _hp -= _atk;
        if (_hp <= 0)
        {
            SoundManager.instance.SePlay("Bat_Attack_04");
            _anim.SetTrigger("Dead");
           // getDamage is reached only while !_dead, and this branch then sets it, so monsterCnt
           // drops once per enemy.
           script.monsterCnt--;
            _dead = true;
        }

    }

    void hitStart()
    {
        _hitCol.enabled = false;
        _hit = true;
    }

    void hitEnd()
    {
        _hitCol.enabled = true;
        _hit = false;
        // Ending a hit also ends any attack the hit interrupted and resets the delay timer.
        attackEnd();
    }

    bool stateCheck()
    {
        if (!_hit && !_dead && !_attack)
        {
            return true;
        }
        else
            return false;
    }

    void deleteOBJ()
    {
        Destroy(gameObject);
    }
}
