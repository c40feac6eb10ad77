using UnityEngine;

/// <summary>
/// Mouse-look that clamps vertical pitch and optionally limits the script to one axis.
/// </summary>
public class MouseLook_2 : MonoBehaviour
{
    public enum RotationAxes
    {
        MouseXAndY,
        MouseX,
        MouseY
    }

    public MouseLook_2.RotationAxes axes;
    public float sensitivityX = 15f;
    public float sensitivityY = 15f;
    public float minimumX = -360f;
    public float maximumX = 360f;
    public float minimumY = -60f;
    public float maximumY = 60f;
    private float rotationY;

    private void Update()
    {
        if (this.axes == MouseLook_2.RotationAxes.MouseXAndY)
        {
            // Yaw builds on the current angle because it has no limit, while pitch is kept in its
            // own field.
            float num = base.transform.localEulerAngles.y + Input.GetAxis("Mouse X") * this.sensitivityX;
            this.rotationY += Input.GetAxis("Mouse Y") * this.sensitivityY;
            // Pitch is tracked separately because the value read back from localEulerAngles wraps
            // into 0 to 360, which would break the clamp. With the defaults it stays between -60
            // and 60.
            this.rotationY = Mathf.Clamp(this.rotationY, this.minimumY, this.maximumY);
            // Negated so that moving the mouse up tilts the view up, because a positive x rotation
            // tips it down.
            base.transform.localEulerAngles = new Vector3(-this.rotationY, num, 0f);
        }
        else if (this.axes == MouseLook_2.RotationAxes.MouseX)
        {
            base.transform.Rotate(0f, Input.GetAxis("Mouse X") * this.sensitivityX, 0f);
        }
        else
        {
            this.rotationY += Input.GetAxis("Mouse Y") * this.sensitivityY;
            this.rotationY = Mathf.Clamp(this.rotationY, this.minimumY, this.maximumY);
            base.transform.localEulerAngles = new Vector3(-this.rotationY, base.transform.localEulerAngles.y, 0f);
        }
    }

    private void Start()
    {
        if (base.GetComponent<Rigidbody>())
        {
            // Stops physics from rotating the body against the look input.
            base.GetComponent<Rigidbody>().freezeRotation = true;
        }
    }
}
