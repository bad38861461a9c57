// Stand-in for LeanTween: with no renderer to animate, each move lands at once.
using UnityEngine;

public static class LeanTween
{
    public static void moveLocalX(GameObject gameObject, float to, float time) => gameObject.transform.localPosition.x = to;

    public static void moveLocalY(GameObject gameObject, float to, float time) => gameObject.transform.localPosition.y = to;
}
