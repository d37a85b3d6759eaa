/*
 * Drives a boss that chases the player while follow is set and stays put once inRange. After
 * _patternDelay reaches _patternSpeed it starts an attack pattern, which pauses chasing until
 * RollingEnd clears _pattern. During a roll the boss is protected from hits, passes through the
 * player as a trigger and damages on contact. Hits from weapon or hand colliders lower _hp and
 * update the canvas slider, and at zero they set the dead state. The boolean flags gate chasing
 * through stateCheck.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossAI : MonoBehaviour
{
    public GameObject bossCanvas;
    Animator _anim;
    public float _speed;
    public int _hp;
    public int _atk;
    public float _round;
    public float _range;
    public float _weaponSpeed;
    public float _patternSpeed;
    public GameObject _weaponPf;
    GameObject player;
    BoxCollider2D _hitCol;
    CircleCollider2D _roundCol, _rangeCol;
    bool _hit = false, _dead = false,_rolling = false,_fire=false,_pattern = false,_protect = false;
    public bool inRange = false,follow = false;
    public GameObject _damagePf;
    /// <summary>
    /// Seconds accumulated while chasing; reset to zero only in RollingEnd.
    /// </summary>
    float _patternDelay =0;


    [SerializeField] GameObject leftDust, rightDust;

    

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
        _rangeCol.radius = _range;
        _roundCol.radius = _round;
        // The slider's full value is the starting _hp, so it reads full at spawn.
        bossCanvas.GetComponentInChildren<Slider>().maxValue = _hp;
    }

    private void Update()
    {
        FollowTarget();
    }

    void FollowTarget()
    {
        
        if (stateCheck() && follow)
        {
            _anim.SetBool("Follow", true);
            setFilp();
            if (!inRange)
            {
                transform.position = Vector2.MoveTowards(transform.position, player.transform.position, _speed * Time.deltaTime);
            }
            else
            {
                _anim.SetBool("Follow", false);
            }

            // stateCheck has already ruled out a running pattern here, so this waits for
            // _patternSpeed seconds of active chasing; e.g. with _patternSpeed 3 the first pattern
            // starts after 3 seconds of follow.
            if (!_pattern && _patternDelay >= _patternSpeed)
            {
                startRandomPattern();
            }
            else
            {
                _patternDelay += Time.deltaTime;
            }
        }
        else
            _anim.SetBool("Follow", false);

    }

    void setFilp()
    {
        if ((player.transform.position - transform.position).x < 0)
        {
            gameObject.GetComponent<SpriteRenderer>().flipX = false;
        }
        else if ((player.transform.position - transform.position).x > 0)
        {
            gameObject.GetComponent<SpriteRenderer>().flipX = true;
        }
    }
   
    void startRandomPattern()
    {
        _pattern = true;
        int _random = Random.Range(1, 2);
        Debug.Log(_random);
        switch (_random)
        {
            case 1:
                PatternRolling();
                break;
            case 2:
                PatternFire();
                break;
      
        }
    }







    private void OnTriggerEnter2D(Collider2D other)
    {
        GameObject _damageMsg = null;

        // Both this test and the later branches check !_hit, !_dead and !_protect, so _damageMsg
        // is created exactly when a later branch uses it.
        if (other.CompareTag("weapon") || other.CompareTag("hand"))
        {
            if (!_hit && !_dead && !_protect)
            {
                _damageMsg = Instantiate(_damagePf);
                _damageMsg.transform.position = this.transform.position;
                Destroy(_damageMsg, 1f);
            }

        }
        if (other.CompareTag("weapon") && !_hit && !_dead && !_protect)
        {
            // Weapon damage is the player's base attack plus the equipped weapon's ATK, e.g. 5 + 7
            // = 12; a bare hand always deals 10.
            _damageMsg.GetComponent<DamageMsg>()._Damage(Gamemanager.instance._playerAtk + Inventory.bag._nowWeaponData.ATK);
            getDamage(Gamemanager.instance._playerAtk + Inventory.bag._nowWeaponData.ATK);
        }

        else if (other.CompareTag("hand") && !_hit && !_dead && !_protect)
        {
            _damageMsg.GetComponent<DamageMsg>()._Damage(10);
            getDamage(10);
        }

        else if (other.CompareTag("Player") && _rolling)
        {
            // Reached only while rolling, when RollingStart has made the box collider a trigger so
            // touching the player raises this event.
            giveDamage();
        }
    }

    void getDamage(int _atk)
    {
        // Outside a pattern the Hit animation plays; during one, hitDealy instead blocks further
        // hits for 0.75 seconds by disabling the hit collider.
        if (!_pattern)
        {
            _anim.SetTrigger("Hit");
        }
        else
        {
            hitDealy();
        }
        _hp -= _atk;
        updateCanvas();
        // Once _dead is set, the damage checks above reject every later hit.
        if (_hp <= 0)
        {
            _anim.SetBool("isDead", true);
            _anim.SetTrigger("Dead");
            _dead = true;
        }

    }

    public void giveDamage()
    {
        player.GetComponent<PlayerController>().getDamage(_atk);
    }

    void hitDealy()
    {
        hitStart();
        Invoke("hitEnd", 0.75f);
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
    }

    public void updateCanvas()
    {
        bossCanvas.GetComponentInChildren<Slider>().value = _hp;
    }

    void deleteOBJ()
    {
        Destroy(gameObject);
    }

    void setDust()
    {
        if(gameObject.GetComponent<SpriteRenderer>().flipX)
        {
            leftDust.SetActive(true);
        }
        else
        {
            rightDust.SetActive(true);
        }

    }

    void offDust()
    {
        leftDust.SetActive(false);
        rightDust.SetActive(false);
    }

    void PatternRolling()
    {
        _rolling = true;
        _anim.SetTrigger("Rolling");
    }

    void RollingStart()
    {
        setFilp();
        setDust();
        _hitCol.isTrigger = true;
        // Protection is a toggle, so this call and the one in RollingEnd must stay paired or the
        // boss is left wrongly invulnerable or exposed.
        diffProtect();
        // The vector points from player to boss, and the negative force below sends the boss
        // toward the player; e.g. a boss at (3,0) with the player at the origin gets an impulse of
        // (-700,0).
        float x = transform.position.x - player.transform.position.x;
        float y = transform.position.y - player.transform.position.y;
        Vector2 _dir = new Vector2(x, y).normalized;
        gameObject.GetComponent<Rigidbody2D>().AddForce(_dir * -700f, ForceMode2D.Impulse);
        Invoke("RollingEnd", 0.75f);

    }

    void RollingEnd()
    {
        // Zeroing velocity stops the slide from the impulse; clearing _pattern and _patternDelay
        // lets FollowTarget resume and count toward the next pattern.
        gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        _hitCol.isTrigger = false;
        offDust();
        _rolling = false;
        _pattern = false;
        _anim.SetTrigger("End");
        diffProtect();
        _patternDelay = 0;
    }

    void PatternFire()
    {

    }

    bool stateCheck()
    {
        // True only when no hit, death, roll, fire or pattern is in progress.
        if (!_hit && !_dead && !_rolling && !_fire&& !_pattern)
        {
            return true;
        }
        else
            return false;
    }

    void diffProtect()
    {
        _protect = !_protect;
    }
}
