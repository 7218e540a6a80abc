/*
 * Runs a paged screen where the player feeds spare items into a car part, either to add experience
 * toward its next level or to gather the paper and unit counts that a star upgrade needs. ShowUI
 * stores the PartScreenParamInfo. Start then calls refreshInfo, which resolves the part being
 * upgraded and a car parameter copy, and refreshItemList, which gathers candidate items, expands
 * each stack into single-amount entries and builds one grid page per four entries. Tile taps and
 * the select-all button flip isSelected on those entries and redraw the bottom bar through
 * fillBottom. The upgrade button checks materials, builds an ItemCompose request from the selected
 * slots and sends it, and the item-operation result event replays both refresh steps after short
 * delays.
 */
using System.Collections.Generic;
using UnityEngine;
using zenvodor.app.item;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;
public class UIPartUpGrade : UIBase {
	/// <summary>
	/// Counts of selected unit items and paper items. checkPaperAndMaterEnough sets them from the
	/// amounts in m_selectedList, and reqUpStar and setSelectedInfo read them. They are static, so
	/// every instance of this screen shares them.
	/// </summary>
	public static int selectedMaterNum;
	public static int selectedPaperNum = 0;
	/// <summary>
	/// maxRow times maxCol gives the entries per page used by InitTargetPageLevel (2 x 2 = 4). This
	/// has to equal page_size, or the page count and the page slices stop lining up.
	/// </summary>
	private const uint maxRow = 2;
	/// <summary>
	/// Set by ShowUI before Start runs. A null subItemInfo means the part was opened from a car
	/// slot; otherwise it came from the bag.
	/// </summary>
	private PartScreenParamInfo screenInfo;
	
	public GameObject m_GridPrefab;
	public GameObject m_ItemPrefab;
	public Transform m_moveItemLayer;
	public GameObject m_moveItemPrefab;
	
	public GameObject progressBarPane;
	public UILabel m_allSelectBtnLabel;
	public UILabel m_tipLabel;
	public UILabel m_tipLabel_center;
	public UILabel m_tipLabel_upStar;
	public UILabel m_btnUpGradeLabel;
	
	public GameObject m_btnAllSelect;
	public GameObject m_starPane;
	private UIUpdateCarItemStar starScript;
	public UILabel m_progressLabel;
	public UIProgressBar m_progressBar1;
	public UIProgressBar m_progressBar2;
	public GameObject m_up_eff;
	
	public UILabel m_nameLabel;
	public UILabel m_lvLabel;
	public PartAttPane m_attPane1;
	public PartAttPane m_attPane2;
	public GameObject m_coinObj;
	public UILabel m_costLabel;
	public PropGridPane propPane;
	
	public UIScrollView m_scrollView;
	
	public GameObject m_showPageView;
	private ShowCurrentPagePointsControl showPageScript;
	
	//------------------------------
	private UICenterOnChild m_CenterOnChild;

	private int maxCol = 2;
	private int pageCount = 0;
	/// <summary>
	/// Used for the page count: with 9 entries, pageCount is 9 / 4 + 1 = 3.
	/// </summary>
	private int page_size = 4;//每一页显示多少个
	private int m_CurPage = 0;
	/// <summary>
	/// Raw stacks from the item manager, sorted by id in sortList. m_curList holds the per-unit
	/// copies that the pages show, and their isSelected flags drive the requests.
	/// </summary>
	private List<DataItemInfo> m_ItemInfoList = new List<DataItemInfo>();
	/// <summary>
	/// One page GameObject per page; the list index, the page number and the GameObject name all
	/// match.
	/// </summary>
	private List<GameObject> gridList = new List<GameObject>();
	private List<DataItemInfo> m_curList = new List<DataItemInfo>();//当前页面要显示的信息。
	/// <summary>
	/// Entries of m_curList that are currently picked, matched by reference through IndexOf.
	/// </summary>
	private List<DataItemInfo> m_selectedList = new List<DataItemInfo>();
	/// <summary>
	/// When it holds any object, showItemsMove reuses its first entry instead of instantiating
	/// m_moveItemPrefab.
	/// </summary>
	private List<GameObject> m_moveItemList = new List<GameObject>();

	private ItemConfigInfo m_configItem;
	private GameCarSubUnit m_data;//要被升级的信息
	
	private GameCarParameter m_carParameter;
	/// <summary>
	/// 0 shows every item; any other value keeps only items whose config Level equals it.
	/// </summary>
	private int m_selectedQulity;//要显示那个品质的零件。
	
	/// <summary>
	/// Reset to 0 by InitInfoList and updated by scroll centering and page-dot taps.
	/// </summary>
	private int currentPage = -2;//默认值是-2
	private DataItemInfo m_curItem;

	/// <summary>
	/// Set after reqUpGrade sends a request and cleared by closeEff. While set, it blocks another
	/// experience request and makes OnItemUpdate play the fly-in animation.
	/// </summary>
	private bool needShowItemsMove = false;//第一次需要飞行
	//------------------------------
	void Start () {
		SetTitle(Localization.Get("PART_29"));
		m_CenterOnChild = m_scrollView.GetComponent< UICenterOnChild >();
		if(showPageScript == null){
			showPageScript = this.transform.FindChild("ShowPagePanel").GetComponent<ShowCurrentPagePointsControl>();
		}
		showPageScript.ChangePage = changePage;
	
		starScript = m_starPane.GetComponent<UIUpdateCarItemStar>();
		// Swipes on the scroll view reach OnCenterChanged through this subscription, which keeps
		// currentPage in step.
		m_CenterOnChild.OnCenterChanged += OnCenterChanged;
		m_progressBar1.value = 0f;
		m_progressBar2.value = 0f;
		m_tipLabel.text = Localization.Get("PART_2");
		m_tipLabel_center.text = Localization.Get("PART_2");
		m_tipLabel_center.gameObject.SetActive(false);
		m_tipLabel_upStar.gameObject.SetActive(false);
		
		m_allSelectBtnLabel.text = Localization.Get("PART_3");
		m_btnUpGradeLabel.text = Localization.Get("PART_4");
		refreshInfo();
		refreshItemList();
	}
	
	void Update () {
	}

	void OnEnable () {
		// Handlers are registered on every enable. OnDisable removes the same five pairs, so
		// repeated show and hide cycles do not stack duplicate handlers.
		InitButtonMessage (this.transform);
		RegistFunctionWithButtonID (ButtonID.UIPartBtnID.UpLvBtn, UpLvButtonOnClick);
		RegistFunctionWithButtonID (ButtonID.UIPartBtnID.AllSelectBtn, AllSelectButtonOnClick);
		RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ITEM_OPERATION_RESULT,OnItemUpdate);
		RegistEvent(GameEvent.WebEvent.kMSGIDX_RACE_CAR_OPT_RESULT, OnHandleCarOpt);
		RegistEvent(GameEvent.EventPart.EVENT_UP_GRADE_SUB_UNIT, OnHandleUnitUpstar);
	}
	
	void OnDisable () {
		UnRegistFunctionWithButtonID (ButtonID.UIPartBtnID.UpLvBtn, UpLvButtonOnClick);
		UnRegistFunctionWithButtonID (ButtonID.UIPartBtnID.AllSelectBtn, AllSelectButtonOnClick);
		UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ITEM_OPERATION_RESULT,OnItemUpdate);	
		UnRegistEvent(GameEvent.WebEvent.kMSGIDX_RACE_CAR_OPT_RESULT, OnHandleCarOpt);
		UnRegistEvent(GameEvent.EventPart.EVENT_UP_GRADE_SUB_UNIT, OnHandleUnitUpstar);
	}

	object OnHandleUnitUpstar(object pSender)
	{
		return null;
	}
	
	private object OnHandleCarOpt(object pSender)
	{
		// Maps each car-operation result code to a localized message. RCOR_OK and any code not
		// listed leave str empty, so no tip is shown.
		NotifyRaceCarOptResult result = pSender as NotifyRaceCarOptResult;
		string str = string.Empty;
		switch (result.result) {
		case ERaceCarOptResult.RCOR_OK:
			str = string.Empty;
			break;
		case ERaceCarOptResult.RCOR_NO_SUCH_SLOT:
			str = Localization.Get("PART_6");
			break;
		case ERaceCarOptResult.RCOR_NO_SUCH_GROUP:
			str = Localization.Get("PART_7");
			break;
		case ERaceCarOptResult.RCOR_NO_SUCH_CAR:
			str = Localization.Get("PART_8");
			break;
		case ERaceCarOptResult.RCOR_SLOT_EMPTY:
			str = Localization.Get("PART_9");
			break;
		case ERaceCarOptResult.RCOR_NO_EQP_ON_CAR:
			str = Localization.Get("PART_10");
			break;
		case ERaceCarOptResult.RCOR_UNSUPPORT_ITEM_TP:
			str = Localization.Get("PART_11");
			break;
		case ERaceCarOptResult.RCOR_CANT_CHANGE_CAR_IN_RACE:
			str = Localization.Get("PART_12");
			break;
		case ERaceCarOptResult.RCOR_ENGINE_BOOST_NOT_MATCH:
			str = Localization.Get("PART_13");
			break;
		case ERaceCarOptResult.RCOR_EQP_BEEN_EQUIPED:
			str = Localization.Get("PART_14");
			break;
		case ERaceCarOptResult.RCOR_CAR_PART_PARAM_MAX:
			str = Localization.Get("PART_15");
			break;
		}
		if (str != string.Empty) {
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP,new UITipShowInfo("提示",str,new string[]{"确定"}));
		}
		return null;
	}
	
	object OnItemUpdate(object pSender)
	{
		// The flying icons start first, while the old pages still show the selected tiles. The
		// stats refresh at 0.4 s and the list rebuild at 0.5 s, so the list is rebuilt from the
		// m_data that refreshInfo has just set. Invoke looks the methods up by their string names,
		// so renaming them breaks these calls without a compile error.
		if(needShowItemsMove){
			showItemsMove();
		}
		Invoke("refreshInfo",0.4f);
		Invoke("refreshItemList",0.5f);
		return null;
	}
	/// <summary>
	/// Picks the mode from LevelUp_Param_ID_arr. More than one entry means experience mode, with
	/// candidates fetched by the first two entries. Otherwise it is star-up mode, with paper items
	/// plus the items of each id in StarsUp_Unit_ID_arr. m_selectedList is cleared because its
	/// references would not match the rebuilt entries. The method ends by rebuilding the pages
	/// through InitInfoList with the current quality filter.
	/// </summary>
	private void refreshItemList(){
		if(m_data == null || m_data.m_UnitInfo == null){
			return;
		}
		m_selectedList.Clear();
		if(m_data.m_UnitInfo.LevelUp_Param_ID_arr.Length > 1){//经验
			// uint.Parse throws FormatException if either config entry is not a number.
			m_ItemInfoList = DataUserManager.Singleton().GetItemDataManager().GetItemList(uint.Parse(m_data.m_UnitInfo.LevelUp_Param_ID_arr[0]),uint.Parse(m_data.m_UnitInfo.LevelUp_Param_ID_arr[1]));		
			m_tipLabel.text = Localization.Get("PART_2");
			m_tipLabel_center.text = Localization.Get("PART_2");
			m_btnUpGradeLabel.text = Localization.Get("PART_4");
			progressBarPane.gameObject.SetActive(true);
			starScript.gameObject.SetActive(false);
			m_lvLabel.gameObject.SetActive(true);
			m_coinObj.SetActive(true);
			m_tipLabel_upStar.gameObject.SetActive(false);
		}else{//升星
			m_tipLabel.text = Localization.Get("PART_16");
			m_tipLabel_center.text = Localization.Get("PART_16");
			m_tipLabel_upStar.gameObject.SetActive(true);
			m_btnUpGradeLabel.text = Localization.Get("PART_17");
			progressBarPane.gameObject.SetActive(false);
			starScript.gameObject.SetActive(true);
			m_lvLabel.gameObject.SetActive(false);
			m_coinObj.SetActive(false);

			List<DataItemInfo> list = new List<DataItemInfo>();
			int num = 0;//每一优先级的个数
			m_ItemInfoList.Clear();
			list = DataUserManager.Singleton().GetItemDataManager().GetItemList(m_data.m_UnitInfo.StarsUp_Paper_ID);
			num = DataUserManager.Singleton().GetItemDataManager().GetHasItemCount(m_data.m_UnitInfo.StarsUp_Paper_ID);
			if(num < m_data.m_UnitInfo.StarsUp_Paper_Value){
				int itemCount = 0;
				for(int i = 0; i < itemCount; i ++){
					DataItemInfo info = getNullItemInfo(m_data.m_UnitInfo.StarsUp_Paper_ID);
					list.Add(info);
				}
			}
			
			m_ItemInfoList.InsertRange(m_ItemInfoList.Count,list);
			int itemCount_two = m_data.m_UnitInfo.StarsUp_Unit_ID_arr.Length;
			num = 0;
			// Each unit id adds its owned count to num and appends its item stacks to the
			// candidate list.
			for(int i = 0;i < itemCount_two;i++){
				int j = int.Parse(m_data.m_UnitInfo.StarsUp_Unit_ID_arr[i]);
				num += DataUserManager.Singleton().GetItemDataManager().GetHasItemCount((uint)j);
				m_ItemInfoList.InsertRange(m_ItemInfoList.Count,DataUserManager.Singleton().GetItemDataManager().GetItemList((uint)j));
			}
			if(num < m_data.m_UnitInfo.StarsUp_Unit_Value){
				int itemCount = 0;
				for(int i = 0; i < itemCount; i ++){
					DataItemInfo info = getNullItemInfo(uint.Parse(m_data.m_UnitInfo.StarsUp_Unit_ID_arr[0]));
					m_ItemInfoList.Add(info);
				}
			}
		}
		InitInfoList(m_selectedQulity);
	}

	/// <summary>
	/// Builds a zero-amount entry for item_id with its config attached. getCopyOneToList keeps such
	/// an entry as a single tile.
	/// </summary>
	private DataItemInfo getNullItemInfo(uint item_id){
		DataItemInfo info = new DataItemInfo(new NotifyItemListElem());
		info.id = item_id;
		info.itemConfig = DataConfigItem.Singleton().getItemConfigInfo(info.id);
		info.elem.item_type_idx = info.id;
		info.elem.amount = 0;
		info.isSelected = false;
		return info;
	}

	/// <summary>
	/// Insertion sort by id, ascending, into a new list. Each item is placed before the first
	/// element with a strictly larger id, so items with equal ids keep their original order.
	/// Example: ids 5, 3, 5, 1 grow as [5], [3,5], [3,5,5], [1,3,5,5]. An empty list is left as is.
	/// </summary>
	private void sortList(){
		if(m_ItemInfoList.Count < 1){
			return;
		}
		List<DataItemInfo> tempList = new List<DataItemInfo>();
		tempList.Insert(0,m_ItemInfoList[0]);

		int count = m_ItemInfoList.Count;
		
		DataItemInfo curInfo;
		DataItemInfo oldInfo;
		for(int i = 1; i < count; i++){
			curInfo = m_ItemInfoList[i];
			int len = tempList.Count;
			bool isFind = false;
			for(int j = 0; j < len; j ++){
				oldInfo = tempList[j];
				if(curInfo.id < oldInfo.id){
					tempList.Insert(j,curInfo);
					isFind = true;
					break;
				}
			}
			if(!isFind){
				tempList.Insert(tempList.Count,curInfo);
			}
		}
		m_ItemInfoList = tempList;
	}

	/// <summary>
	/// The order matters: sort, then filter and expand into m_curList, compute the pages, reset to
	/// page 0, create the grids, fill the visible pages, recenter, and finally redraw the bottom
	/// bar from the new selection state.
	/// </summary>
	private void InitInfoList(int quility){
		m_selectedQulity = quility;
		m_curList.Clear();
		sortList();
		for(int i = 0;i < m_ItemInfoList.Count;i++){
			DataItemInfo tmpinfo = m_ItemInfoList[i];
			if(m_selectedQulity == 0){
				// Each stack expands to one entry per unit, so each tile can be selected on its
				// own.
				m_curList.InsertRange(m_curList.Count,getCopyOneToList(tmpinfo));
			}else if(tmpinfo.itemConfig.Level == quility){
				m_curList.InsertRange(m_curList.Count,getCopyOneToList(tmpinfo));
			}
		}
		
		// Ceiling division: 8 entries give 2 pages, 9 give 3, and 0 give 0.
		pageCount = (m_curList.Count % page_size) == 0 ? m_curList.Count / page_size : m_curList.Count / page_size + 1;
		showPageScript.PageCount = pageCount;
		currentPage = 0;
		showPageScript.CurrentPage = currentPage;
		// The centered tip shows only when no entry passes the filter.
		m_tipLabel_center.gameObject.SetActive(m_curList.Count == 0);
		
		createList();
		
		InitTargetPageLevel(0);
		
		m_CenterOnChild.Recenter();
		// Centers on the first child, the page named "0", only when at least one page exists.
		if(m_scrollView.transform.childCount > 0){
			m_CenterOnChild.CenterOn(m_scrollView.transform.GetChild(0));
		}
		fillBottom();
	}

	/// <summary>
	/// An entry with amount zero or less is returned as the same object. Otherwise it returns
	/// amount new entries, each with amount 1 and the same exp, group, flag, type and slot.
	/// Example: amount 3 gives three entries that share slot_idx, and getSelectedDic later merges
	/// them back by slot.
	/// </summary>
	private List<DataItemInfo> getCopyOneToList(DataItemInfo info){
		List<DataItemInfo> outList = new List<DataItemInfo>();
		if(info.elem.amount <= 0){
			outList.Add(info);
			return outList;
		}
		DataItemInfo resultInfo;
		for(int i = 1;i <= info.elem.amount;i++){
			resultInfo = new DataItemInfo(new NotifyItemListElem(){amount = 1,exp = info.elem.exp,group = info.elem.group,item_flag = info.elem.item_flag,item_type_idx = info.elem.item_type_idx,slot_idx = info.elem .slot_idx});
			outList.Add(resultInfo);
		}
		return outList;
	}

	/// <summary>
	/// Car path: reloads the car by its unique id, rebuilds carInfo and a separate m_carParameter,
	/// and takes the sub unit at partPos. Any exception there is logged and the method returns
	/// before fillInfo. Bag path: uses the current car and derives partPos as SubType - 1 (SubType
	/// 3 gives slot 2). It re-reads the bag item by slot so its exp is current, then applies that
	/// item to m_carParameter.
	/// </summary>
	private void refreshInfo(){
		if(screenInfo.subItemInfo == null){
			DataCarInfo carData = DataUserManager.Singleton().GetUserCarPort().GetCarDataWithUniID(screenInfo.carInfo.m_Data.m_UniID);
			screenInfo.carInfo.InitWithConfig(screenInfo.carInfo.mCarID,carData,1f);
			m_carParameter = new GameCarParameter();
			m_carParameter.InitWithConfig(screenInfo.carInfo.mCarID,carData,1f);
			try{
				m_data = screenInfo.carInfo.mSubUnitList[(uint)screenInfo.partPos];
				m_configItem = DataConfigItem.Singleton().getItemConfigInfo(m_data.m_ItemID);
			}catch(System.Exception e){
				Debug.LogError(e.ToString());
				return;
			}
		}else{//from pack pane
			DataCarInfo carData = DataUserManager.Singleton().GetUserCarPort().GetCurCarData();
			screenInfo.carInfo = new GameCarParameter();
			screenInfo.carInfo.InitWithConfig(carData.m_CarID,carData,1f);
			screenInfo.partPos = (int)screenInfo.subItemInfo.itemConfig.SubType - 1;
			m_carParameter = new GameCarParameter();
			m_carParameter.InitWithConfig(carData.m_CarID,carData,1f);
			// The bag item is read again here, so the ID and exp used below reflect the latest
			// item data rather than what ShowUI received.
			screenInfo.subItemInfo = ItemDataManager.Instance.GetItemInfo(screenInfo.subItemInfo.slot);
			m_carParameter.mSubUnitList[screenInfo.subItemInfo.itemConfig.SubType - 1].UpdateSubUnit(
					screenInfo.subItemInfo.itemConfig.ID,
					screenInfo.subItemInfo.elem.exp);
			m_carParameter.UpdateSubUnitItem(screenInfo.subItemInfo.itemConfig.SubType - 1,screenInfo.subItemInfo.itemConfig.ID);
			m_data = m_carParameter.mSubUnitList[screenInfo.subItemInfo.itemConfig.SubType - 1];
			m_configItem = screenInfo.subItemInfo.itemConfig;
		}
		fillInfo();
	}

	/// <summary>
	/// Fills the name, the level and the star row from m_configItem, and up to two attribute panes
	/// from the first two differences found by getAttInfoList. A pane with no difference to show is
	/// hidden.
	/// </summary>
	private void fillInfo(){//从上一个界面切换过来后,进行属性刷新
		m_nameLabel.text = m_configItem.Name;
		m_lvLabel.text = "Lv" + m_configItem.Level;
		starScript.SetLevel(m_configItem.Stars, false);

		List<PartAttInfo> list = getAttInfoList();
		if(list.Count > 0){
			PartAttInfo attInfo = list[0];
			m_attPane1.setAttValue(attInfo.name,attInfo.old_val,attInfo.new_val);
		}else{
			m_attPane1.gameObject.SetActive(false);
		}
		if(list.Count > 1){
			PartAttInfo attInfo = list[1];
			m_attPane2.setAttValue(attInfo.name,attInfo.old_val,attInfo.new_val);
		}else{
			m_attPane2.gameObject.SetActive(false);
		}
		propPane.setInfo(m_configItem);
		
		fillBottom();
	}
	private PartAttInfo getAttInfo(string name,float att_new,float att_olld){
		return new PartAttInfo(){
			name = name,
			new_val = att_new,
			old_val = att_olld,
		};
	}
	/// <summary>
	/// Compares m_carParameter, with the current part fitted, against tmp_car, built from the same
	/// car data with NextID fitted when there is one. Each stat that differs adds an entry, in this
	/// order: acceleration time, durability, top speed, nitro refill, nitro boost, nitro cap. Only
	/// the first two entries reach the screen.
	/// </summary>
	private List<PartAttInfo> getAttInfoList(){
		float new_num = 0f;
		float old_num = 0f;
		List<PartAttInfo> outList = new List<PartAttInfo>();
		PartAttInfo info;
		GameCarParameter tmp_car = new GameCarParameter();
		m_carParameter.UpdateSubUnitItem((uint)screenInfo.partPos,m_data.m_UnitInfo.ID);
		tmp_car.InitWithConfig(m_carParameter.m_Data.m_CarID,m_carParameter.m_Data,1f);
		if(m_data.m_UnitInfo.NextID > 0){
			tmp_car.UpdateSubUnitItem((uint)screenInfo.partPos,m_data.m_UnitInfo.NextID);
		}
		//加速时间
		new_num = (float)decimal.Round((decimal)tmp_car.GetTimeWithSpeed(100f),4);
		old_num = (float)decimal.Round((decimal)m_carParameter.GetTimeWithSpeed(100f),4);
		if(new_num != old_num){
			info = getAttInfo(Localization.Get("PART_18"),new_num,old_num);
			outList.Add(info);
		}
		//耐久值
		new_num = (int)tmp_car.GetMaxHP();
		old_num = (int)m_carParameter.GetMaxHP();
		if(new_num != old_num){
			info = getAttInfo(Localization.Get("PART_19"),new_num,old_num);
			outList.Add(info);
		}
		//最大速度
		new_num = (int)tmp_car.GetMaxSpeed();
		old_num = (int)m_carParameter.GetMaxSpeed();
		if(new_num != old_num){
			info = getAttInfo(Localization.Get("PART_20"),new_num,old_num);
			outList.Add(info);
		}
		//氮气补充
		SubUnitConfigInfo config_info = DataConfigSubUnit.Singleton().getSubUnitConfigInfo(
			tmp_car.m_Data.m_SubUnit[screenInfo.partPos].m_ID);
		if(config_info != null){
			config_info = DataConfigSubUnit.Singleton().getSubUnitConfigInfo(config_info.NextID);
			new_num = config_info != null ? config_info.N2OAdd : 0f;
			config_info = DataConfigSubUnit.Singleton().getSubUnitConfigInfo(
				m_carParameter.m_Data.m_SubUnit[screenInfo.partPos].m_ID);
			old_num = config_info != null ? config_info.N2OAdd : 0f;
			if(new_num != old_num){
				info = getAttInfo(Localization.Get("PART_21"),(int)new_num,(int)old_num);
				outList.Add(info);
			}
		}
		//氮气加速速度
		new_num = tmp_car.GetNo2SpeedUp();
		old_num = m_carParameter.GetNo2SpeedUp();
		if(new_num != old_num){
			info = getAttInfo(Localization.Get("PART_22"),(int)new_num,(int)old_num);
			outList.Add(info);
		}
		//氮气加速上限
		new_num = (int)tmp_car.GetNo2MaxSpeed(1);
		old_num = (int)m_carParameter.GetNo2MaxSpeed(1);
		if(new_num != old_num){
			info = getAttInfo(Localization.Get("PART_23"),new_num,old_num);
			outList.Add(info);
		}
		
		//reback data
		tmp_car.UpdateSubUnitItem((uint)screenInfo.partPos,m_data.m_UnitInfo.ID);
		return outList;
	}

	/// <summary>
	/// For each selected PartItemPane under the scroll view, parents a moving icon under
	/// m_moveItemLayer and animates it from the tile icon to the part icon. Both world positions
	/// are converted into the layer's local space first. The effect then shows for 0.3 s, and
	/// closeEff clears needShowItemsMove.
	/// </summary>
	private void showItemsMove(){
		PartItemPane[] list = m_scrollView.GetComponentsInChildren<PartItemPane>();
		GameObject temp;
		foreach(PartItemPane item in list){
			if(item != null && item.isSelected){
				if(m_moveItemList.Count > 0){
					temp = m_moveItemList[0];
				}else{
					temp = (GameObject) GameObject.Instantiate(m_moveItemPrefab);
				}
				OtherTool.FixTransformParent(m_moveItemLayer,temp.transform);
				Vector3 startPos = m_moveItemLayer.InverseTransformPoint(item.propGrid.m_icon.transform.position);
				Vector3 endPos = m_moveItemLayer.InverseTransformPoint(propPane.m_icon.transform.position);
				temp.GetComponentInChildren<PartMoveItem>().showMove(startPos,endPos,item.propGrid.m_icon.mainTexture);
			}
		}
		m_up_eff.SetActive(true);
		Invoke("closeEff",0.3f);
	}
	private void closeEff(){
		needShowItemsMove = false;
		m_up_eff.SetActive(false);
	}

	/// <summary>
	/// Experience mode passes as soon as any candidate item exists; otherwise it shows a tip whose
	/// buttons go to OnUITipButtonClicked3. Star mode adds a config to list for paper or units that
	/// fall short and passes only when nothing is short. Star mode also appends the paper stacks to
	/// m_ItemInfoList.
	/// </summary>
	private bool checkMater(){
		List<ItemConfigInfo> list = new List<ItemConfigInfo>();
		if(m_data.m_UnitInfo.LevelUp_Param_ID_arr.Length > 1){
			if(m_ItemInfoList.Count > 0){
				return true;
			}
			list = DataConfigItem.Singleton().getItemConfigInfoByType(uint.Parse(m_data.m_UnitInfo.LevelUp_Param_ID_arr[0]),uint.Parse(m_data.m_UnitInfo.LevelUp_Param_ID_arr[1]));
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP,new UITipShowInfo(Localization.Get("UITIP_HINT"),Localization.Get("PART_2"),
			                                                                  new string[]{Localization.Get("前往夺宝赛"),Localization.Get("打开商城")},null,OnUITipButtonClicked3));
		}else{
			List<DataItemInfo> p_list = DataUserManager.Singleton().GetItemDataManager().GetItemList(m_data.m_UnitInfo.StarsUp_Paper_ID);
			int num = DataUserManager.Singleton().GetItemDataManager().GetHasItemCount(m_data.m_UnitInfo.StarsUp_Paper_ID);
			if(num < m_data.m_UnitInfo.StarsUp_Paper_Value){
				ItemConfigInfo info = DataConfigItem.Singleton().getItemConfigInfo(m_data.m_UnitInfo.StarsUp_Paper_ID);
				list.Add(info);
			}
			m_ItemInfoList.InsertRange(m_ItemInfoList.Count,p_list);
			int itemCount = m_data.m_UnitInfo.StarsUp_Unit_ID_arr.Length;
			num = 0;
			for(int i = 0;i < itemCount;i++){
				int j = int.Parse(m_data.m_UnitInfo.StarsUp_Unit_ID_arr[i]);
				num += DataUserManager.Singleton().GetItemDataManager().GetHasItemCount((uint)j);
			}
			if(num < m_data.m_UnitInfo.StarsUp_Unit_Value){
				ItemConfigInfo info = DataConfigItem.Singleton().getItemConfigInfo(uint.Parse(m_data.m_UnitInfo.StarsUp_Unit_ID_arr[0]));
				list.Add(info);
			}
			if(list.Count == 0){
				return true;
			}
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP,new UITipShowInfo(Localization.Get("UITIP_HINT"),Localization.Get("PART_16"),
			                                                                  new string[]{Localization.Get("前往夺宝赛"),Localization.Get("打开商城")},null,OnUITipButtonClicked3));
		}
		return false;
	}

	/// <summary>
	/// Button 0 opens UIDistanceChallengeInterface and button 1 opens the material shop; any other
	/// index does nothing.
	/// </summary>
	private void OnUITipButtonClicked3(int index, object obj = null)
	{
		LogManager.Log("点击了按钮"+index);
		if (index==0)
		{
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI,"UIDistanceChallengeInterface");
		}
		else if(index==1)
		{
			ShowUIInfo info = new ShowUIInfo();
			info.UIName = "UIShop";
			info.pSender = System.Convert.ToUInt32(ShopType.Shop_Mater);
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI,info);
		}
	}


	/// <summary>
	/// A positive StarsUp_Paper_Value selects star-up mode. In experience mode, NextID 0 means the
	/// part is at max level, so the button returns to the previous screen instead, matching the
	/// PART_28 label set by fillBottom.
	/// </summary>
	private object UpLvButtonOnClick(object arg) {
		LogManager.Log("升级！");
		if(!checkMater()){
			return null;
		}
		if(m_data.m_UnitInfo.StarsUp_Paper_Value > 0){
			reqUpStar();
		}else{
			if(m_data.m_UnitInfo.NextID == 0){
				OnClickReturn();
				return null;
			}
			reqUpGrade();
		}
		return null;
	}

	/// <summary>
	/// The guards run in this order: no candidates, nothing selected, then an animation still
	/// pending. The request then targets either the player's bag slot or the car's part slot, with
	/// one element per distinct bag slot carrying the merged count. Example: two selected copies
	/// from one slot, each worth 50 exp, give count 2 and totalExp 100, which costs 100 times
	/// PartUpCostNum coins.
	/// </summary>
	private void reqUpGrade(){
		if(m_ItemInfoList.Count == 0){
			return;
		}
		
		Dictionary<int,DataItemInfo> hashtable = getSelectedDic();
		if(hashtable.Count < 1){
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP,new UITipShowInfo("提示",Localization.Get("PART_24"),new string[]{"确定"}));
			return;
		}
		if(needShowItemsMove){
			return;
		}
		ItemCompose info = new ItemCompose();
		info.levelup_type = PartActionTypeLevelUpType.PTLUT_EXP;
		// A part opened from the bag is addressed by player id and bag slot, and a fitted part by
		// car unique id and part position.
		if(screenInfo.subItemInfo != null){
			info.unit_id = new zenvodor.app.unit.UnitID();
			info.unit_id.type = zenvodor.app.unit.UnitType.UNIT_PLAYER;
			info.unit_id.innerUnion.player.char_idx = DataUserManager.Singleton().GetUserInfo().ID;
			info.group = ItemGroupID.ITEM_GROUP_CHAR_BAG;
			info.index = screenInfo.subItemInfo.slot;
		}else{
			info.unit_id = new zenvodor.app.unit.UnitID();
			info.unit_id.type = zenvodor.app.unit.UnitType.UNIT_RACECAR;
			info.unit_id.innerUnion.car.car_idx = screenInfo.carInfo.m_Data.m_UniID;
			info.group = ItemGroupID.ITEM_GROUP_CAR;
			info.index = (ushort)screenInfo.partPos;
		}
		
		info.list = new System.Collections.ArrayList();
		PartsCompostElem compost;
		int totalExp = 0;
		foreach(int key in hashtable.Keys){
			DataItemInfo item;
			if(hashtable.TryGetValue(key,out item)){
				compost = new PartsCompostElem();
				compost.consume_part_group_idx = ItemGroupID.ITEM_GROUP_CHAR_BAG;
				compost.consume_part_slot_idx = item.elem.slot_idx;
				compost.count = (ushort)item.elem.amount;
				info.list.Add(compost);
				
				totalExp += (int)(item.itemConfig.FunctionValue(ItemFunctionType.ITEM_FUN_TYPE_SWALLOW_UP_EXP) * item.elem.amount);
			}
		}
		// If the player has too few coins, this offers the gold shop through OnUITipButtonClicked1
		// and sends nothing.
		if(DataUserManager.Singleton().GetUserInfo().CoinCount < (ulong)(totalExp * DataConfigGame.PartUpCostNum)){//需要购买
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP,new UITipShowInfo(Localization.Get("COMMON_BUY"),Localization.Get("SHOP_21"),new string[]{Localization.Get("COMMON_BUY")},null,OnUITipButtonClicked1));
			return;
		}

		// Serializes the request before it is sent; needShowItemsMove is set only after the send.
		info.ToBin();
		SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_ITEM_UNEQUIP,info);
		needShowItemsMove = true;
	}

	private void OnUITipButtonClicked1(int index, object vObj)
	{
		LogManager.Log("点击了按钮"+index);
		if (index==0)
		{
			ShowUIInfo info = new ShowUIInfo();
			info.UIName = "UIShop";
			info.pSender = System.Convert.ToUInt32(ShopType.Shop_Gold);
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI,info);
		}
	}
	
	/// <summary>
	/// Relies on the static counters, which fillBottom refreshes through checkPaperAndMaterEnough.
	/// It builds two passes over the selection, units first and then paper. Each pass stops at the
	/// required total and trims the last slot. Example: units needed 3 and selected slots with
	/// amounts 2 and 2 give counts 2 and then 1, and the pass breaks.
	/// </summary>
	private void reqUpStar(){
		if(selectedPaperNum < m_data.m_UnitInfo.StarsUp_Paper_Value){
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP,new UITipShowInfo("提示",Localization.Get("PART_25"),new string[]{"确定"}));
			return;
		}
		if(selectedMaterNum < m_data.m_UnitInfo.StarsUp_Unit_Value){
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP,new UITipShowInfo("提示",Localization.Get("PART_26"),new string[]{"确定"}));
			return;
		}
		Dictionary<int,DataItemInfo> hashtable = getSelectedDic();
		if(hashtable.Count < 1){
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP,new UITipShowInfo("提示",Localization.Get("PART_24"),new string[]{"确定"}));
			return;
		}
		ItemCompose info = new ItemCompose();
		info.levelup_type = PartActionTypeLevelUpType.PTLUT_STAR;
		if(screenInfo.subItemInfo != null){
			info.unit_id = new zenvodor.app.unit.UnitID();
			info.unit_id.type = zenvodor.app.unit.UnitType.UNIT_PLAYER;
			info.unit_id.innerUnion.player.char_idx = DataUserManager.Singleton().GetUserInfo().ID;
			info.group = ItemGroupID.ITEM_GROUP_CHAR_BAG;
			info.index = screenInfo.subItemInfo.slot;
		}else{
			info.unit_id = new zenvodor.app.unit.UnitID();
			info.unit_id.type = zenvodor.app.unit.UnitType.UNIT_RACECAR;
			info.unit_id.innerUnion.car.car_idx = screenInfo.carInfo.m_Data.m_UniID;
			info.group = ItemGroupID.ITEM_GROUP_CAR;
			info.index = (ushort)screenInfo.partPos;
		}
		
		info.list = new System.Collections.ArrayList();
		PartsCompostElem compost = new PartsCompostElem();
		DataItemInfo item;
		uint num = 0;
		foreach(int key in hashtable.Keys){
			if(hashtable.TryGetValue(key,out item)){
				if(item.id == m_data.m_UnitInfo.StarsUp_Paper_ID){
					continue;
				}
				compost = new PartsCompostElem();
				compost.consume_part_group_idx = ItemGroupID.ITEM_GROUP_CHAR_BAG;
				compost.consume_part_slot_idx = (ushort)item.elem.slot_idx;
				// When this slot would overshoot, only the remainder needed - num is sent and the
				// pass ends.
				if(num + item.elem.amount > m_data.m_UnitInfo.StarsUp_Unit_Value){
					compost.count = (ushort)(m_data.m_UnitInfo.StarsUp_Unit_Value - num);
					info.list.Add(compost);
					break;
				}else{
					compost.count = (ushort)item.elem.amount;
					info.list.Add(compost);
					num += (uint)item.elem.amount;
				}
			}
		}
		num = 0;
		foreach(int key in hashtable.Keys){
			if(hashtable.TryGetValue(key,out item)){
				if(item.id != m_data.m_UnitInfo.StarsUp_Paper_ID){
					continue;
				}
				compost = new PartsCompostElem();
				compost.consume_part_group_idx = ItemGroupID.ITEM_GROUP_CHAR_BAG;
				compost.consume_part_slot_idx = (ushort)item.elem.slot_idx;
				
				if(num + item.elem.amount > m_data.m_UnitInfo.StarsUp_Paper_Value){
					compost.count = (ushort)(m_data.m_UnitInfo.StarsUp_Paper_Value - num);
					info.list.Add(compost);
					break;
				}else{
					compost.count = (ushort)item.elem.amount;
					info.list.Add(compost);
					num += (uint)item.elem.amount;
				}
			}
		}
		
		info.ToBin();
		SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_ITEM_UNEQUIP,info);
	}

	/// <summary>
	/// Groups the selected m_curList entries by slot_idx. The first entry for a slot copies its
	/// element, including its amount, and each later one adds 1. Example: three selected copies
	/// from slot 7 give one entry for slot 7 with amount 3. The entries are new objects, so
	/// m_curList is not changed.
	/// </summary>
	private Dictionary<int,DataItemInfo> getSelectedDic(){
		Dictionary<int,DataItemInfo> hashtable = new Dictionary<int,DataItemInfo>();
		DataItemInfo item;
		foreach(DataItemInfo info in m_curList){
			if(info.isSelected){
				if(hashtable.TryGetValue((int)info.elem.slot_idx,out item)){
					item.elem.amount ++;
					hashtable[(int)info.elem.slot_idx] = item;
				}else{
					hashtable.Add((int)info.elem.slot_idx,new DataItemInfo(new NotifyItemListElem(){amount = info.elem.amount,exp = info.elem.exp,group = info.elem.group,item_flag = info.elem.item_flag,item_type_idx = info.elem.item_type_idx,slot_idx = info.elem.slot_idx}));
				}
			}
		}
		return hashtable;
	}

	/// <summary>
	/// After selecting, the visible pages and the bottom bar are redrawn so the tiles and counts
	/// show the new flags.
	/// </summary>
	private object AllSelectButtonOnClick(object arg) {
		LogManager.Log("全部选中！");
		//需要重新刷新当前页面所有物品状态的保持状态正确
		if(m_data.m_UnitInfo.LevelUp_Param_ID_arr.Length > 1){//升级
			setUpgradeMaterSelected();
		}else{
			setUpStarMaterSelected();
		}
		InitTargetPageLevel(currentPage);
		fillBottom();
		return null;
	}

	/// <summary>
	/// First clears the flags of the previous selection, then walks m_curList in order. It takes
	/// paper entries until paper_need is met and other entries until unit_need is met, and stops
	/// once both are met. Example: needs 1 and 2 with [P,P,U,U,U] pick the first P and the first
	/// two U.
	/// </summary>
	private void setUpStarMaterSelected(){//升星
		if(m_selectedList.Count > 0){//reback status
			foreach(DataItemInfo item in m_selectedList){
				int index = m_curList.IndexOf(item);
				if(index >= 0){
					m_curList[index].isSelected = false;
				}
			}
		}
		uint paper_need 	= m_data.m_UnitInfo.StarsUp_Paper_Value;
		uint unit_need 	= m_data.m_UnitInfo.StarsUp_Unit_Value;
		int paper_num 	= 0;
		int unit_num 	= 0;
		m_selectedList.Clear();
		for(int i = 0;i < m_curList.Count;i ++){
			if(paper_num >= paper_need && unit_num >= unit_need){
				break;
			}
			if(m_curList[i].id == m_data.m_UnitInfo.StarsUp_Paper_ID){
				if(paper_num < paper_need){
					paper_num ++;
					m_curList[i].isSelected = true;
					m_selectedList.Add(m_curList[i]);
				}
			}else{
				if(unit_num < unit_need){
					unit_num ++;
					m_curList[i].isSelected = true;
					m_selectedList.Add(m_curList[i]);
				}
			}
		}
		selectedMaterNum = 0;
		selectedPaperNum = 0;
		checkPaperAndMaterEnough();
	}
	
	/// <summary>
	/// Starts from the part's current exp and walks m_curList in order, selecting entries and
	/// adding their swallow exp until the need is reached. Example: current 80, need 100, items
	/// worth 15 each select two (80, 95, 110). If reading the values throws, both become
	/// int.MinValue, the first check passes at once and nothing is selected.
	/// </summary>
	private void setUpgradeMaterSelected(){//经验
		int total_exp = 0;
		int need_exp = 0;
		try{
			total_exp = (int)m_carParameter.mSubUnitList[(uint)screenInfo.partPos].m_exp;
			need_exp = (int)m_data.m_UnitInfo.LevelUp_EXP;
		}catch(System.Exception e){
			total_exp = int.MinValue;
			need_exp = int.MinValue;
			Debug.LogError(e.ToString());
		}
		int temp_exp = total_exp;
		if(m_selectedList.Count > 0){//reback status
			foreach(DataItemInfo item in m_selectedList){
				int index = m_curList.IndexOf(item);
				if(index >= 0){
					m_curList[index].isSelected = false;
				}
			}
		}
		
		for(int i = 0;i < m_curList.Count;i ++){
			if(temp_exp >= need_exp){
				break;
			}
			temp_exp += (int)m_curList[i].itemConfig.FunctionValue(ItemFunctionType.ITEM_FUN_TYPE_SWALLOW_UP_EXP);//加上消耗的零件经验
			m_curList[i].isSelected = true;
		}
	}

	/// <summary>
	/// Surplus pages are destroyed from the end, and m_selectedList is cleared in that case.
	/// Missing pages are created, and existing ones are reused as they are.
	/// </summary>
	private void createList(){
		if(gridList.Count > pageCount){
			for(int i = gridList.Count - 1; i >= pageCount; i --){
				GameObject grid = gridList[i];
				Destroy(grid.gameObject);
				gridList.RemoveAt(i);
				grid = null;
			}
			m_selectedList.Clear();
		}
		if(pageCount <= 0){
			return;
		}
		GameObject item_grid = null;
		for(int i = 0; i < pageCount; i++){
			if(gridList.Count <= i){
				item_grid = CreateNewGrid(i);
				gridList.Add(item_grid);
			}
		}
	}

	/// <summary>
	/// The page number is parsed from the centered object's name, which CreateNewGrid sets.
	/// Convert.ToInt32 throws on a name that is not a number. Pages are refilled only when the
	/// number is below pageCount.
	/// </summary>
	private void OnCenterChanged(GameObject centerObj){
		int p 		= System.Convert.ToInt32(centerObj.name);
		currentPage = System.Convert.ToInt32(centerObj.name);
		if (p < pageCount)
		{
			currentPage = p;
			InitTargetPageLevel(currentPage);
		}
		showPageScript.CurrentPage = currentPage;
	}
	
	/// <summary>
	/// Called by the page dots. It centers the child at that index, so the scroll view's child
	/// order must match the page order.
	/// </summary>
	private void changePage(int page){
		LogManager.Log("翻页:"+page);
		currentPage = page;
		InitTargetPageLevel(currentPage);
		if(m_scrollView.transform.childCount > 0)
		{
			m_CenterOnChild.CenterOn(m_scrollView.transform.GetChild(currentPage));
		}
	}
	
	/// <summary>
	/// Fills only the current page and its neighbours: startPage is currentPage - 1 (never below
	/// 0), and endPage is currentPage + 1 unless that page does not exist. Example with 3 pages:
	/// page 0 fills 0..1 and page 2 fills 1..2. The parameter hides the field with the same name.
	/// </summary>
	private void InitTargetPageLevel(int currentPage)
	{
		UIGrid uigd = null;
		if(gridList.Count < 1){
			return;
		}

		int startPage = currentPage == 0 ? 0 : currentPage - 1;
		int endPage = currentPage + 2 > gridList.Count ? currentPage : currentPage + 1;

		int size = (int)(maxCol * maxRow);//每一页需要现实多少个元素。
		for (int i = startPage; i <= endPage; i++)
		{
			GameObject go = gridList[i];
			List<DataItemInfo> infoList;
			int index = i * size;
			if(i  < pageCount - 1){//取出所有元素进行显示。
				infoList = m_curList.GetRange(index,size);
			}else{
				// The last page takes the remainder, or a full page when the count divides evenly.
				// Example: 9 entries give page 2 a start index of 8 and 1 entry.
				int endSize =(int) (m_curList.Count % size) == 0 ? size : m_curList.Count % size;
				infoList = m_curList.GetRange(index,endSize);
			}

			PartPagePane grid_info_pane = go.GetComponent<PartPagePane>();
			// The click callback and the data are assigned again on every refill.
			grid_info_pane.ClickFun = setSelectedInfo;
			grid_info_pane.initData(i,infoList,m_data);
			uigd = go.GetComponentInChildren<UIGrid>();
			uigd.maxPerLine = maxCol;
			uigd.Reposition();
		}
	}
	
	/// <summary>
	/// The name is the page index that OnCenterChanged parses, and pages are spaced 2200 units
	/// apart along x.
	/// </summary>
	private GameObject CreateNewGrid(int index)
	{
		GameObject tempObj = (GameObject)GameObject.Instantiate(m_GridPrefab);
		tempObj.name = index.ToString();
		tempObj.layer = m_scrollView.gameObject.layer;
		tempObj.transform.parent = m_scrollView.transform;
		tempObj.transform.localScale = Vector3.one;
		tempObj.transform.localPosition = new Vector3(2200 * index * 1 , 0, -0.1f);
		return tempObj;
	}

	/// <summary>
	/// Star mode refuses a new selection once the required paper or unit count is reached, but
	/// deselecting is always allowed. Experience mode refuses a new selection once current plus
	/// selected exp reaches a positive need, or when the pane reports its part as full. Otherwise
	/// the tile toggles, and the list flag and m_selectedList follow it.
	/// </summary>
	private object setSelectedInfo(object arg){
		PartItemPane item_pane = arg as PartItemPane;
		
		int index = m_curList.IndexOf(item_pane.info);
		if(m_data.m_UnitInfo.StarsUp_Paper_Value > 0){
			if(item_pane.info.id == m_data.m_UnitInfo.StarsUp_Paper_ID){//优先级最高的
				if(selectedPaperNum >= m_data.m_UnitInfo.StarsUp_Paper_Value && !item_pane.isSelected){
					return null;
				}
			}else{
				if(selectedMaterNum >= m_data.m_UnitInfo.StarsUp_Unit_Value && !item_pane.isSelected){
					return null;
				}
			}
		}else{
			int need_exp = (int)m_data.m_UnitInfo.LevelUp_EXP;
			DataItemInfo info;
			int total_exp = (int)m_carParameter.mSubUnitList[(uint)screenInfo.partPos].m_exp;
			int total_add = getExpAdd();
			// Example: need 100, current 60 and selected 40 give 100 >= 100, so an unselected tile
			// is refused while selected tiles can still be turned off.
			if((total_add + total_exp >= need_exp && !m_curList[index].isSelected) && (need_exp > 0)){
				return null;
			}
			info = m_curList[index];
			if(item_pane.isFullMater() && !item_pane.isSelected){//这个零件已经满了
				return null;
			}
		}
		
		item_pane.setSelected(!item_pane.isSelected);
		m_curList[index].isSelected = item_pane.isSelected;
		addOrRemoveSelectedInfo(item_pane.info,item_pane.isSelected);

		fillBottom();
		if(m_data.m_UnitInfo.StarsUp_Paper_ID > 0){
			InitTargetPageLevel(currentPage);
		}
		return null;
	}

	/// <summary>
	/// Adds the entry, or removes its first reference match; null is ignored.
	/// </summary>
	private void addOrRemoveSelectedInfo(DataItemInfo info ,  bool isAdd){
		if(info == null){
			return;
		}
		if(isAdd){
			m_selectedList.Add(info);
		}else{
			int index = m_selectedList.IndexOf(info);
			if(index >= 0){
				m_selectedList.RemoveAt(index);
			}
		}
	}

	/// <summary>
	/// Sums the amounts of the selected entries into the paper and unit counters, then writes the
	/// needed and selected paper counts to the star tip label.
	/// </summary>
	private void checkPaperAndMaterEnough(){
		uint paper_need =  m_data.m_UnitInfo.StarsUp_Paper_Value;
		selectedPaperNum = 0;
		selectedMaterNum = 0;
		int len = m_selectedList.Count;
		DataItemInfo info;
		for(int i = 0;i < len; i ++){
			info = m_selectedList[i];
			if(info.id == m_data.m_UnitInfo.StarsUp_Paper_ID){
				selectedPaperNum = selectedPaperNum + (int)info.elem.amount;
			}else{
				selectedMaterNum = selectedMaterNum + (int)info.elem.amount;
			}
		}
		ItemConfigInfo item_info = DataConfigItem.Singleton().getItemConfigInfo(m_data.m_UnitInfo.StarsUp_Paper_ID);
		if(item_info != null){
			m_tipLabel_upStar.text = "需要  " + item_info.Name + "  " + paper_need + "/" + selectedPaperNum ;
		}else{
			m_tipLabel_upStar.text = string.Empty;
		}
	}

	/// <summary>
	/// Each selected entry adds its swallow exp once, without multiplying by amount. This matches
	/// per unit because expanded copies carry amount 1.
	/// </summary>
	private int getExpAdd(){
		int add_exp = 0;
		foreach(DataItemInfo info in m_curList){
			if(info.isSelected){
				add_exp += (int)info.itemConfig.FunctionValue(ItemFunctionType.ITEM_FUN_TYPE_SWALLOW_UP_EXP);
			}	 
		}
		return add_exp;
	}

	/// <summary>
	/// The cost is PartUpCostNum times the selected exp. progressBar2 shows current / need, and
	/// progressBar1 shows (current + selected) / need, capped at 1. Example: current 30, need 120
	/// and selected 60 give 0.25 and 0.75 and the label 90/120. Star mode clears the progress text,
	/// and max level hides select-all.
	/// </summary>
	private void fillBottom(){
		int need_exp = (int)m_data.m_UnitInfo.LevelUp_EXP;
		int total_exp = (int)m_carParameter.mSubUnitList[(uint)screenInfo.partPos].m_exp; 
		int total_add = getExpAdd();
		m_costLabel.text = AwardTool.ChangeValue((uint)(DataConfigGame.PartUpCostNum * total_add));
		m_btnUpGradeLabel.text = Localization.Get("PART_4");
		m_progressBar2.SlideTo(1,8);
		if(m_data.m_UnitInfo.StarsUp_Paper_Value > 0){
			checkPaperAndMaterEnough();
			m_progressLabel.text = string.Empty;
			m_btnUpGradeLabel.text = Localization.Get("PART_17");
			m_btnAllSelect.gameObject.SetActive(true);
		}else{
			if(m_data.m_UnitInfo.NextID == 0){//满级
				m_progressLabel.text = Localization.Get("PART_27");
				m_btnAllSelect.gameObject.SetActive(false);
				m_btnUpGradeLabel.text = Localization.Get("PART_28");
			}else{
				m_btnAllSelect.gameObject.SetActive(true);
				float per = (float)total_exp / (float)need_exp;
				m_progressBar2.SlideTo(per,8);
				per = (float)(total_add + total_exp) / (float)need_exp;
				if(per > 1){
					per = 1;
				}
				m_progressBar1.SlideTo(per,8);
				if(total_add > 0){
					// The bracketed hex codes are NGUI inline colors, green for the new total and
					// light grey for the rest.
					m_progressLabel.text = "[00ff00]"+ (total_exp + total_add) + "[eeeeee]/" + need_exp;
				}else{
					m_progressLabel.text = total_exp + "/" + need_exp;
				}
			}
		}
	}

	/// <summary>
	/// Instantiates an item tile under parent with the parent's layer and routes its clicks to
	/// setSelectedInfo.
	/// </summary>
	GameObject CreateItem(GameObject parent) {
		GameObject tempObj = (GameObject) GameObject.Instantiate( m_ItemPrefab );
		tempObj.transform.parent      = parent.transform;
		
		NGUITools.SetLayer (tempObj, parent.gameObject.layer);
		tempObj.transform.localPosition = Vector3.zero;
		tempObj.transform.localScale    = Vector3.one;
		
		tempObj.GetComponent<PartItemPane>().ClickFun = setSelectedInfo;
		return tempObj;
	}
	
	/// <summary>
	/// Reads the page number from the centered page pane and updates the page dots and m_CurPage.
	/// It does nothing when no page is centered.
	/// </summary>
	private void changePage(){
		if(m_CenterOnChild == null || m_CenterOnChild.centeredObject == null){
			return;
		}
		PartPagePane gridInfo = m_CenterOnChild.centeredObject.GetComponent<PartPagePane>();
		int page = gridInfo.Page;
		showPageScript.CurrentPage = page;
		m_CurPage = page;
	}

	/// <summary>
	/// A part opened from a car slot returns to UIUpdateCarInterface with the same screenInfo. A
	/// part from the bag, or a null screenInfo, hides this screen and shows UIPack.
	/// </summary>
	private void OnClickReturn()
	{
		LogManager.Log("返回！");
		ShowUIInfo info = new ShowUIInfo();
		
		if(screenInfo != null && screenInfo.subItemInfo == null){
			info.UIName = "UIUpdateCarInterface";
			info.pSender = screenInfo;
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI,info);
		}else{
			SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI,"UIPartUpGrade");
			info.UIName = "UIPack";
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI,info);
		}
	}

	public override void ShowUI(object pSender)
	{
		// A null pSender keeps the previous screenInfo. A pSender of another type sets it to null
		// through the as cast.
		base.ShowUI(pSender);
		if (pSender == null){
			return ;
		}
		screenInfo = pSender as PartScreenParamInfo;
	}
	
	public override void HideUI(string Name)
	{
		base.HideUI(Name);
	}

}
