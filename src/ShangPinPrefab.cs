/*
 * A store item that reads its index, configuration and owned state from CommonDefine, and opens
 * the purchase panel when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商品
/// </summary>
public class ShangPinPrefab : MonoBehaviour
{
    public Image thisImage;
    public Image worningImage;

    [HideInInspector]
    public int shangPinIndex;
    [HideInInspector]
    public ShangPinData thisShangPinData;

    [HideInInspector]
    public bool isNeedBuy;

    // Use this for initialization
    void Awake()
    {
    }
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void InitShangPin()
    {
        // The item's index comes from its GameObject name, so the name must be an integer string
        // or int.Parse throws.
        shangPinIndex = int.Parse(this.gameObject.name);
        thisShangPinData = CommonDefine.GetShangPinConfigData(shangPinIndex);
        isNeedBuy = CommonDefine.ShangPinNeedBuy(shangPinIndex);
    }
    public void ShowShangPin()
    {
        // The owned state is read again on every refresh, so a purchase is reflected without
        // re-running InitShangPin.
        isNeedBuy = CommonDefine.ShangPinNeedBuy(shangPinIndex);
        if (isNeedBuy)
        {
            thisImage.color = Color.black;
            worningImage.gameObject.SetActive(true);
        }
        else
        {
            thisImage.color = Color.white;
            worningImage.gameObject.SetActive(false);
        }

    }

    public void OnShangPinButtonClick()
    {
        Debug.Log("商品"+ shangPinIndex + "被点击了");
        GameManager.gameManagerInstace.storePanel.gouMaiPanel.ShowGouMaiPanel( this);
    }
}
