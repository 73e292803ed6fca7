/*
 * Home-screen and day-play panel. ShowGamePanel resets the state to idle, hides the other panels,
 * writes the day and start texts in the chosen language, and syncs listMyShangPin with the store
 * items that no longer need buying. On every fifth day whose ZuJin is still uncollected it also
 * opens shouZuPanel. DoGameStart switches to the play group and shows the computer; DoGameEnd
 * closes the computer, advances the saved day and opens the game over panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GamePanel : MonoBehaviour
{
    public Text currentDayText;
    public ComputerPrefab computer;
    public GameObject startGroupGo;
    public GameObject gameGroupGo;
    public ShouZuPanel shouZuPanel;
    [HideInInspector]
    // 这几天我买的商品
    public List<ShangPinPrefab> listMyShangPin = new List<ShangPinPrefab>();

    public Text startButtonText;
    public void ShowGamePanel()
    {
        GameManager.gameManagerInstace.gameState = enGameStatus.Idel;
        GameManager.gameManagerInstace.gameoverPanel.gameObject.SetActive(false);
        GameManager.gameManagerInstace.storePanel.gameObject.SetActive(false);
        if (CommonDefine.isChinese)
        {
            currentDayText.text = "第 " + CommonDefine.currentDayIndex + " 天";
            startButtonText.text = "开始";
        }
        else
        {
            currentDayText.text = "Day " + CommonDefine.currentDayIndex;
            startButtonText.text = "Start";
        }
        GameManager.gameManagerInstace.moneyPanel.RefreshCurrentMoneyText(CommonDefine.moneyCount);
        gameObject.SetActive(true);
        startGroupGo.SetActive(true);
        gameGroupGo.SetActive(false);
        shouZuPanel.gameObject.SetActive(false);
        currentDayText.gameObject.SetActive(true);
        computer.InitComputer();



        // 进入游戏的时候，自动增加的持有商品
        foreach (ShangPinPrefab shangPinPrefab in GameManager.gameManagerInstace.storePanel.listShangPin)
        {
            // Items are only ever added to the list, never removed, and the Contains check keeps
            // repeat visits from adding duplicates.
            if (!shangPinPrefab.isNeedBuy)
            {
                if (!listMyShangPin.Contains(shangPinPrefab))
                {
                    listMyShangPin.Add(shangPinPrefab);
                }

            }
        }

        // Days 5, 10, 15 and so on qualify, and each day stays eligible until SaveGetZuJinIndex
        // records it.
        if (CommonDefine.currentDayIndex % 5 == 0 && CommonDefine.currentDayIndex>=5 && CommonDefine.ZuJinNeedGet(CommonDefine.currentDayIndex))
        {
            Debug.Log("执行收租");
            shouZuPanel.ShowShouZuPanel();
        }
    }

    public void OnStartButtonClick()
    {
        DoGameStart();
    }

    public void OnStoreButtonClick()
    {
        GameManager.gameManagerInstace.storePanel.ShowStorePanel();
    }
    public void OnRankButtonClick()
    {

    }

    public void DoGameStart()
    {
        GameManager.gameManagerInstace.gameState = enGameStatus.Game;

        computer.ShowComputer();
        startGroupGo.SetActive(false);
        gameGroupGo.SetActive(true);
    }

    public void DoGameEnd()
    {
        computer.DoComputerEnd();
        // Advances the day before the game over panel opens, which is why that panel shows
        // currentDayIndex - 1 as the finished day.
        CommonDefine.SaveCurrentDayIndex();
        currentDayText.gameObject.SetActive(false);
        GameManager.gameManagerInstace.gameoverPanel.ShowGameoverPanel();
        GameManager.gameManagerInstace.ShowChayeAds();
    }


}
