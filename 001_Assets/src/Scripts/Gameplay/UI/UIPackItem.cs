/*
 * Shows one inventory cell and forwards clicks. initData stores the item and redraws. A null item
 * blanks every label and hides the cell by setting its panel alpha to 0 instead of deactivating
 * it, so the grid keeps the slot. A click plays the button sound and passes this cell to ClickFun,
 * which UIPack casts back to UIPackItem to read the item.
 */
using UnityEngine;

public class UIPackItem : MonoBehaviour 
{
    public DataItemInfo info
    {
        get{return m_info;}
    }
    public RegistFunction ClickFun;

    public UIUpdateCarItemStar m_starPane; //星星展示
    public GameObject itemCount;            //道具数量是否显示
    public GameObject itemLv;               //等级是否显示
    public UILabel AttributeLabel;         //属性描叙
    public UILabel NameLabel;              //道具名          
    public UILabel LvLabel;                //等级
    public UILabel NumLabel;               //道具数量
    public UITexture Icon;                  //图片

    private DataItemInfo m_info;
	// Use this for initialization
    void Start()
    {
    }

    public void initData(DataItemInfo info)
    {
        m_info = info;
        showItemInfo();
    }

    private void showItemInfo()
    {
        if(m_info == null)
        {
            gameObject.GetComponent<UIPanel>().alpha = 0;
            AttributeLabel.text = string.Empty;
            NameLabel.text = string.Empty;
            LvLabel.text = string.Empty;     
            NumLabel.text = string.Empty;   
            Icon.mainTexture = null;
            return;
        }
        gameObject.GetComponent<UIPanel>().alpha = 1;
        AttributeLabel.text = m_info.itemConfig.Intro;
        NameLabel.text = m_info.itemConfig.colorName;

        // Level 0 hides the level label and its frame; the count frame appears only for stacks
        // above 1.
        LvLabel.gameObject.SetActive(m_info.itemConfig.Level != 0);
        LvLabel.text = "Lv" + m_info.itemConfig.Level.ToString();
        itemCount.SetActive(m_info.elem.amount > 1);
        itemLv.SetActive(m_info.itemConfig.Level != 0);
        NumLabel.text = AwardTool.ChangeValue(m_info.elem.amount, 0);
        Icon.mainTexture = ResourcesManager.Singleton().LoadIconItemTexture(m_info.itemConfig.Icon, true);
        Icon.MakePixelPerfect();

        m_starPane.SetLevel(m_info.itemConfig.Stars, false, 10);
        bool sVisible = m_info.itemConfig.Stars != 0;
        m_starPane.gameObject.SetActive(sVisible);
        // The star row sits 35 units past the name label's x plus its width, so it follows the
        // length of the name.
        m_starPane.transform.localPosition = new Vector3(NameLabel.transform.localPosition.x + NameLabel.width + 35, m_starPane.transform.localPosition.y, 0);
    }

    public void OnClickItem()
    {
        SoundManager.Singleton().m_SoundEffect.Play(SoundID.BUTTON_NORMAL, -1f);
        if (ClickFun != null)
        {
            ClickFun(this);
        }
    }
}
