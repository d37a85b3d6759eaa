/*
 * Keeps the player's survival stats and the day clock in a scene-persistent singleton reached
 * through instance; a later duplicate destroys itself. Each frame it drains energy every 20
 * seconds and hunger every 10, and turns empty hunger into 1 damage per tick. It advances a day
 * every 600 seconds and refreshes the sliders and HP display.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Gamemanager : MonoBehaviour
{
    public static Gamemanager instance;

    public List<Vector2> groundPos;

    int _playerMaxHp = 100;
    public int _playerHp = 100;
    public int _playerAtk = 10;
    public int _playerMaxEnergy = 100;
    public int _playerMaxHungry = 100;
    public int _playerEnergy = 100;
    public int _playerHungry = 100;
    public int _day = 1;
    public float _time;
    public float _time1;
    public float _time2;

    public Slider timeSlider;
    public Text dayText;
    public GameObject HpSlider;
    public TextMeshProUGUI _hpText;
    public GameObject _die;
    public bool _followMonster = false;
    public Slider energySlider;
    public Slider hungrySlider;
    public GameObject point;
    public GameObject damageCanvas;

    private void Awake() {   
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {   
            Destroy(this.gameObject);
        }
    }

    void Update()
    {
        _time1 += Time.deltaTime;
        // The timer resets to zero rather than subtracting 20, so any overshoot is discarded.
        if(_time1 >= 20f)
        {
            _time1 = 0f;
            _playerEnergy -= 1;
        }
        _time2 += Time.deltaTime;
        if(_time2 >= 10f)
        {
            _time2 = 0f;
            if (_playerHungry <= 0)
            {
                PlayerDamage(1);
            }
            else
            {
                _playerHungry -= 1;
            }
        }
        _time += Time.deltaTime;
        //10분이지나면 하루 경과
        if (_time >= 600)
        {
            _time= 0.0f;
            _day++;
        }
        //시각화
        timeSlider.value = _time / 600;
        dayText.text = $"{_day} Day";
        // The HP fill slides down as HP drops: at 75 of 100 HP its y is (1 - 0.75) * -100 = -25.
        HpSlider.transform.localPosition = new Vector3(0, (1f - (float)_playerHp / _playerMaxHp) * -100f, 0);
        _hpText.text = $"{(float)_playerHp / _playerMaxHp * 100f:F0}%";

        // The timeScale check makes the death screen spawn only once. After the pause, deltaTime
        // is zero, so the timers stop as well.
        if ((_playerHp <= 0 || _playerEnergy == 0) && Time.timeScale > 0f)
        {
            Instantiate(_die);
            Time.timeScale = 0f;
            _playerHp = 1;
        }
        energySlider.value = (float)_playerEnergy / _playerMaxEnergy;
        hungrySlider.value = (float)_playerHungry / _playerMaxHungry;
    }

    public void PlayerDamage(int damage)
    {
        _playerHp -= damage;
        Handheld.Vibrate();
        Instantiate(damageCanvas);
        StartCoroutine(CameraShake());
    }
    /// <summary>
    /// Offsets point by (1, -1), then undoes it 0.1 seconds later.
    /// </summary>
    IEnumerator CameraShake()
    {
        point.transform.localPosition += new Vector3(1f, -1f, 0);
        yield return new WaitForSeconds(0.1f);
        point.transform.localPosition += new Vector3(-1f, 1f, 0);
    }
}
