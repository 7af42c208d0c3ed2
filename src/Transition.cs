/*
 * Fades every child Image from black to white, holds it there, then fades back to black and loads
 * NextScreen. Start blackens the images; each frame Update picks a phase from the elapsed
 * delayTime, and ChangeAllComponentsColor paints the images and advances the clocks, so the phases
 * only progress while something is painted.
 */
using UnityEngine;
using UnityEngine.UI;

public class Transition : MonoBehaviour
{
    [SerializeField]
    private float fadeInTime = 1.0f;
    [SerializeField]
    private float showingTime = 3.0f;
    [SerializeField]
    private float fadeOutTime = 1.0f;

    public string NextScreen;
    private float delayTime;
    /// <summary>
    /// Fade-out brightness starting at 1; with fadeOutTime 1 and 0.25-second frames it paints 1,
    /// 0.75, 0.5, 0.25.
    /// </summary>
    private float reverse;

    private Image[] components;

    // Use this for initialization
    void Start()
    {
        delayTime = 0;
        reverse = 1;

        components = GetComponentsInChildren<Image>();

        foreach (Image image in components)
            image.color = new Color(0, 0, 0);
    }

    // Update is called once per frame
    void Update()
    {
        // The fade-in brightness is delayTime over fadeInTime, climbing from black to white over
        // fadeInTime seconds.
        if (delayTime <= fadeInTime)
            ChangeAllComponentsColor(delayTime / fadeInTime, delayTime / fadeInTime, delayTime / fadeInTime);
        else if (delayTime > fadeInTime && delayTime <= fadeInTime + showingTime)
            ChangeAllComponentsColor(1, 1, 1);
        else if (delayTime > fadeInTime + showingTime && delayTime <= fadeInTime + showingTime + fadeOutTime
            && !string.IsNullOrEmpty(NextScreen))
        {
            // reverse drops from 1 to 0 over fadeOutTime seconds.
            ChangeAllComponentsColor(reverse, reverse, reverse, true);
        }
        else if (!string.IsNullOrEmpty(NextScreen))
            Application.LoadLevel(NextScreen);
    }

    private void ChangeAllComponentsColor(float r, float g, float b)
    {
        ChangeAllComponentsColor(r, g, b, false);
    }

    private void ChangeAllComponentsColor(float r, float g, float b, bool reverseTime)
    {
        foreach (Image image in components)
            image.color = new Color(r, g, b);

        if (reverseTime)
            reverse -= Time.deltaTime / fadeOutTime;

        // Time advances only here, so with NextScreen empty no branch paints after the hold,
        // delayTime stops growing and the images stay white.
        delayTime += Time.deltaTime;
    }
}
