/*
 * Shows one car entry in a selectable list: ShowCarInfo loads its icon, greys it out when the
 * user's car port doesn't own it, and sets the toggle's selected look. Clicks pass the car id and
 * toggle to the ChangeCar callback, then swap the background and effect to match the toggle value.
 * For unowned cars, a half-second poll restores full colour once the car is owned, then stops
 * itself.
 */
using UnityEngine;
using zenvodor.app.scene;
public class UIShowCarInfo : MonoBehaviour {
	public UIToggle toggle;
	public UITexture carSprite;
	public UILabel carName;
	public GameObject effect;
	public delegate void ChangeCarFunction(uint carID,UIToggle toggle);
	/// <summary>
	/// Set by the owner and called on each click before the visuals update, so the handler's change
	/// to toggle.value decides which look is shown.
	/// </summary>
	public ChangeCarFunction ChangeCar;

	uint carID;

	GameObject bgSprite;
	DataUserCarPort carPort;

	void Start () {
		carPort=DataUserManager.Singleton().GetUserCarPort();
		bgSprite=toggle.transform.FindChild("Background").gameObject;
		UIEventListener.Get(toggle.gameObject).onClick=SelectionCarToggle;
	}


	public void ShowCarInfo(CarConfigInfo car,bool selected){
		Texture carTex=ResourcesManager.Singleton().LoadCarTextureIconInResources(car.Icon);
		if(carTex!=null){
			carSprite.mainTexture=carTex;
			carSprite.MakePixelPerfect();
		}else{
			carTex=ResourcesManager.Singleton().LoadCarTextureIconInResources("default");
			carSprite.mainTexture=carTex;
			carSprite.MakePixelPerfect();
		}

		carID =car.TypeId;

		// If ShowCarInfo runs before Start, carPort and bgSprite are still null, so they are
		// fetched here.
		if(carPort==null){
			carPort=DataUserManager.Singleton().GetUserCarPort();
		}

		if(!carPort.GetIsOwnCar(car.TypeId)){
			carSprite.m_IsGray=true ;
			carSprite.GetComponent<UIWidget>().alpha=0.7058824f;
			carName.GetComponent<UIWidget>().color=new Color(0.6862745f,0.6862745f,0.6862745f);
			// Repeats every 0.5 s until GetNewCar finds the car owned and cancels itself.
			InvokeRepeating("GetNewCar",0.5f,0.5f);
		}
		
		carName.text=car.Name;
		if(bgSprite==null){
			 bgSprite=toggle.transform.FindChild("Background").gameObject;
		}
		if(selected){
			toggle.value=true;
			bgSprite.SetActive(false);
			effect.SetActive(true);
		}else{
			toggle.value=false;
			bgSprite.SetActive(true);
			effect.SetActive(false);
		}

	}

	public void CancelSelected(){
		toggle.value=false;
		bgSprite.SetActive(true);
		effect.SetActive(false);
	}
	void SelectionCarToggle(GameObject button){
		if(ChangeCar!=null){
			ChangeCar(carID,toggle);
		}
		if(toggle.value){
			bgSprite.SetActive(false);
			effect.SetActive(true);
		}else{
			bgSprite.SetActive(true);
			effect.SetActive(false);
		}
	}

	void GetNewCar(){
		if(carPort.GetIsOwnCar(carID)){
			carSprite.m_IsGray=false;
			carSprite.GetComponent<UIWidget>().alpha=1.0f;
			carName.GetComponent<UIWidget>().color=new Color(1.0f,1.0f,1.0f);
			CancelInvoke("GetNewCar");
		}
	}
}
