/*
 * Shows a friend portrait on a career map node when friends qualify for that level, and hands the
 * full friend list to a callback when the portrait button is clicked. SetShowPortiait takes the
 * first friend in the list and keeps that player's ID. The name and portrait-loaded handlers are
 * active only while the object is enabled. They use that ID to swap in a portrait that was not
 * ready at first.
 */
using UnityEngine;
using System.Collections.Generic;

public class UICareerMapNode_Portrait : Controller
{
    /// <summary>
    /// Set by the owning node to its page manager's handler. It receives friendsInfo when the
    /// detail button is clicked.
    /// </summary>
    public CallBackFunction showAllPlayers;
    public GameObject openDetailButton;
    public UITexture portraitTexture;
    uint playerID;
    List<FriendInfo> friendsInfo;
    public GameObject tipSprite;
    public UILabel friendsCountLabel;
    #region Frame

    private void OnEnable()
    {
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_RECEIVED_NAME_FROM_PORTAL, OnHandleNameInfo);
        RegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LoadedPortrait, OnHandleLoadedPortrait);
    }

    private void OnDisable()
    {
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_RECEIVED_NAME_FROM_PORTAL, OnHandleNameInfo);
        UnRegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LoadedPortrait, OnHandleLoadedPortrait);
    }
    #endregion

    public void SetShowPortiait(bool isShow, uint levelIndex)
    {
        friendsInfo = FriendsDataManager.Instance.GetSatisfyScenePlayer(levelIndex);
        // The portrait appears only when the caller asks for it and at least one friend qualifies.
        // Otherwise the button, portrait, tip and count are all hidden.
        if (isShow && friendsInfo.Count > 0)
        {            
            openDetailButton.SetActive(true);
            portraitTexture.gameObject.SetActive(true);
            playerID = friendsInfo[0].char_idx;
            Texture2D tempt = LoadingPortraitToLocation.Singleton().LoadingPictureByUserIdWithReturn(FriendsDataManager.Instance.GetPlayerPic(playerID));
            if (tempt != null)
            {                
                portraitTexture.mainTextureUnconvertedMaterial = tempt;
            }
            UIEventListener.Get(openDetailButton).onClick = ShowAllPlayersInfo;
            // The count badge is only for groups, e.g. three friends show "3". With one friend,
            // the tip sprite and count label are hidden.
            if (friendsInfo.Count > 1)
            {                
                friendsCountLabel.text = friendsInfo.Count.ToString();
            }
            else
            {
                tipSprite.SetActive(false);
                friendsCountLabel.gameObject.SetActive(false);
            }
        }
        else
        {

            openDetailButton.SetActive(false);
            portraitTexture.gameObject.SetActive(false);
            tipSprite.SetActive(false);
            friendsCountLabel.gameObject.SetActive(false);
        }
    }

    private void ShowAllPlayersInfo(GameObject arg)
    {
        // With no callback assigned, the click does nothing.
        if (showAllPlayers != null)
        {
            showAllPlayers(friendsInfo);
        }
    }

    private object OnHandleNameInfo(object pSender)
    {
        Texture2D tempt = LoadingPortraitToLocation.Singleton().LoadingPictureByUserIdWithReturn(FriendsDataManager.Instance.GetPlayerPic(playerID));
        if (tempt != null)
        {

            portraitTexture.mainTextureUnconvertedMaterial = tempt;
        }

        return null;
    }

    private object OnHandleLoadedPortrait(object vArg)
    {
        Texture2D vTexture = GetPortraitFile.Singleton().GetWithId(playerID);
        if (vTexture != null)
        {
            portraitTexture.mainTextureUnconvertedMaterial = vTexture;
        }
        return null;
    }

    public delegate void CallBackFunction(List<FriendInfo> pSender);
}
