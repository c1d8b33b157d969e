/*
 * Renders one row of the package shop for a single package popup entry and lets the user select it
 * or one of its products. SetData fills the title, badges, countdown and background, then builds
 * one sub-item per product when the package group has more than one. Row and sub-item clicks end
 * in subPackageClickDelegate with the chosen products. Expanding or collapsing the row fires
 * subPackageOnOffDelegate so the owner can re-lay out its table. Purchase events recompute the
 * lock overlay.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PackageListItem : MonoBehaviour
{
    #region public delegate

    public delegate void SubPackageOnOffDelegate();
    public delegate void SubPackageClickDelegate(List<PackageProductData> productDataList);

    #endregion

    #region public member variable

    /// <summary>
    /// Called after the sub-list opens or closes; PackageShopGUI uses it to reposition the whole
    /// table.
    /// </summary>
    public SubPackageOnOffDelegate subPackageOnOffDelegate = null;
    public SubPackageClickDelegate subPackageClickDelegate = null;

    #endregion

    #region edit member variables

    [SerializeField]
    private SpriteOnOff subPackageOnOff = null;
    [SerializeField]
    private GameObject subPackageParent = null;

    [SerializeField]
    private GameObject newObject = null;
    [SerializeField]
    private GameObject hotObject = null;

    [SerializeField]
    private UILabel mainLabel = null;
    [SerializeField]
    private UILabel subLabel = null;
    
    [SerializeField]
    private List<GameObject> arrowObjects = null;

    [SerializeField]
    private GameObject selectedObject = null;
    [SerializeField]
    private GameObject lockObject = null;

    [SerializeField]
    private Color leftDayColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    [SerializeField]
    private Color leftTimeColor = new Color(1.0f, 0f, 0f, 1.0f);

	[SerializeField]
	private UISprite BGSprite = null;
	
    #endregion

    #region private member variables

    private GameObject subPackagePrefab = null;
    /// <summary>
    /// Sub-item objects in product order: entry i is built from packageProductDataList[i] and named
    /// with i.
    /// </summary>
    private List<GameObject> tempSubPackageList = new List<GameObject>();

	private PackagePopUpTable packagePopUpTable;
	private List<PackageProductData> packageProductDataList; 

    /// <summary>
    /// Only OnShopBuyComplete changes this, so SetData shows whatever the last purchase check
    /// decided, false at first.
    /// </summary>
    private bool isLock = false;

    #endregion

    #region Override Methods

    protected virtual void OnEnable()
    {
        UIEventListener.Get(this.gameObject).onClick += OnClickSelect;

        EventGenerator.instance.OnShopBuyComplete += OnShopBuyComplete;
    }

    protected virtual void OnDisable()
    {
        UIEventListener.Get(this.gameObject).onClick -= OnClickSelect;
		// Resets to collapsed, so a re-enabled row never opens expanded.
		subPackageOnOff.state = ButtonState.Off;

        EventGenerator.instance.OnShopBuyComplete -= OnShopBuyComplete;
    }

    #endregion

    #region Public Methods

    public void SetData(PackagePopUpTable popupConfigData, bool isFirst = false)
    {
		this.packagePopUpTable = popupConfigData;

        WidgetGUIPrefabs gui = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        this.subPackagePrefab = gui.newPackageSubListItem.gameObject;

        // isFirst makes this row start expanded and selected; every other row starts collapsed and
        // unselected.
        if (!isFirst)
        {
            subPackageOnOff.state = ButtonState.Off;
            selectedObject.SetActive(false);
        }
        else
        {
            subPackageOnOff.state = ButtonState.On;
            selectedObject.SetActive(true);
        }

        mainLabel.text = popupConfigData.popupDes01;

        lockObject.SetActive(isLock);
		
		BGSprite.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(popupConfigData.eventButtonIcon, string.Empty);
		BGSprite.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(popupConfigData.eventButtonIcon, string.Empty);

        packageProductDataList = PackageShopManager.instance.GeneratePackageProductDatas(popupConfigData.packagegroupId);
        // With no products the method stops here, leaving badges, sub label and arrows as they
        // were.
        if(packageProductDataList.Count < 1)
        {
            return;
        }

        // The first product's iconTag chooses the badge: 1 shows "new", 2 shows "hot", any other
        // value shows neither.
        newObject.SetActive(packageProductDataList[0].packageShopData.iconTag == 1);
        hotObject.SetActive(packageProductDataList[0].packageShopData.iconTag == 2);

        DateTime curTime = DateTime.Now;
        ShopEventInfo eventInfo = ShopManager.instance.GetPackageEventInfo(packageProductDataList[0].packageShopData.shopId);
        if(eventInfo != null)
        {
            TimeSpan span = eventInfo.endTime - curTime;
            // More than 30 days left shows the popup title instead, unless it is empty or "-1", in
            // which case the label keeps its previous text.
            if(span.Days > 30)
            {
                if(!string.IsNullOrEmpty(this.packagePopUpTable.popupTite) && this.packagePopUpTable.popupTite != "-1")
                {
                    subLabel.text = this.packagePopUpTable.popupTite;
                    subLabel.color = leftDayColor;
                }
            }
            else if(span.Days > 0)
            {
                subLabel.text = string.Format(StringTableManager.GetString(UIText.EventCoinEventLeftTimeDays), span.Days);
                subLabel.color = leftDayColor;
            }
            else
            {
                // Less than a day uses the warning colour, e.g. 3 h 5 min left shows "03:05".
                subLabel.text = string.Format("{0:00}:{1:00}", span.Hours, span.Minutes);
                subLabel.color = leftTimeColor;
            }
        }
        else
        {
            subLabel.text = string.Empty;
        }

        for(int i = 0; i < arrowObjects.Count; ++i)
        {
            arrowObjects[i].SetActive(packageProductDataList.Count > 1);
        }

        if(packageProductDataList.Count > 1)
        {
            // Starts from the current count, so a repeat call builds only missing sub-items and
            // does not refresh existing ones.
            for (int i = tempSubPackageList.Count; i < packageProductDataList.Count; ++i)
            {
                GameObject subPackageObject = NGUITools.AddChild(subPackageParent, this.subPackagePrefab);
                subPackageObject.SetActive(true);
                subPackageObject.name = i.ToString();
                PackageSubListItem script = subPackageObject.GetComponent<PackageSubListItem>();
                script.SetData(packageProductDataList[i]);
                script.subPackageClickDelegate = OnClickSubListItem;

                tempSubPackageList.Add(subPackageObject);
            }

            // Selects the first product as if its sub-item had been clicked.
            if(isFirst)
            {
                List<PackageProductData> tempPackageDatas = new List<PackageProductData>();
                tempPackageDatas.Add(packageProductDataList[0]);
                OnClickSubListItem(tempPackageDatas);
            }

            // Reposition lays out the new sub-items now; repositionNow asks the table to lay them
            // out again on its next update.
            subPackageParent.GetComponent<UITable>().Reposition();
            subPackageParent.GetComponent<UITable>().repositionNow = true;
        }
        else if(isFirst)
        {
            // Passes the row's own object so the guard in OnClickSelect accepts the call.
            this.OnClickSelect(this.gameObject);
        }
    }

    public void SetOffAllSubListItems()
    {
        // Turns every sub-item off, then notifies the owner so the table can re-lay out.
        for(int i = 0; i < tempSubPackageList.Count; ++i)
        {
            PackageSubListItem script = tempSubPackageList[i].GetComponent<PackageSubListItem>();
            script.SetOff();
        }

        if(subPackageOnOffDelegate != null)
        {
            subPackageOnOffDelegate();
        }
    }

    public void SetOffSelected()
    {
        subPackageOnOff.state = ButtonState.Off;
        selectedObject.SetActive(false);
    }

    #endregion

    #region private methods

    protected virtual void OnClickSelect(GameObject go)
    {
		// Ignores clicks that did not come from this row's own object.
		if(this.gameObject != go)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        if(packageProductDataList.Count > 1)
        {
            // Collapsing only hides the sub-list; the selection marker and chosen sub-item stay as
            // they were.
            if(subPackageOnOff.state == ButtonState.On)
            {
                subPackageOnOff.state = ButtonState.Off;
            }
            else
            {
                subPackageOnOff.state = ButtonState.On;
                List<PackageProductData> packageList = new List<PackageProductData>(); 
                packageList.Add(packageProductDataList[0]);
                // Expanding selects the first product, so a selection always exists while the
                // sub-list is open.
                OnClickSubListItem(packageList);
            }

            if(subPackageOnOffDelegate != null)
            {
                subPackageOnOffDelegate();
            }
        }
        else
        {
            // A single-product row has no sub-list, so the whole product list is reported at once.
            selectedObject.SetActive(true);
            if(subPackageClickDelegate != null)
            {
                subPackageClickDelegate(packageProductDataList);
            }
        }
    }

    protected void OnClickSubListItem(List<PackageProductData> productDataList)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        selectedObject.SetActive(true);
        for(int i = 0; i < tempSubPackageList.Count; ++i)
        {
            PackageSubListItem script = tempSubPackageList[i].GetComponent<PackageSubListItem>();
            // Sub-items are matched by position against the first product in the passed list; the
            // matching one turns on and all others turn off.
            if(packageProductDataList[i].Equals(productDataList[0]))
            {
                script.SetOn();
            }
            else
            {
                script.SetOff();
            }
        }

        if(subPackageClickDelegate != null)
        {
            subPackageClickDelegate(productDataList);
        }
    }

    #endregion

    #region Event Methods

    private void OnShopBuyComplete(int shopID, Result_SHOP_BUY buyResult)
    {
        // The shop id and result are not used; the lock is recomputed from remaining purchase
        // quantity for this popup's id.
        isLock = !PackageShopManager.instance.CheckQuantityAvailable(packagePopUpTable.popupId, false);
        lockObject.SetActive(isLock);
    }

    #endregion
}
