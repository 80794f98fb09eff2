/*
 * Links a slider to the mixer parameter Master: Start copies the parameter's current value into
 * the slider, and each change writes the slider value back unchanged.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class ValueSlider : MonoBehaviour
{
    private Slider slider;

    public AudioMixer audioMixer;

    void Start()
    {
        slider = GetComponent<Slider>();

        audioMixer.GetFloat("Master", out float value);

        slider.value = value;

        slider.onValueChanged.AddListener(ValueChange);
    }

    public void ValueChange(float value)
    {
        audioMixer.SetFloat("Master", value);
    }

}
