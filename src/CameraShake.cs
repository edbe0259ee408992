using UnityEngine;

/// <summary>
/// Jitters camTransform randomly around its resting position for shakeDuration, then puts it back.
/// </summary>
public class CameraShake : MonoBehaviour
{

    public Transform camTransform;

    // How long the object should shake for.
    public float shakeDuration;

    // Amplitude of the shake. A larger value shakes the camera harder.
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;

    Vector3 originalPos;
    
    bool canShake;

    float tempdur;
    //-------------------------------------------------------
    void Awake()
    {
        if (camTransform == null)
        {
            // Falls back to this object's own transform.
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }
    }
    //-------------------------------------------------------
    void OnEnable()
    {
        // The resting position and configured duration are captured on enable, unless a shake is
        // under way. Update counts shakeDuration down to zero, then restores it from tempdur.
        if (canShake) return;
        originalPos = camTransform.localPosition;
        tempdur = shakeDuration;
    }
    //-------------------------------------------------------
    public void ShakeCamera(){
        shakeDuration = tempdur;
        canShake = true;
    }
    //-------------------------------------------------------
    void Update()
    {
        if (!canShake) return;
        if (shakeDuration > 0)
        {
            camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;

            // decreaseFactor scales the countdown. A value of 2 halves the shake length.
            shakeDuration -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            canShake = false;
            shakeDuration = tempdur;
            // Snap back exactly so no offset is left behind.
            camTransform.localPosition = originalPos;
        }
    }
    //-------------------------------------------------------
}
