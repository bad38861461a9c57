/*
 * Records whether OnCollisionEnter has arrived; once set, the flag is never cleared.
 */
using UnityEngine;

public class Frisbee : MonoBehaviour
{
    bool collided;

    public bool CheckCollisionStatus()
    {
        return collided;
    }

    void OnCollisionEnter()
    {
        collided = true;
    }
}
