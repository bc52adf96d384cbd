/*
 * Forces weak points on while this object is active, and every 0.2 seconds finds the weak point
 * under the scene's WeakPointGenerator. It moves the tap animation onto that weak point and
 * reparents the weak point under this object. WeakPointAttack fires a weak-point tap attack, and
 * disabling clears the force flag.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class WeakPointTutorial : MonoBehaviour
{
    [SerializeField]
    protected GameObject tapAnimation;

    public GameObject TapAnimation {
        get {
            return tapAnimation;
        }
    }

    private WeakPointHandler weakpoint;

    private void Start()
    {
        DataCenter.Instance.ActiveForceWeakPoint = true;
        StartCoroutine(DetectWeakPoint());
    }

    private IEnumerator DetectWeakPoint()
    {
        // The loop has no exit and runs until Unity stops the coroutine. The cached handler is
        // searched for again after it is destroyed.
        while (true)
        {
            yield return new WaitForSeconds(0.2f);
            if (weakpoint == null)
                weakpoint = SceneInstance<WeakPointGenerator>.Instance.gameObject.GetComponentInChildren<WeakPointHandler>();
            if (weakpoint != null)
            {
                if (!tapAnimation.activeSelf)
                    tapAnimation.SetActive(true);
                tapAnimation.transform.position = weakpoint.transform.position;
                weakpoint.transform.SetParent(transform);
                weakpoint.transform.SetSiblingIndex(1);
            }
        }
    }

    public void WeakPointAttack()
    {
        SceneInstance<ActionController>.Instance.TriggerTapAttack(AttackType.WeakPoint);
    }

    private void OnDisable()
    {
        DataCenter.Instance.ActiveForceWeakPoint = false;
    }
}
