/*
 * Toggles an options panel with Escape. It wires the panel's children, found by name under
 * "Panel", to SoundManager volume changes and to quitting the application.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetOption : MonoBehaviour
{
    Slider bgmSlider;
    Slider seSlider;
    Button exitBtn;

    [SerializeField]GameObject panel;

    bool onPanel = false;

    void Awake()
    {
        // Finding the panel here replaces any Inspector reference. Renaming these child objects
        // breaks the lookups.
        panel = transform.Find("Panel").gameObject;
        bgmSlider = panel.transform.Find("BgmSlider").GetComponent<Slider>();
        seSlider = panel.transform.Find("SeSlider").GetComponent<Slider>();
        exitBtn = panel.transform.Find("Exit").GetComponent<Button>();
        exitBtn.onClick.AddListener(Exit);

        bgmSlider.onValueChanged.AddListener(BgmVolumeChange);
        seSlider.onValueChanged.AddListener(SeVolumeChange);
    }

    private void Update() {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            showSlider();
        }
    }

    void showSlider()
    {
        onPanel = !onPanel;
        panel.SetActive(onPanel);
    }


    void Exit()
    {
        Application.Quit();
    }

    void SeVolumeChange(float volume)
    {
        SoundManager.instance.seVolume = volume;
        // The sample plays only when the effect source is idle, so dragging the slider doesn't
        // restart it every frame.
        if (!SoundManager.instance.seSource.isPlaying)
        {
            SoundManager.instance.SePlay("SoundSet");
        }
    }

    void BgmVolumeChange(float volume)
    {
        SoundManager.instance.bgmVolume = volume;
        if (!SoundManager.instance.seSource.isPlaying)
        {
            SoundManager.instance.SePlayVolume("SoundSet", volume);
        }
        // The music source's volume is set directly, so the change is heard at once.
        SoundManager.instance.bgmSource.volume = volume;

    }
}
