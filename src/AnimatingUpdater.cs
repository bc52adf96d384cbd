/*
 * Base for per-frame animators: Update works out the elapsed time and passes it to UpdateProgress,
 * using real time instead of scaled frame time when ignoreTimescale is set, so animation continues
 * while Time.timeScale is zero.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class AnimatingUpdater : MonoBehaviour {

    [SerializeField]
    protected bool ignoreTimescale;
    protected float lastRealTime;

    public bool IgnoreTimescale {
        get { return ignoreTimescale; }
        set {
            if (value) {
                // Resynchronize so that the first unscaled step does not count time that passed
                // while scaled time was in use.
                lastRealTime = Time.realtimeSinceStartup;
            }
            ignoreTimescale = value;
        }
    }
    protected virtual void OnEnable() {
        lastRealTime = Time.realtimeSinceStartup;
    }

    protected virtual void Update() {
        float dt = Time.deltaTime;
        if (ignoreTimescale) {
            dt = Time.realtimeSinceStartup - lastRealTime;
            lastRealTime = Time.realtimeSinceStartup;
        }
        UpdateProgress(dt);
    }

    protected abstract void UpdateProgress(float deltaTime);
}
