/*
 * Ties the sound and music buttons to the settings saved in GameData. Start applies the stored
 * flags and volume to MasterAudio and the button sprites, then plays "start game". Each click
 * handler flips its flag, swaps the sprite and sets the matching mute.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class BtnSoundMusic : MonoBehaviour
{
	public tk2dSprite btMusic;

	public tk2dSprite btSound;

	private void Start()
	{
		SetSoundFirst();
		MasterAudio.PlaySound("start game");
	}

	private void SetSoundFirst()
	{
		btSound.spriteId = ((!GameData.Instate.EnableSound) ? 20 : 18);
		btMusic.spriteId = ((!GameData.Instate.EnableMusic) ? 19 : 17);
		MasterAudio.PlaylistsMuted = !GameData.Instate.EnableMusic;
		MasterAudio.MixerMuted = !GameData.Instate.EnableSound;
		// Volume is only applied here; the click handlers change mute state alone.
		MasterAudio.MasterVolumeLevel = GameData.Instate.Volume;
		MasterAudio.PlaylistMasterVolume = GameData.Instate.Volume;
	}

	public void OnClickButtonSound()
	{
		GameData.Instate.EnableSound = !GameData.Instate.EnableSound;
		btSound.spriteId = ((!GameData.Instate.EnableSound) ? 20 : 18);
		MasterAudio.MixerMuted = !GameData.Instate.EnableSound;
	}

	public void OnClickButtonMusic()
	{
		GameData.Instate.EnableMusic = !GameData.Instate.EnableMusic;
		btMusic.spriteId = ((!GameData.Instate.EnableMusic) ? 19 : 17);
		MasterAudio.PlaylistsMuted = !GameData.Instate.EnableMusic;
	}
}
