/*
 * Test helper whose DeleteAllKey erases every saved PlayerPrefs key, such as "IsRated" and
 * "Vibrations".
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using UnityEngine.UI;

public class test : MonoBehaviour {

    void OnEnable()
    {
	}

	void OnDisable()
	{

	}

    public void DeleteAllKey()
    {
		PlayerPrefs.DeleteAll();
    }
}
