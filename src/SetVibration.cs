/*
 * Vibration toggle. Start reads the "Vibrations" pref, where 1 means on and a missing key reads as
 * 0, to set the toggle and slide the knob to 20 or -20. Clicks write 1 or 0 to GameData.Vibration.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using DG.Tweening;
public class SetVibration : MonoBehaviour
{
    public Toggle vibration;
    public Transform checkVibration;

    void Start()
    {
        if (PlayerPrefs.GetInt("Vibrations") == 1)
        {
            vibration.isOn = true;
            checkVibration.DOLocalMoveX(20f, 0.2f);
        }
        else
        {
            vibration.isOn = false;
            checkVibration.DOLocalMoveX(-20f, 0.2f);
        }
    }

    public void ClickVibration()
    {
        if (vibration.isOn)
        {
            checkVibration.DOLocalMoveX(20f, 0.2f);
            GameData.Instate.Vibration = 1;
        }
        else
        {
            GameData.Instate.Vibration = 0;
            checkVibration.DOLocalMoveX(-20f, 0.2f);
        }
    }
}
