/*
 * Plays the logo intro. Start marks the game as opened, finds the Animator on each logo's "Image"
 * child and loads the loading scene additively. Each frame, once the first animator is in its
 * "Done" state, the second logo is shown.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AnimationLogo : MonoBehaviour
{
    [SerializeField]
    private Transform GARLAVIO;
    [SerializeField]
    private Transform SuperTank;

    Animator animatorGarlavio;
    Animator animatorTank;
    bool isLoadScene = false;

    public static bool isOpenGame = false;

    void Start()
    {
        isOpenGame = true;
        animatorGarlavio = GARLAVIO.FindChild("Image").GetComponent<Animator>();
        animatorTank = SuperTank.FindChild("Image").GetComponent<Animator>();
        isLoadScene = true;
        SceneManager.LoadScene("LoaddingScene", LoadSceneMode.Additive);
    }

    void Update()
    {
        if (animatorGarlavio.GetCurrentAnimatorStateInfo(0).IsName("Done"))
        {
            SuperTank.gameObject.SetActive(true);
        }
        // The flag is cleared on the first frame the second animator is in "Done", and it stays
        // cleared after that.
        if (animatorTank.GetCurrentAnimatorStateInfo(0).IsName("Done") && isLoadScene)
        {
            isLoadScene = false;
        }
    }
}
