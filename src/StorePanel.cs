/*
 * Scrolls an 8000 by 8000 store map, sets up its items, and opens the purchase panel closed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商场界面
/// </summary>
public class StorePanel : MonoBehaviour
{
    float mapWidth = 8000;//地图宽度
    float mapHeight = 8000;//地图高度

    public ScrollRect scrollRect;//拖动属性

    public RectTransform contentRectTransform;//拖动范围

    public List<ShangPinPrefab> listShangPin = new List<ShangPinPrefab>();

    public GouMaiPanel gouMaiPanel;//购买界面

    public void InitStorePanelContent()
    {
        // Padding is half the leftover of map minus screen on each side. With a screen-sized
        // parent, the content then spans the full map. Example: a screen 1080 wide gives 3460 each
        // side, and 1080 + 2 * 3460 = 8000.
        float paddingWidthLength = (mapWidth - GameManager.gameManagerInstace.screenWidth) / 2;
        float paddingHeightLength = (mapHeight - GameManager.gameManagerInstace.screenHeight) / 2;
        contentRectTransform.offsetMin = new Vector2(-paddingWidthLength, -paddingHeightLength);
        contentRectTransform.offsetMax = new Vector2(paddingWidthLength, paddingHeightLength);
        foreach(ShangPinPrefab spp in listShangPin)
        {
            spp.InitShangPin();
        }
    }

    public void ShowStorePanel()
    {
        // Each opening recentres the view, refreshes every item's owned state, and closes any open
        // purchase panel.
        scrollRect.horizontalNormalizedPosition = 0.5f;
        scrollRect.verticalNormalizedPosition = 0.5f;
        foreach (ShangPinPrefab spp in listShangPin)
        {
            spp.ShowShangPin();
        }
        gouMaiPanel.gameObject.SetActive(false);
        gameObject.SetActive(true);
    }
    public void OnReturnButtonClick()
    {
        GameManager.gameManagerInstace.gamePanel.ShowGamePanel();
    }
}
