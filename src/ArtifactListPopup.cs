/*
 * Popup listing every artifact as a grid of icons sorted by rarity, with a second detail page
 * reached by tapping an icon. The grid is built once in Start, and icon statuses are refreshed
 * each time the popup shows. The two pages are cross-fading panels, 0 for the list and 1 for the
 * detail, and pageIndex tracks the visible one. The back action returns to the list before it
 * closes the popup.
 */
using CalviNor;
using CalviNor.Element;
using CalviNor.UIAnimation;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ArtifactListPopup : SimplePopup
{
    protected const float space = 25f;

    protected const float preferOffset = 20f;

    [SerializeField]
    private RectTransform content;

    [SerializeField]
    private ScrollRect scrollView;

    [SerializeField]
    private Text info;

    [SerializeField]
    private UITweenFadeCrossAnimation[] pageAnimation;

    private int pageIndex;

    public static int SelectedArtifactId = -1;

    protected List<ArtifactIcon> iconList = new List<ArtifactIcon>();

    protected readonly Vector2 iconSize = new Vector2(117f, 117f);

    private void Start()
    {
        GenerateArtifactIcon();
    }

    protected override void InitPopup()
    {
        base.InitPopup();
        info.text = parameters["info"].ToString();
    }

    public override void PopupDidShow()
    {
        base.PopupDidShow();
        UpdateList();
        scrollView.enabled = true;
    }

    public override void Close()
    {
        scrollView.enabled = false;
        base.Close();
    }

    protected void GenerateArtifactIcon()
    {
        GameObject prefab = Resources.Load("Prefab/ArtifactIcon") as GameObject;
        float width = content.rect.width;
        // Fits 117-wide icons with 25 gaps into the width minus margins, adding one gap back
        // because there is one gap fewer than icons; e.g. width 600 gives (600-40+25)/142 = 4.12,
        // so 4 columns.
        int columns = Mathf.FloorToInt((width - 40f + 25f) / (25f + iconSize.x));
        // Centres the grid: 4 columns span 4*117+3*25 = 543, leaving (600-543)/2 = 28.5 on each
        // side.
        float offsetX = (width - ((float)columns * iconSize.x + (float)(columns - 1) * 25f)) / 2f;
        int rows = Mathf.CeilToInt((float)DataCenter.ArtifactDataDic.Count / (float)columns);
        // Content height fits all rows with gaps between them; e.g. 10 artifacts over 4 columns
        // gives 3 rows and 3*117+2*25 = 401.
        float height = (float)rows * iconSize.y + (float)(rows - 1) * 25f;
        content.sizeDelta = new Vector2(width, height);
        int index = 0;
        List<ArtifactData> list = new List<ArtifactData>(DataCenter.ArtifactDataDic.Values);
        // Compares y to x, so the highest rarity comes first.
        list.Sort((ArtifactData x, ArtifactData y) => y.Rarity.CompareTo(x.Rarity));
        foreach (ArtifactData ard in list)
        {
            GameObject iconObject = prefab.ToInstantiate(content);
            ArtifactIcon component = iconObject.GetComponent<ArtifactIcon>();
            component.SetIcon(ard);
            component.ButtonAction.AddListener(EnterDetail);
            iconList.Add(component);
            RectTransform rectTransform = iconObject.transform as RectTransform;
            // Top-left anchors make anchoredPosition an offset from the content's top-left corner,
            // which is why y is negative going down and each icon is offset by half its size to
            // its centre.
            rectTransform.anchorMax = new Vector2(0f, 1f);
            rectTransform.anchorMin = new Vector2(0f, 1f);
            int column = index % columns;
            int row = index / columns;
            rectTransform.anchoredPosition = new Vector2(offsetX + (float)column * (iconSize.x + 25f) + iconSize.x / 2f, -((float)row * (iconSize.y + 25f) + iconSize.y / 2f));
            index++;
        }
    }

    public void UpdateList()
    {
        for (int i = 0; i < iconList.Count; i++)
        {
            iconList[i].UpdateStatus();
        }
    }

    public void Back()
    {
        SwitchPage(0);
    }

    public void EnterDetail()
    {
        SwitchPage(1);
    }

    private void SwitchPage(int index)
    {
        if (index != pageIndex)
        {
            // The target panel is activated if needed before its fade-in starts, while the current
            // panel fades out.
            if (!pageAnimation[index].gameObject.activeSelf)
            {
                pageAnimation[index].gameObject.SetActive(true);
            }
            pageAnimation[index].FadeIn();
            pageAnimation[pageIndex].FadeOut();
            pageIndex = index;
        }
    }

    public override void BackAction()
    {
        if (pageIndex != 0)
        {
            SwitchPage(0);
        }
        else
        {
            base.BackAction();
        }
    }
}
