/*
 * Common interface for components that restyle themselves by ButtonStatus, or by a simple active
 * flag.
 */
using UnityEngine;

public abstract class StatusSetter : MonoBehaviour
{
    public abstract void SetStatus(ButtonStatus status);

    public abstract void SetUIActive(bool isActive);
}
