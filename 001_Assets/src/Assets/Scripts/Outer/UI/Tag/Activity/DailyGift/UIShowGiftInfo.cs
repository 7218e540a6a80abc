/*
 * Fills one gift row: the name and icon come from the car config entry for the gift's GiftID, with
 * a "default" icon when the car icon fails to load. The status text is chosen from the claimed and
 * claimable flags.
 */
using UnityEngine;

public class UIShowGiftInfo : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel introLabel;
    public UITexture bgTexture;
    // Use this for initialization
    void Start()
    {

    }



    // Update is called once per frame
    void Update()
    {

    }

    public void ShowGiftInfo(GiftConfigInfo giftInfo, bool hadGot, bool canGet)
    {
        // The car config is looked up twice, once for the name and once for the icon key.
        nameLabel.text = DataConfigCar.Singleton().getCarConfigInfo(giftInfo.GiftID).Name;
        Texture icon = ResourcesManager.Singleton().LoadCarTextureIconInResources(DataConfigCar.Singleton().getCarConfigInfo(giftInfo.GiftID).Icon);
        if (icon != null)
        {
            bgTexture.mainTexture = icon;
            bgTexture.MakePixelPerfect();
        }
        else
        {
            icon = ResourcesManager.Singleton().LoadCarTextureIconInResources("default");
            bgTexture.mainTexture = icon;
            bgTexture.MakePixelPerfect();
        }
        // Claimed takes priority over claimable. When neither is set, the label shows the
        // ResourceValue diamonds required. The NGUI colour tag [68c5fe] tints the trailing text
        // and [-] ends the tint.
        if (hadGot == true)
        {
            introLabel.text = "已领取";
        }
        else
        {
            if (canGet == true)
            {
                introLabel.text = "可领取";
            }
            else
            {
                introLabel.text = "购买" + giftInfo.ResourceValue + "钻石" + "[68c5fe]" + "  即可领取" + "[-]";
            }
        }
    }
}
