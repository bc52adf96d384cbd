using UnityEngine;

public class UILoadingSpinner : MonoBehaviour
{
    /// <summary>
    /// Degrees per second.
    /// </summary>
    public float factor = 500f;
    // Update is called once per frame
    void Update()
    {
        // Vector3.back turns it clockwise, the same speed at any frame rate.
        transform.Rotate(Vector3.back * Time.deltaTime * factor);
    }
}
