using UnityEngine;

public class PlayerController : MonoBehaviour {

	public static PlayerController _obj;

	void Awake(){

		_obj=this;

	}

	public void PauseGame(){

		GameManager._obj.b_isGamePaused=true;
		GameManager._obj.PauseGame();

	}

	public void ResumeGame(){

		GameManager._obj.b_isGamePaused=false;
		GameManager._obj.ResumeGame();

	}

}
