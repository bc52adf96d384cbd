/*
 * A pooled gift effect that floats straight down from a start point to a fixed height. When
 * Explosion is called, after a delay it shows the burst, reports its position once through
 * Callback, and then deactivates itself.
 */
using CalviNor;
using UnityEngine;
using System.Collections;

public class GiftEffectHandler : MonoBehaviour
{
    [SerializeField]
    private FloatingAnimator giftAnimator;

    [SerializeField]
    private GameObject giftEffect;

    [SerializeField]
    private GameObject giftExplosion;

    [SerializeField]
    private float targetY = -0.4f;

    public MethodVector Callback
    {
        get;
        set;
    }

    public void Play(Vector3 position)
    {
        // The x and z of the start point are kept, so only the height changes.
        giftAnimator.Set(position, new Vector3(position.x, targetY, position.z));
        giftEffect.SetActive(true);
        giftAnimator.Play();
    }

    /// <summary>
    /// Hiding both children on disable means a pooled instance starts clean the next time it is
    /// used.
    /// </summary>
    private void OnDisable()
    {
        giftEffect.SetActive(false);
        giftExplosion.SetActive(false);
    }

    public void Explosion()
    {
        StartCoroutine(DelayExplosion());
    }

    /// <summary>
    /// The callback runs at most once and is then cleared, so a reused instance cannot fire an old
    /// callback. The object deactivates 1.5 s after the burst, 2.5 s after Explosion is called.
    /// </summary>
    private IEnumerator DelayExplosion()
    {
        yield return new WaitForSeconds(1f);
        giftExplosion.SetActive(true);
        giftEffect.SetActive(false);

        if (Callback != null)
        {
            Callback(transform.position);
            Callback = null;
        }

        yield return new WaitForSeconds(1.5f);
        gameObject.SetActive(false);
    }
}
