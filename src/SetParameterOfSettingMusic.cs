/*
 * Settings panel for music, sound and the control type, all stored in GameData. Start copies the
 * stored flags into the toggles, mutes the MasterAudio playlists or mixer to match, and slides
 * each check knob to x 20 for on or -20 for off. The click handlers move the knob and save the
 * toggle state. ChangeJoyStick switches GameData.Joystick between 0 and 1 and updates the label.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine.UI;

public class SetParameterOfSettingMusic : MonoBehaviour {

    public Toggle music, sound;
    public Text txtJoystick;
    public Transform checkMusic;
    public Transform checkSound;

    void Start()
    {
        CheckSoundFirst();
        CheckJoystick(GameData.Instate.Joystick);
    }

    void CheckSoundFirst()
    {
        music.isOn = GameData.Instate.EnableMusic;
        sound.isOn = GameData.Instate.EnableSound;
        MasterAudio.PlaylistsMuted = !music.isOn;
        MasterAudio.MixerMuted = !sound.isOn;
        if(sound.isOn)
            checkSound.DOLocalMoveX(20, 0.2f);
        else
            checkSound.DOLocalMoveX(-20, 0.2f);

        if(music.isOn)
            checkMusic.DOLocalMoveX(20, 0.2f);
        else
            checkMusic.DOLocalMoveX(-20, 0.2f);
    }

    public void ClickMusic()
    {
        // The knob position comes from the old stored flag, which is read before it is overwritten
        // with music.isOn. For example, a stored true moves the knob to -20.
        if (GameData.Instate.EnableMusic)
            checkMusic.DOLocalMoveX(-20, 0.2f);
        else
            checkMusic.DOLocalMoveX(20, 0.2f);
        GameData.Instate.EnableMusic = music.isOn;
        MasterAudio.PlaylistsMuted = !music.isOn;
    }

    public void ClickSound()
    {
        // This follows the same order as ClickMusic: the old EnableSound sets the knob, then the
        // toggle's state is saved and applied to the mixer.
        if (GameData.Instate.EnableSound)
            checkSound.DOLocalMoveX(-20, 0.2f);
        else
            checkSound.DOLocalMoveX(20, 0.2f);
        GameData.Instate.EnableSound = sound.isOn;
        MasterAudio.MixerMuted = !sound.isOn;
    }

    public void ChangeJoyStick()
    {
        // Any value other than 0 or 1 is left unchanged, and CheckJoystick sets no label for it.
        if (GameData.Instate.Joystick == 1)
            GameData.Instate.Joystick = 0;
        else if (GameData.Instate.Joystick == 0)
            GameData.Instate.Joystick = 1;
        CheckJoystick(GameData.Instate.Joystick);
    }

    void CheckJoystick(int value)
    {
        switch(value)
        {
            case 1:
                txtJoystick.text = "Use Joystick";
                break;
            case 0:
                txtJoystick.text = "Use Keypad";
                break;
        }
    }
}
