using UnityEngine;

public class ChangeScene : MonoBehaviour
{
    // Static, so that they outlast a scene load.
    public static bool isDiff;
    public static bool isNext;
}
