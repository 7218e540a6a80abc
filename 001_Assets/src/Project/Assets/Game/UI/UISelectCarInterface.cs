/*
 * Runs a car-selection screen that pages a car list into grids of four and lets the player pick up
 * to three owned cars for a race. ShowUI must run first: it stores the RaceInfo and the full car
 * list, which the grid and slot code read. Each quality toggle rebuilds the scroll view, making
 * one grid per page. Clicking a car goes to ChangeCar, which edits raceInfo.selectedCarIDs.
 * RefreshCarPanel then mirrors that list in the three slot objects, and clicking a slot removes
 * its car again. The same RaceInfo is passed on when OK is pressed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using zenvodor.app.scene;

public class UISelectCarInterface : UIBase
{
	public UIGrid uiGrid; 
	public UIScrollView scrollView;
	public UnityEngine.Object gridPrefab;
	public UnityEngine.Object itemPrefab;
	public UnityEngine.Object item_AlphaPrefab;
	public UIToggle toggle_1;
	public UIToggle toggle_2;
	public UIToggle toggle_3;
	public UIToggle toggle_4;
	public UIToggle toggle_5;
	public UIToggle toggle_6;
	public UIToggle toggle_7;
	public GameObject car_1;
	public GameObject car_2;
	public GameObject car_3;
	public UILabel introLabel;
	public UIButton okButton;
	public GameObject m_ShowPagePanel;
	/// <summary>
	/// Set when an unowned activity car sends the player to the activity screen; it lets
	/// ShowTargetQualityCar reload the same toggle and lets RefreshAllCar run.
	/// </summary>
	bool canRefresh;
	GameObject currentTog;
	/// <summary>
	/// Number of grids (pages) built by the last ShowCarsInfo call; each grid is named by its
	/// index.
	/// </summary>
	int gridCount;
	/// <summary>
	/// Zero means not yet computed; CreateNewGrid fills it once from the UI camera.
	/// </summary>
	float scale_x;
	DataConfigCar configCarInstance;
	int currentQuality;
	List<CarConfigInfo> tempCars;
	List<CarConfigInfo> allCarInfos;
	UICenterOnChild centerScript;
	ShowCurrentPagePointsControl showPageScript;
	UIShowActivity showActivity;

	/// <summary>
	/// Car items now in the scroll view, each named by its TypeId so slots can find them by name.
	/// </summary>
	List<GameObject> allCar = new List<GameObject>();
	int currentPage = -2;
	RaceInfo raceInfo;

	/// <summary>
	/// Items per grid page; a new grid starts after every four cars.
	/// </summary>
	int m_ColumnLimit = 4;

	void Start ()
	{
		// All seven toggles share one handler, which tells them apart by GameObject name.
		UIEventListener.Get (toggle_1.gameObject).onClick = ShowTargetQualityCar;
		UIEventListener.Get (toggle_2.gameObject).onClick = ShowTargetQualityCar;
		UIEventListener.Get (toggle_3.gameObject).onClick = ShowTargetQualityCar;
		UIEventListener.Get (toggle_4.gameObject).onClick = ShowTargetQualityCar;
		UIEventListener.Get (toggle_5.gameObject).onClick = ShowTargetQualityCar;
		UIEventListener.Get (toggle_6.gameObject).onClick = ShowTargetQualityCar;
		UIEventListener.Get (toggle_7.gameObject).onClick = ShowTargetQualityCar;
		UIEventListener.Get (okButton.gameObject).onClick = OKButtonOnClick;
		centerScript = scrollView.GetComponent<UICenterOnChild> ();
		centerScript.OnCenterChanged += OnCenterChanged;


		if (m_ShowPagePanel != null) {
			showPageScript = m_ShowPagePanel.GetComponent<ShowCurrentPagePointsControl> ();
			showPageScript.ChangePage = ChangePage;
		}
		SetTitle ("赛车选择");

		// Opens on the first toggle, which lists every car (quality 0).
		ShowTargetQualityCar (toggle_1.gameObject);

		// The three slot objects are renamed to car TypeIds by RefreshCarPanel, so the click
		// handler can read the ID from the name.
		UIEventListener.Get (car_1).onClick = CloseSelectedCarPanel;
		UIEventListener.Get (car_2).onClick = CloseSelectedCarPanel;
		UIEventListener.Get (car_3).onClick = CloseSelectedCarPanel;

	}

	void Update ()
	{
	}
	#region UI界面操作

	void OnCenterChanged (GameObject centerObj)
	{
		// Grids are named by their page index in CreateNewGrid, so the name parses straight to a
		// page number.
		currentPage = Convert.ToInt32 (centerObj.name);

		if (showPageScript != null)
			showPageScript.CurrentPage = currentPage;
	}

	void ChangePage (int m_Page)
	{
		currentPage = m_Page;
		// Child index equals page number because grids are added to the scroll view in index
		// order.
		centerScript.CenterOn (scrollView.transform.GetChild (currentPage));
		centerScript.mSelectIndex = currentPage;
	}

	void CloseSelectedCarPanel (GameObject car)
	{
		// The slot's name is the TypeId set by RefreshCarPanel.
		raceInfo.selectedCarIDs.Remove (Convert.ToUInt32 (car.name));

		LogManager.Log ("XXXXXXXXXXXX:" + car.name);
		GameObject c = allCar.Find (p => p.name == car.name);
		if (c != null) {
			// Clears the matching list item's toggle so the list agrees with the removed
			// selection.
			c.GetComponent<UIShowCarInfo> ().CancelSelected ();
		}
		car.SetActive (false);
		RefreshCarPanel ();

	}
	#endregion
	#region 刷新赛车界面

	void ShowTargetQualityCar (GameObject toggle)
	{
		// Clicking the toggle that is already shown does nothing unless canRefresh asks for a
		// reload.
		if (!canRefresh && currentTog != null && currentTog.name == toggle.name) {
			LogManager.Log ("已经加载！");
			return;
		}
		// Maps toggles to quality values: toggle_1 gives 0 (all cars), toggle_2 gives 3, toggle_3
		// gives 2 and toggle_4 gives 1. If no name matches, the previous quality is kept.
		if (toggle.name == toggle_1.name) {
			currentQuality = 0;
		} else if (toggle.name == toggle_2.name) {
			currentQuality = 3;
		} else if (toggle.name == toggle_3.name) {
			currentQuality = 2;
		} else if (toggle.name == toggle_4.name) {
			currentQuality = 1;
		} else if (toggle.name == toggle_5.name) {
            currentQuality = 4;
        } else if (toggle.name == toggle_6.name)
        {
            currentQuality = 5;
        }
        else if (toggle.name == toggle_7.name)
        {
            currentQuality = 6;
        }

		currentTog = toggle;
		 
		tempCars = configCarInstance.GetCarConfigsWithQuality (currentQuality);

		ShowCarsInfo (tempCars);


		LogManager.Log ("carInfos:" + tempCars.Count);
	}

	void ShowCarsInfo (List<CarConfigInfo> cars)
	{
		try {
			// DestroyImmediate removes children at once, so childCount is already zero when the
			// new grids are built below.
			for (int i = scrollView.transform.childCount - 1; i >= 0; i--) {
				DestroyImmediate (scrollView.transform.GetChild (i).gameObject);
			}
		} catch (Exception e) {

			LogManager.LogError (e.Message);
		}


		// With no cars the old grids are already gone; only the page count and centering are
		// reset.
		if (cars == null || cars.Count == 0) {
			allCar.Clear ();
			if (showPageScript != null)
				showPageScript.PageCount = 0;
			centerScript.Recenter ();
			return;
		}

		gridCount = 0;
		allCar.Clear ();
		int column = 1;
		UIGrid curGrid = null;
	 	for (int i = 0; i < cars.Count; i++) {
			// column starts at 1, so a grid is made at columns 1, 5, 9 and so on. For example, six
			// cars give grid 0 with cars 0–3 and grid 1 with cars 4–5.
			if (column % m_ColumnLimit == 1) {
				curGrid = CreateNewGrid (gridPrefab, gridCount, scrollView.transform);
				gridCount++;
				// Fixed at four, matching m_ColumnLimit.
				curGrid.maxPerLine = 4;
				curGrid.repositionNow = true;
			}

			GameObject car = CreateNewItem (itemPrefab, cars [i].TypeId, curGrid.transform);
			allCar.Add (car);
			UIShowCarInfo carScript = car.GetComponent<UIShowCarInfo> ();
			// The item shows as selected when its TypeId is already in the race's list, such as
			// after returning to this screen.
			carScript.ShowCarInfo (cars [i],raceInfo.selectedCarIDs.Contains(cars[i].TypeId));
			carScript.ChangeCar = ChangeCar;
			column++;
		}

		// Pads the last grid with blank items up to four. In the six-car example, two blanks fill
		// grid 1.
		if (curGrid != null && curGrid.transform.childCount < m_ColumnLimit) {
			for (int i = curGrid.transform.childCount; i < m_ColumnLimit; i++) {
				CreateNewAlphaItem (item_AlphaPrefab, curGrid.transform);
			}
		}




		if (showPageScript != null)
			showPageScript.PageCount = gridCount;

		if (scrollView.transform.childCount > 0) {
			centerScript.CenterOn (scrollView.transform.GetChild (0).transform);
			// Reads the page number from the name of the last grid built.
			currentPage = Convert.ToInt32 (curGrid.name);
		}
		centerScript.Recenter ();
	}


	//车辆点击选中与不选中
	void ChangeCar (uint carID, UIToggle toggle)
	{
		// Unowned cars can't be picked; the response depends on CostType[0]. The toggle is then
		// switched back off.
		if(!DataUserManager.Singleton().GetUserCarPort().GetIsOwnCar(carID)){
			CarConfigInfo carConfig=GetTargetCarConfig(carID);
			// Cost type 5 opens the activity screen with 5 as its sender. canRefresh makes the
			// list reload when this screen is shown again.
			if(carConfig.CostType[0]==5){
				ShowUIInfo sh=new ShowUIInfo();
				sh.UIName="UIActivity";
				sh.pSender=(uint)5;
				SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI,sh);
				canRefresh=true;
			}else if(carConfig.CostType[0]==6){
				string context=Localization.Get("UITIP_NOSENDEDCAR",true);
				context=context.Replace("{0}","[ffe052]"+carConfig.Name+"[-]");
				// CostValue[0] is used as a level ID; that level's ExType is shown as the stage
				// number in the tip.
				context=context.Replace("{1}","[ffe052]第"+DataConfigLevel.Singleton().GetLevelInfoByID((uint)carConfig.CostValue[0]).ExType+"关[-]");
				
				SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP,new UITipShowInfo(Localization.Get("UITIP_HINT",true),context, new string[]{Localization.Get("UITIP_SUBMIT",true)}, null, null, null,true ,true));
			}else{
				// Any other cost type offers a buy button whose callback gets carID as its object
				// argument.
				SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP,new UITipShowInfo(Localization.Get("UITIP_HINT",true),Localization.Get("UITIP_NOCURRENTCAR",true).Replace("{0}",allCarInfos.Find(p=>p.TypeId==carID).Name), new string[]{Localization.Get("COMMON_TOBUY",true)}, null, GoToMainInterface,carID, true ,true));
			}
			toggle.value=false;
			return;
		}
		if (toggle.value) {
			// Checking a fourth car is refused by unchecking it; at most three IDs are kept, with
			// no duplicates.
			if(raceInfo.selectedCarIDs.Count>=3){
				toggle.value=false;
				return;
			}else{
				if(!raceInfo.selectedCarIDs.Contains(carID)){
					raceInfo.selectedCarIDs.Add (carID);
				}
			}
		} else {
			if (raceInfo.selectedCarIDs.Contains (carID)) {
				raceInfo.selectedCarIDs.Remove (carID);
			} 
		}
		RefreshCarPanel ();

		foreach(uint i  in raceInfo.selectedCarIDs){
			LogManager.Log("selectedCarIDs:"+i);
		}
	}

	void GoToMainInterface(int index,object vObj){
		LogManager.Log("去买车界面购买车辆！");
		// Index 0 is the tip's single buy button.
		if(index==0){
			// Unboxes the carID passed as the tip's object argument.
			uint carID=(uint)vObj;
			DataLevelSendInfo param=new DataLevelSendInfo();
			param.ID=carID;
			param.MainType=12;
			param.SubType=0;
			param.MapPrefab="Scene_Shop";
			param.Parm=(int)carID;
			
			// Sets up the shop scene level before showing the buy screen for the same car.
			SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL,param);
			
			ShowUIInfo ui=new ShowUIInfo();
			ui.UIName="UIBuyCarInterface";
			ui.pSender=(uint)vObj;
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI,ui);
		}
	}

	//刷新展示赛车界面
	void RefreshCarPanel ()
	{

		// Shows one slot per selected ID, in list order. Each shown slot gets the car's name and
		// is renamed to its TypeId. A count above three leaves the slots as they were.
		if (raceInfo.selectedCarIDs.Count == 0) {
			car_1.SetActive (false);
			car_2.SetActive (false);
			car_3.SetActive (false);
		} else if (raceInfo.selectedCarIDs.Count == 1) {
			car_1.SetActive (true);
			car_2.SetActive (false);
			car_3.SetActive (false);
			
			CarConfigInfo carInfo = allCarInfos.Find (p => p.TypeId == raceInfo.selectedCarIDs [0]);
			car_1.transform.FindChild ("Label").GetComponent<UILabel> ().text = carInfo.Name;
			car_1.name = carInfo.TypeId.ToString ();

			//展示赛车1

		} else if (raceInfo.selectedCarIDs.Count == 2) {
			car_1.SetActive (true);
			car_2.SetActive (true);
			car_3.SetActive (false);
			car_1.transform.FindChild ("Label").GetComponent<UILabel> ().text = allCarInfos.Find (p => p.TypeId == raceInfo.selectedCarIDs [0]).Name;
			car_1.name = raceInfo.selectedCarIDs [0].ToString ();

			car_2.transform.FindChild ("Label").GetComponent<UILabel> ().text = allCarInfos.Find (p => p.TypeId == raceInfo.selectedCarIDs [1]).Name;
			car_2.name = raceInfo.selectedCarIDs [1].ToString ();


			//展示赛车1和赛车2
		} else if (raceInfo.selectedCarIDs.Count == 3) {
			car_1.SetActive (true);
			car_2.SetActive (true);
			car_3.SetActive (true);
			car_1.transform.FindChild ("Label").GetComponent<UILabel> ().text = allCarInfos.Find (p => p.TypeId == raceInfo.selectedCarIDs [0]).Name;
			car_1.name = raceInfo.selectedCarIDs [0].ToString ();
			
			car_2.transform.FindChild ("Label").GetComponent<UILabel> ().text = allCarInfos.Find (p => p.TypeId == raceInfo.selectedCarIDs [1]).Name;
			car_2.name = raceInfo.selectedCarIDs [1].ToString ();

			car_3.transform.FindChild ("Label").GetComponent<UILabel> ().text = allCarInfos.Find (p => p.TypeId == raceInfo.selectedCarIDs [2]).Name;
			car_3.name = raceInfo.selectedCarIDs [2].ToString ();
			//展示赛车1和赛车2以及赛车3
		}
		// The total shown is 3 for public competitions and 1 for any other type.
		introLabel.text = "你已选择（" + raceInfo.selectedCarIDs.Count + (raceInfo.competitionType==CompetitionType.Public?"/3)":"/1)");
	}


	List<CarConfigInfo> GetCarConfigsWithQuality (int quality)
	{
		List<CarConfigInfo> targetCars = new List<CarConfigInfo> ();
		
		if (quality == 0) {
			// Quality 0 means all cars; the stored list itself is returned, not a copy.
			return allCarInfos; 
		}
		
		for (int i = 0; i < allCarInfos.Count; i++) {
			if (allCarInfos [i].Quality == quality) {
				targetCars.Add (allCarInfos [i]); 
			} 
		}
		return targetCars;
	}

	CarConfigInfo GetTargetCarConfig(uint carID)
	{
		for(int i=0;i<allCarInfos.Count;i++){
			if(allCarInfos[i].TypeId==carID){
				return allCarInfos[i];
			}
		}
		// Returns null when no car has this TypeId.
		return null;
	}

	//创建一个新的Grid
	protected UIGrid CreateNewGrid (UnityEngine.Object gridPrefab, int gridIndex, Transform parentTrans)
	{
		if (gridPrefab == null) {
			LogManager.Log ("Waring:NO Grid Prefab!");
			return null;
		}
		if (scale_x == 0) {
			// Looks up the camera named UICamera_0 once; the result is kept in scale_x.
			Camera camera = GameObject.Find ("UICamera_0").camera;				
			// Width-to-height ratio over a 4:3 reference, used to stretch the spacing between
			// pages.
			scale_x = camera.pixelWidth / camera.pixelHeight / (4.0f / 3.0f);
		}
		GameObject gridObj = Instantiate (gridPrefab) as GameObject;
		// The index name is what OnCenterChanged and ShowCarsInfo parse back into a page number.
		gridObj.name = gridIndex.ToString ();
		NGUITools.SetLayer (gridObj, parentTrans.gameObject.layer);
		gridObj.transform.parent = parentTrans;
		gridObj.transform.localScale = Vector3.one;
		// Pages sit 2150 units apart along x, times scale_x, all at y 180.
		gridObj.transform.localPosition = new Vector3 (2150 * gridIndex * scale_x, 180f, 0);
		return gridObj.GetComponent<UIGrid> ();
	}
	//创建车辆预制体
	protected GameObject CreateNewItem (UnityEngine.Object itemPrefab, uint itemID, Transform parentTrans)
	{
		if (itemPrefab == null) {
			Debug.LogError ("Waring:NO Item Prefab!");
			return null;
		}
		
		GameObject item = (GameObject)Instantiate (itemPrefab);
		item.transform.parent = parentTrans;
		NGUITools.SetLayer (item, parentTrans.gameObject.layer);
		item.transform.localPosition = Vector3.zero;
		item.transform.localScale = Vector3.one;
		// The TypeId name is how allCar.Find and slot clicks match items to cars.
		item.name = itemID.ToString ();
		
		return item;
	}


	protected GameObject CreateNewAlphaItem (UnityEngine.Object item_AlphaPrefab, Transform parentTrans)
	{
		if (item_AlphaPrefab == null) {
			LogManager.Log ("Waring:NO Item_Alpha Prefab!");
			return null;
		}
		
		GameObject item = (GameObject)Instantiate (item_AlphaPrefab);
		item.transform.parent = parentTrans;
		NGUITools.SetLayer (item, parentTrans.gameObject.layer);
		item.transform.localPosition = Vector3.zero;
		item.transform.localScale = Vector3.one;
		// A fixed name that is not a TypeId, so blank items never match a car lookup.
		item.name = "ZAlphaItem";
		return item;
	}


	#endregion

	void OKButtonOnClick(GameObject button)
	{

 
		ShowUIInfo payWayUI=new ShowUIInfo();
		payWayUI.UIName="UIRelayRaceInterface";
		// Hands the same RaceInfo, with its selected IDs, to the next screen.
		payWayUI.pSender=raceInfo;
		SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI,payWayUI);
	}

	public override void ShowUI (object pSender)
	{
		configCarInstance = DataConfigCar.Singleton ();
		// Loads the full car list (quality 0) used for name and config lookups.
		allCarInfos=configCarInstance.GetCarConfigsWithQuality(0);

		// A null sender keeps the RaceInfo from an earlier call.
		if (pSender != null) {
			raceInfo=pSender as RaceInfo;
			LogManager.Log("selectedCarIDs:"+raceInfo.selectedCarIDs.Count);
		}
		RefreshCarPanel ();

		RefreshAllCar ();

	}

	public void RefreshAllCar(){
		// Only reloads when a toggle has already been shown and canRefresh was set, such as after
		// returning from the activity screen.
		if (currentTog != null&&canRefresh) {
			LogManager.Log("重新刷新界面！");
			ShowTargetQualityCar(currentTog.gameObject);
		}
	}

	void OnClickReturn ()
	{
		LogManager.Log ("返回！");
		// Hides this screen by name through the UI event system.
		SendEvent (GameEvent.UIEvent.EVENT_UI_HIDE_UI,"UIRelayRaceSelectionCar");
	}
}
