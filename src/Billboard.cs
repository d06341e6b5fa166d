/*
 * Aligns this object's forward and up with the facing camera's rotation, once at Start in play
 * mode and every Update while editing.
 */
using UnityEngine;
[ExecuteInEditMode]
public class Billboard : MonoBehaviour
{
    public Camera FacingCamera = null;
    void Start ()
    {
        LookAtCamera();
    }

    void Update ()
    {
        if(!Application.isPlaying)
        {
            LookAtCamera();
        }
    }

    void LookAtCamera()
    {
        if(FacingCamera != null)
        {
            transform.LookAt(transform.position + FacingCamera.transform.rotation * Vector3.forward,
                FacingCamera.transform.rotation*Vector3.up);
        }
    }
}
