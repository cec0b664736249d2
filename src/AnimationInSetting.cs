using UnityEngine;
using DG.Tweening;

public class AnimationInSetting : MonoBehaviour
{
	public GameObject Shake;
	public GameObject Music;
	public GameObject BtnShake;
	public GameObject BtnMusic;

	void Start () 
	{
		Shake.transform.localScale = new Vector3(1, 0, 1);
		Music.transform.localScale = new Vector3(1, 1, 1);  
	}

	public void ClickMusic()
	{
		AnimeBtn(Shake, Music);
		SizeBtn(BtnMusic, BtnShake);
	}
	public void ClickShake()
	{
		AnimeBtn(Music, Shake);
		SizeBtn(BtnShake, BtnMusic);
	}
	void AnimeBtn(GameObject hidden,GameObject shown)
	{
		// hidden is deactivated only after its 0.1s collapse, and shown is activated then while its 0.2s
		// grow is running.
		hidden.transform.DOScaleY(0, 0.1f).OnComplete(()=> {
			shown.SetActive(true);
			hidden.SetActive(false);
		});
		shown.transform.DOScaleY(1,0.2f);
	}
	void SizeBtn(GameObject selected,GameObject other)
	{
		// The selected tab button shows at 1.2 scale.
		selected.transform.localScale = new Vector3(1.2f, 1.2f, 1);   
		other.transform.localScale = new Vector3(1, 1, 1);   
	}
}
