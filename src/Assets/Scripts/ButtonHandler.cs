using UnityEngine;

public class ButtonHandler : MonoBehaviour {

	public static ButtonHandler _obj;

	public bool b_isMoreGamesOn;

	public GameObject moreGamesView;

	void Awake(){

		_obj=this;

	}

	public void ShowScrollView(){

		moreGamesView.SetActive(true);
		b_isMoreGamesOn=true;

	}

	public void HideScrollView(){

		moreGamesView.SetActive(false);
		b_isMoreGamesOn=false;

	}

	public void HideEditName(){

		GameObject.Find("EnterName").GetComponent<RegesterUserScreen>().HideEnterNameBg();
		GameManager._obj.b_editName=false;

	}

}
