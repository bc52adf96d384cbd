/*
 * Jitters this object's position and rotation around the pose that Shake captures. Strength falls
 * by a fixed amount each frame until it reaches zero. The object then snaps to (0, 0, -100) with
 * identity rotation, not to the captured pose. Awake registers the scene instance.
 */
using UnityEngine;

public class CameraShaker : SceneInstance<CameraShaker>
{
    #region declaration

    public enum IntensityLevel
    {
        Low = 1,
        Middle = 2,
        High = 3
    }

    private const float baseShakeDecay = 0.0003f;
    private const float baseIntensity = 0.001f;

    private Vector3 originPosition;
    private Quaternion originRotation;
    private float shakeDecay;
    private float shakeIntensity;

    #endregion

    private void Awake()
    {
        instance = this;
    }

    private void Update()
    {
        if (shakeIntensity > 0)
        {
            transform.position = originPosition + Random.insideUnitSphere * shakeIntensity;
            // Raw quaternion components are offset by up to a fifth of the intensity.
            transform.rotation = new Quaternion(
                                    originRotation.x + Random.Range( -shakeIntensity , shakeIntensity) * .2f,
                                    originRotation.y + Random.Range(-shakeIntensity, shakeIntensity) * .2f,
                                    originRotation.z + Random.Range(-shakeIntensity, shakeIntensity) * .2f,
                                    originRotation.w + Random.Range(-shakeIntensity, shakeIntensity) * .2f);
            shakeIntensity -= shakeDecay;
            if (shakeIntensity <= 0f)
            {
                EndShake();
            }
        }
    }

    public void Shake(IntensityLevel iLevel)
    {
        originPosition = transform.position;
        originRotation = transform.rotation;
        int intensityValue = (int)iLevel;
        // Higher levels start stronger and decay more slowly. Low gives 0.001 minus 0.0003 per
        // frame, about 4 frames. Middle gives 0.002 minus 0.00015, 14 frames. High gives 0.003
        // minus 0.0001, 30 frames.
        shakeIntensity = baseIntensity * intensityValue;
        shakeDecay = baseShakeDecay / intensityValue;
    }

    private void EndShake()
    {
        transform.position = new Vector3(0, 0, -100);
        transform.rotation = Quaternion.identity;
    }
}
