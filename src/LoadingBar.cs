using UnityEngine;
using UnityEngine.UI;

public class LoadingBar : MonoBehaviour {

	Image BarImage;
	public bool canFill=true;
	public float FillInTime = 0.25f;
	// Use this for initialization
	void Start () {
		BarImage = GetComponent<Image>();

	}

	// Update is called once per frame
	void Update () {
		// With FillInTime 0.25, the bar fills from empty in about 4 seconds.
		if(BarImage.fillAmount <= 1)
		{
			BarImage.fillAmount += Time.deltaTime * FillInTime;
		}
	}
}
