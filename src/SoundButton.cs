/*
 * Applies the stored sound setting to the MasterAudio mixer on Start; clicks play "score".
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class SoundButton : MonoBehaviour
{
	void Start ()
	{
        MasterAudio.MixerMuted = !GameData.Instate.EnableSound;
	}
	
	public void OpenSoundClick()
	{
		MasterAudio.PlaySound ("score");
	}
}
