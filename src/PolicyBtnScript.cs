/*
 * Opens the privacy policy page in an external browser when its button is clicked.
 */
using UnityEngine;

public class PolicyBtnScript : MonoBehaviour {

	public void BtnClicked()
	{
			Application.OpenURL("http://lanlevik.com/privacy.html");
	}
}
