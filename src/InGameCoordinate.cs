using UnityEngine;

/// <summary>
/// Get coordinate in InGame scene
/// </summary>
public class InGameCoordinate : SceneInstance<InGameCoordinate>
{
    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Get Coordinate by giving horizontal and vertical position
    /// </summary>
    /// <param name="h">Left / Right / Center</param>
    /// <param name="v">Up / Down / Center</param>
    public Vector3 GetCoordinate(Horizontal h, Vertical v)
    {
        // Screen pixel (0,0) at depth 5 gives the bottom-left world corner. The other edges are
        // its mirror images, so the camera is taken to be centred on the origin.
        Vector3 extent = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 5));

        Vector3 returnValue = new Vector3(0, 0, 0);

        switch (h)
        {
            case Horizontal.Left:
                returnValue.x = extent.x;
                break;
            case Horizontal.Right:
                // Right is the negated left edge.
                returnValue.x = -extent.x;
                break;
            case Horizontal.Center:
                returnValue.x = 0;
                break;
        }

        switch (v)
        {
            case Vertical.Down:
                returnValue.y = extent.y;
                break;
            case Vertical.Up:
                // Up is the negated bottom edge.
                returnValue.y = -extent.y;
                break;
            case Vertical.Center:
                returnValue.y = 0;
                break;
        }

        return returnValue;
    }

    public Vector3 BattleCenter { get { return transform.position; } }
}
