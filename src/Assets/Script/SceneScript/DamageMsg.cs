/*
 * Floating damage number that rises at speed units per second, fades, and is destroyed after one
 * second.
 */
using TMPro;
using UnityEngine;

public class DamageMsg : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI text;
    [SerializeField]
    private float speed =1f;

    public void _Damage(int atk)
    {
        text.text = atk.ToString();
    }

    void Start()
    {
        Destroy(this.gameObject, 1f);
    }
    void Update()
    {
        transform.Translate(0, speed * Time.deltaTime, 0);
        // The text loses 1 alpha per second, so text that starts fully opaque reaches zero about
        // when Destroy fires.
        text.alpha =text.alpha -  1 *Time.deltaTime;
    }
}
