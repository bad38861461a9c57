/*
 * Slides a UI element horizontally over 0.2 seconds with LeanTween: MoveIn goes to local x 0 and
 * MoveOut to moveOutDistance. The first instance to wake becomes Instance.
 */
using UnityEngine;

public class UIAnimation : MonoBehaviour
{
    public static UIAnimation Instance;
    public float moveOutDistance = 1000;

    private void Awake()
    {
        if (!Instance)
        {
            Instance = this;
        }
    }

    public void MoveIn(GameObject element)
    {
        LeanTween.moveLocalX(element, 0, 0.2f);
    }

    public void MoveOut(GameObject element)
    {
        LeanTween.moveLocalX(element, moveOutDistance, 0.2f);
    }
}
