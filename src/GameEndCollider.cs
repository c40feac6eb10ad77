/*
 * Keeps an arrow turned toward the level's end zone. When the player enters the trigger, the level
 * is ended through one of three routes, chosen by the loaded scene.
 */
using UnityEngine;

public class GameEndCollider : MonoBehaviour {
	public GameObject Arrow;
	private GameManager GM;
	void Start () {
		if(Application.loadedLevel==2){
			GM = GameObject.Find("GameManager").GetComponent<GameManager>();
		} 
		if(Arrow){
			Arrow.SetActive(true);
		}

	}
	void Update() {
		if(Arrow && Arrow.activeSelf){
			Arrow.transform.LookAt(gameObject.transform);
		}
	}
	void OnTriggerEnter (Collider colObj) {
		if(colObj.tag=="Player"){
			if(Arrow){
				Arrow.SetActive(false);
			}
			// GM is only looked up in Start when the loaded level index is 2, so this is the only
			// branch that may use it.
			if(Application.loadedLevel==2) {
				GM.LevelSuccess();
			} else if(Application.loadedLevelName=="RaftScene") {
				GameObject.Find("UIManager").GetComponent<UIManager>().ShowLevelSuccess();
			} else {
				colObj.GetComponent<HealthScript>().callGameComplete();
			}
		}
	}



}
