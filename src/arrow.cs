using UnityEngine;

/// <summary>
/// Turns to face its goal on every frame.
/// </summary>
public class arrow : MonoBehaviour
{
    public Transform goal;

    void Update()
    {
        transform.LookAt(goal);
    }
}
