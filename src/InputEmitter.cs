/*
 * On each left mouse release, spawns a pooled projectile at the cursor and launches it along a
 * gravity path toward targetObject. The aim point is randomly offset. A PointToPointAnimator is
 * added only if the projectile lacks one. When the flight ends, the callback spawns the explosion
 * object and deactivates the projectile. If an explosion is configured, it also invokes the named
 * action on the target's CharacterMovement.
 */
using UnityEngine;

using CalviNor;

public class InputEmitter : MonoBehaviour {
    [SerializeField] protected string emitObject;
    [SerializeField]
    protected string explsionObject;
    [SerializeField]
    protected Transform targetObject;
    [SerializeField]
    protected Vector3 targetError = Vector3.zero;
    [SerializeField] protected float speed = 1;
    [SerializeField]
    protected string triggerActionAtEnd = "Hurt";
 
    void Update ()
    {
        if (Input.GetMouseButtonUp(0))
        {
            GameObject g = ReuseableObjectManager.Instantiate(emitObject, Camera.main.ScreenToWorldPoint(Input.mousePosition), Quaternion.identity);
            g.transform.SetParent(transform); // Group up all emitting objects
            PointToPointAnimator point = g.GetComponent<PointToPointAnimator>();
            // Auto-direction and the end callback are set up only when the component is first
            // added. A reused projectile that already has one keeps its earlier callback.
            if (point == null)
            {
                point = g.AddComponent<PointToPointAnimator>();
                point.SetAutoDirection(true, 90);
                point.SetCallback(delegate
                {
                    TriggerExplsion(g.transform.position); // Create explsion object
                    g.SetActive(false); // Free emitting objects
                });
            }
            Vector3 from = PGMath.ClearZ(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            Vector2 err = Random.insideUnitCircle;
            // Each axis offset is targetError times a random point in the unit circle, while z
            // gets targetError.z unscaled. For example, targetError (2,1,0) and err (0.5,-0.5)
            // give an offset of (1,-0.5,0).
            Vector3 to = PGMath.ClearZ(targetObject.position) + new Vector3(targetError.x * err.x, targetError.y * err.y, targetError.z);            
            // The third argument is distance divided by speed. For example, 10 units at speed 2
            // gives 5.
            point.Play(from, to, Vector3.Distance(from, to) / speed, PointToPointAnimator.PathType.Gravity);
        }
    }

    public void TriggerExplsion(Vector3 p)
    {
        if (!string.IsNullOrEmpty(explsionObject)) // Create explsion object if there is some
        {
            GameObject g = ReuseableObjectManager.Instantiate(explsionObject, p, Quaternion.identity);
            g.SetActive(true);

            if (!string.IsNullOrEmpty(triggerActionAtEnd))
            {
                CharacterMovement movement = targetObject.GetComponent<CharacterMovement>();
                if(movement != null)
                {
                    // Invoke calls the method with this name on the CharacterMovement, for example
                    // "Hurt" calls Hurt(). This only happens when an explosion object is
                    // configured.
                    movement.Invoke(triggerActionAtEnd, 0);
                }
            }
        }
    }
}
