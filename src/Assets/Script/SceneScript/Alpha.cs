/*
 * Flashes this Image red and destroys the assigned canvas after half a second.
 */
using UnityEngine;
using UnityEngine.UI;

public class Alpha : MonoBehaviour
{
    [SerializeField]
    private GameObject _canvas;
    private Image image;

    float _alpha;
    void Start()
    {
        image = transform.GetComponent<Image>();
        Destroy(_canvas,0.5f);
    }
    void Update()
    {
        // Alpha climbs at 2 per second until it reaches 0.1, which takes about 0.05 seconds. After
        // that the colour alpha restarts from _alpha2 at 0.3 and falls at the same rate, reaching
        // 0 after another 0.15 seconds.
        if(_alpha <0.1f)
        {
            _alpha += Time.deltaTime * 2f;
            image.color = new Color(1, 0, 0, _alpha);
        }
        else
        {

            Debug.Log("ss");
            _alpha2-= Time.deltaTime * 2f;
            image.color = new Color(1, 0, 0, _alpha2);
        }
    }

    private float _alpha2=0.3f;
}
