/*
 * Exposes a time value and an Animator; Update does nothing.
 */
using UnityEngine;

public class DortanorPlayerTest : MonoBehaviour
{
    public float timeCurr;
    public Animator anim;

    void Update()
    {

    }
}
