/*
 * Sets up the social leaderboard popup: it sizes the middle panel from the screen ratio, places
 * the top and bottom caps around it, and then branches on read permission from SocialMenu. With
 * permission it shows a loading icon and requests player data, and GenerateList hides the loader
 * when the data arrives. Without permission it clears the cached lists and shows a fixed,
 * non-scrolling panel with the invite button.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using CalviNor;

public class LeaderboardPopup : SimplePopup 
{
    #region Variables
    [SerializeField]
    RectTransform top;

    [SerializeField]
    RectTransform middle;

    [SerializeField]
    RectTransform content;

    [SerializeField]
    RectTransform bottom;

    [SerializeField]
    RectTransform playerCell;

    [SerializeField]
    RectTransform inviteFriendButton;

    [SerializeField]
    InviteFriendButton inviteFriendButtonScript;

    [SerializeField]
    ScrollRect scrollView;

    [SerializeField]
    GameObject loadingIcon;

    /// <summary>
    /// Range of panel heights and scales that InitPopupUI passes to Calculation.LerpByScreenRatio.
    /// </summary>
    float maxHeight = 780f, minHeight = 600f;
    /// <summary>
    /// Sizes in local units: how far the caps overlap the middle panel, the gap above the first
    /// entry, and the spacing between entries.
    /// </summary>
    float overlap = 50f, topOffset = 20f, interval = 15f;
    float maxScale = 1f, minScale = 0.85f;
    float contentHeight;
    #endregion
    
    List<RectTransform> rankingTransformList = new List<RectTransform>();

    public void InitPopupUI()
    {
        contentHeight = Calculation.LerpByScreenRatio(minHeight, maxHeight);
        this.transform.localScale = Calculation.LerpByScreenRatio(minScale, maxScale) * Vector3.one;
        middle.sizeDelta = new Vector2(middle.GetWidth(), contentHeight);

        // The caps sit half the panel height from the center minus the overlap, for example 250
        // for a 600-unit panel.
        float offset = contentHeight / 2 - overlap;
        top.localPosition = new Vector3(0, offset);
        bottom.localPosition = new Vector3(0, -offset);

        inviteFriendButton.gameObject.SetActive(true);

        // GenerateList is passed as the callback, so the list is built only after SocialMenu has
        // fetched the data.
        if(SocialMenu.Instance.IsReadPermissionGranted())
        {
            scrollView.vertical = true;
            SetLoadingStatus(true);

            SocialMenu.Instance.GetFacebookData(GenerateList);
        }
        else
        {
            if(SocialMenu.Instance.PlayerList != null)
            {
                rankingTransformList.Clear();
                SocialMenu.Instance.PlayerList.Clear();
            }
            SetLoadingStatus(false);

            scrollView.vertical = false;
            // Without permission the invite button sits a third of the panel height below center,
            // for example -200 for a 600-unit panel.
            inviteFriendButton.localPosition = new Vector3(0, -(contentHeight) / 3);
            content.sizeDelta = new Vector2(content.GetWidth(), contentHeight);

            SetRewardActive(false);
        }
    }

    void SetLoadingStatus(bool isLoading)
    {
        loadingIcon.SetActive(isLoading);
        // The loading icon and the content are shown alternately, never both at once.
        content.gameObject.SetActive(!isLoading);
    }

    void SetRewardActive(bool isActive)
    {
    }

    void GenerateList()
    {
        SetLoadingStatus(false);

        List<Player> playerList = SocialMenu.Instance.PlayerList;
        Player currentPlayer = SocialMenu.Instance.GamePlayer;
        // The current player is added when missing so they are ranked with their friends.
        if(playerList != null && !playerList.Contains(currentPlayer))
            playerList.Add(currentPlayer);
        float offset = -topOffset;
        float totalHeight = topOffset;

        if(playerList != null && playerList.Count > 0)
        {
            Dictionary<string, Sprite> profilePictureList = SocialMenu.Instance.playerPic;
            // Sorts by Score in descending order, so the highest score comes first.
            playerList.Sort((x, y) => {return y.Score.CompareTo(x.Score); });

            inviteFriendButton.gameObject.SetActive(true);
            inviteFriendButton.localPosition = new Vector3(0, offset);
            totalHeight += inviteFriendButton.GetHeight();


            // The content height is the top offset plus the invite button's height, for example 20
            // plus the button height.
            content.sizeDelta = new Vector2(content.GetWidth(), totalHeight);
        }
    }

    #region Button Events
    public void OnInviteFriendClicked()
    {
        if (SocialMenu.Instance.IsReadPermissionGranted())
            SocialMenu.Instance.InviteFriends();
        else this.Close();
    }

    public void CollectFacebookReward()
    {
    }
    #endregion
}
