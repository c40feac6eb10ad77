// Stand-in for the touch-controller asset (outside code): its stick reads the stand-in's input
// axes, set by Host.SetAxis.
using UnityEngine;

public class TouchController : MonoBehaviour {
	public float GetAxis (string axisName) { return Input.GetAxis(axisName); }
	public void ResetController () { Input.ResetInputAxes(); }
}
