/*
 * Animator-driven wave that survives scene loads and either swaps two screen objects or covers a
 * scene change. The named StartAnimation sets Util.LoadingScreen, raises the wave, waits one
 * second, then loads the scene; ChangeScreen hides ScreenToClose and shows ScreenToOpen, skipping
 * a null one.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Animator))]
public class WaveTransition : MonoBehaviour
{
    private Animator animator;

    public GameObject ScreenToClose { get; set; }
    public GameObject ScreenToOpen { get; set; }

    // Use this for initialization
    void Awake()
    {
        animator = GetComponent<Animator>();
        DontDestroyOnLoad(this);
    }

    public void StartAnimation()
    {
        animator.SetTrigger("ChangeScreen");
    }

    public void StartAnimation(string tela)
    {
        StartCoroutine(AnimarCarregarTela(tela));
    }

    IEnumerator AnimarCarregarTela(string tela)
    {
        Util.LoadingScreen = true;
        animator.SetTrigger("WaveUp");
        // Time is forced on because WaitForSeconds counts scaled time and would never finish while
        // paused.
        Time.timeScale = 1;

        yield return new WaitForSeconds(1f);

        Util.LoadingScreen = false;
        Application.LoadLevel(tela);

    }

    public void AnimarOndaParaBaixo()
    {
        animator.SetTrigger("WaveDown");
    }

    public void ChangeScreen()
    {
        if (ScreenToClose != null)
            ScreenToClose.SetActive(false);

        if (ScreenToOpen != null)
            ScreenToOpen.SetActive(true);
    }
}
