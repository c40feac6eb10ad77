/*
 * Runs a checkpoint that a tagged car drives into. An arrow points at the checkpoint while it is
 * pending, and entering it shows an interaction button. Pressing the button either fills a fuel
 * slider or, for the object named EndCarPoint, freezes the car. When the slider reaches 1, or the
 * end point is used, the next point is activated and this one deactivates itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class FuelStop : MonoBehaviour {

	private	bool	isDone;
	private bool	isCarInside;
	private bool	canFillFuel;
	public	GameObject	Arrow;
	public 	GameObject	NextPoint;
	public 	GameObject	UIinteractionBtn;
	public	string		tagToCheck;
	public	Slider		FuelSlider;

	void OnEnable () {
		Arrow.SetActive (true);
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (gameObject.activeSelf && !isDone) {
			Arrow.transform.LookAt (gameObject.transform);
		} else
			Arrow.SetActive (false);
	}

	void FixedUpdate(){
		if (canFillFuel) {
			
			if(FuelSlider.gameObject == null)
			{
				print("NO FUEL BAR ASSIGNED");
				return;
			}

			FuelSlider.gameObject.SetActive(true);

			// Adds elapsed time each physics step, so a slider starting at 0 passes the check
			// below after about one second.
			FuelSlider.value +=Time.deltaTime;
			if(FuelSlider.value>=1)
			{
				canFillFuel=false;
				NextPoint.SetActive(true);
				FuelSlider.gameObject.SetActive(false);
				gameObject.SetActive(false);
			}
		}
	}

	void OnTriggerEnter(Collider col){
		if (col.gameObject.CompareTag (tagToCheck)) {
			isCarInside=true;
			UIinteractionBtn.SetActive(true);
			// Replaces the listener of an earlier entry or stop, so one press runs FuelUp once.
			UIinteractionBtn.GetComponent<Button>().onClick.RemoveAllListeners();
			UIinteractionBtn.GetComponent<Button>().onClick.AddListener(() => FuelUp(col.transform.root.gameObject));		
		}
	}
	
	void OnTriggerStay(Collider col)
	{
		if (col.gameObject.CompareTag (tagToCheck)) {
			isCarInside=true;
		}
	}

	void OnTriggerExit(Collider col)
	{
		if (col.gameObject.CompareTag (tagToCheck)) {
			isCarInside=false;
			UIinteractionBtn.SetActive(false);
		}
	}

	public	void FuelUp(GameObject Car){

		// isDone makes any later press do nothing. isCarInside ignores presses once the car has
		// left the trigger.
		if (!isDone && isCarInside) {

			if (gameObject.name == "EndCarPoint") {
				Car.GetComponent<Rigidbody>().isKinematic=true;
				isDone=true;
				UIinteractionBtn.SetActive(false);
				NextPoint.SetActive(true);
				gameObject.SetActive(false);
				return;
			}
			isDone = true;
			canFillFuel = true;
			UIinteractionBtn.SetActive(false);
			
		}
	}
}
