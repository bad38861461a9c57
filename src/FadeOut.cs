/*
 * Each frame moves the CanvasGroup alpha on its own GameObject by fadeSpeed times the frame time:
 * down while fadeOut is set, up while fadeIn is set.
 */
using UnityEngine;

public class FadeOut : MonoBehaviour
{
    public bool fadeOut;
    public bool fadeIn;
    public float fadeSpeed = 1;

    void Update()
    {
        if (fadeOut)
        {
            GetComponent<CanvasGroup>().alpha -= fadeSpeed * Time.deltaTime;
        }
        if (fadeIn)
        {
            GetComponent<CanvasGroup>().alpha += fadeSpeed * Time.deltaTime;
        }
    }
}
