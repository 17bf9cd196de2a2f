/*
 * Abstract Unity component base whose subclasses display a given tip text.
 */
using UnityEngine;

public abstract class UAlertTipItem : MonoBehaviour
{
    public abstract void SetText(string tip);
}
