/*
 * On collision with the player, swaps in the gem sprite and hands the view to a child camera whose
 * field of view widens each frame. After a pause it returns to the main camera and shows the UI
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LightTower : MonoBehaviour
{
    [Tooltip("보석이 있는 타워 이미지")]
    public Sprite gemTowerImage;
    [Tooltip("카메라가 올라갈 정도")]
    public float _range;
    [Tooltip("카메라가 올라갈 속도")]
    public float _speed;
    [Tooltip("UI")]
    public GameObject UI;
    Camera _mainCamera, _towerCamera;

    private void Start()
    {
        _mainCamera = Camera.main;
        _towerCamera = gameObject.transform.GetChild(0).GetComponent<Camera>();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            useGem();
        }
    }

    public void useGem()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = gemTowerImage;
        _mainCamera.enabled = false;
        _towerCamera.enabled = true;
        UI.SetActive(false);
        StartCoroutine(upCamera());
    }
    IEnumerator upCamera()
    {
        // Widens by _speed degrees per second until past _range; e.g. from 60 to 80 at 10 per
        // second takes about two seconds, then 1.25 seconds more pass.
        while (_towerCamera.fieldOfView <= _range)
        {
            _towerCamera.fieldOfView += _speed * Time.deltaTime;
            yield return null;
        }
        yield return new WaitForSeconds(1.25f);
        endCamera();
    }

    void endCamera()
    {
        _mainCamera.enabled = true;
        _towerCamera.enabled = false;
        UI.SetActive(true);
    }
}
