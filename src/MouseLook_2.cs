using UnityEngine;

public class MouseLook_2 : MonoBehaviour
{
    public enum RotationAxes
    {
        MouseXAndY,
        MouseX,
        MouseY
    }

    public RotationAxes axes;
    public float sensitivityX = 15f;
    public float sensitivityY = 15f;
    public float minimumX = -360f;
    public float maximumX = 360f;
    public float minimumY = -60f;
    public float maximumY = 60f;
    /// <summary>
    /// Accumulated pitch, kept between minimumY and maximumY; yaw is read back from the transform
    /// instead of being stored.
    /// </summary>
    private float rotationY;

    /// <summary>
    /// Each frame, rotates the object from mouse movement, around yaw, pitch or both, as chosen by
    /// axes.
    /// </summary>
    private void Update()
    {
        if (axes == RotationAxes.MouseXAndY)
        {
            float rotationX = transform.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityX;
            rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
            rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
            // Pitch is negated because a positive x rotation tilts the view down, so moving the
            // mouse up looks up.
            transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0f);
        }
        else if (axes == RotationAxes.MouseX)
        {
            transform.Rotate(0f, Input.GetAxis("Mouse X") * sensitivityX, 0f);
        }
        else
        {
            rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
            rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
            transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0f);
        }
    }

    private void Start()
    {
        // Freezing the Rigidbody's rotation stops physics from turning the object against the
        // mouse-driven rotation.
        if (GetComponent<Rigidbody>())
        {
            GetComponent<Rigidbody>().freezeRotation = true;
        }
    }
}
