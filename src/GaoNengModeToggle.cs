/*
 * Stores the toggle's state in PlayerPrefs under gaoNengMode as 1 or 0 and restores it in Start.
 * It also shows adsPanel the first time OnClick runs, recorded under gaoNengFirst.
 */
using UnityEngine;
using UnityEngine.UI;

public class GaoNengModeToggle : MonoBehaviour
{
    public Toggle toggle;

    public GameObject adsPanel;
    void Start()
    {
        //如果开启了高能模式
        if (PlayerPrefs.GetInt("gaoNengMode", 0) == 1)
            toggle.isOn = true;
    }
    public void OnClick()
    {
        int value = toggle.isOn ? 1 : 0;
        PlayerPrefs.SetInt("gaoNengMode", value);

        // gaoNengFirst defaults to 0, so adsPanel opens on the first click only, whether that
        // click turned the toggle on or off.
        if (PlayerPrefs.GetInt("gaoNengFirst", 0) == 0)
        {
            adsPanel.SetActive(true);
            PlayerPrefs.SetInt("gaoNengFirst", 1);
        }
    }
}
