/*
 * Sets its object's scale instantly to zero or to 25 on every axis, with no animation.
 */
using DG.Tweening;
using UnityEngine;

public class MapRoleScaleController:MonoBehaviour {

    public void StartScaleTweenSmall()
    {
        gameObject.transform.localScale = Vector3.zero;
    }

    public void StartScaleTweenBig()
    {
        gameObject.transform.localScale = Vector3.one*25f;
    }
}
