using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MoreGamesData : MonoBehaviour {

	public static MoreGamesData _obj;

	public GameObject m_strip;

	public GameObject strip_parent;

	private List<GameObject> stripArray = new List<GameObject>();

	void Awake(){

		_obj=this;

	}

	void Start(){

		InitGrid();
		SetMoreGamesImage();

	}

	public void InitGrid(){

		for(int i=stripArray.Count;i<ThirdParties.i.moreGamesList.Count;i++){

			GameObject newGameObject = Instantiate(m_strip,new Vector3(0,0,0),Quaternion.identity) as GameObject;
			newGameObject.transform.SetParent(strip_parent.transform);
			newGameObject.name=i.ToString();
			newGameObject.transform.localScale=new Vector3(1,1,1);
			stripArray.Add(newGameObject);

		}

	}

	public void SetMoreGamesImage(){

		for(int i=0;i<stripArray.Count;i++){

			stripArray[i].transform.GetChild(0).GetComponent<Text>().text=ThirdParties.i.moreGamesList[i].game_name;
			stripArray[i].transform.GetChild(1).GetComponent<RawImage>().texture=ThirdParties.i.moreGamesList[i].image;

		}

	}

}
