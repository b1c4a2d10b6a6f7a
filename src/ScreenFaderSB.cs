/*
 * Fades a UI image's alpha up to 0.35 or down to zero over several frames. Update keeps stepping
 * whichever of IsFadeIn or IsFadeOut is set and clears it at the threshold.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenFaderSB : MonoBehaviour 
{
    public bool IsFadeIn;
    public bool IsFadeOut;
    public Image FaderImage;

    public static ScreenFaderSB SF_Instance;

    private float speed = 1;

    void Start()
    {
        SF_Instance = this;
    }

    void Update()
    {
        if (IsFadeIn)
            FadeIn();
        if (IsFadeOut)
            FadeOut();
    }

    public void FadeIn()
    {
        IsFadeIn = true;
        // Each frame adds 0.01 plus speed × deltaTime. At 60 fps that is about 0.027, so from zero
        // the 0.35 cap is passed after about 14 frames.
        FaderImage.color = new Color(FaderImage.color.r,
            FaderImage.color.g, FaderImage.color.b, FaderImage.color.a + (0.01f + speed * Time.deltaTime));

        if (FaderImage.color.a >= 0.35f)
        {
            IsFadeIn = false;
        }
    }

    public void FadeOut()
    {
        FaderImage.color = new Color(FaderImage.color.r,
           FaderImage.color.g, FaderImage.color.b, FaderImage.color.a - (0.01f + speed * Time.deltaTime));

        if (FaderImage.color.a <= 0)
        {
            IsFadeOut = false;
        }
    }
}
