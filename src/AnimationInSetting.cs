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
	void AnimeBtn(GameObject g1,GameObject g2)
	{
		// g1 is deactivated only after its 0.1s collapse, and g2 is activated then while its 0.2s
		// grow is running.
		g1.transform.DOScaleY(0, 0.1f).OnComplete(()=> {
			g2.SetActive(true);
			g1.SetActive(false);
		});
		g2.transform.DOScaleY(1,0.2f);
	}
	void SizeBtn(GameObject g1,GameObject g2)
	{
		// The selected tab button shows at 1.2 scale.
		g1.transform.localScale = new Vector3(1.2f, 1.2f, 1);   
		g2.transform.localScale = new Vector3(1, 1, 1);   
	}
}
