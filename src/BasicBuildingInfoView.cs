using System;
using UnityEngine;

/// <summary>
/// Common part of a building info view: name, level, an optional centre button, the city defence
/// bar of the fortress, and the place where the city info menu puts its items.
/// </summary>
public class BasicBuildingInfoView : MonoBehaviour
{
    public UILabel lblName;
    public UILabel lblLevel;
    public UIButton btnCenter;
    public UILabel lblCenterBtn;
    public GameObject cityDefenseRoot;
    public UIProgressBar progressDefense;
    public UILabel lblDefense;
    public CityInfoMenuItem menuItemTemplate;
    public GameObject menuGo;

    public Action hdlCenterBtnClicked;

    void Awake()
    {
        UIEventListener.Get(btnCenter.gameObject).onClick = go => OnCenterBtnClicked();
        Utils.SetActive(cityDefenseRoot, false);
    }

    /// <summary>
    /// name is the building key, shown by its "building.<name>.name" text. A null button name hides
    /// the centre button.
    /// </summary>
    public void SetTexts(string name, string level, string btnName)
    {
        lblName.text = DI18n.T("building." + name + ".name");
        lblLevel.text = level;
        Utils.SetActive(btnCenter.gameObject, btnName != null);
        if (btnName != null)
        {
            lblCenterBtn.text = btnName;
        }
    }

    public void ShowCityDefense()
    {
        Utils.SetActive(cityDefenseRoot, true);
        UpdateCityDefense();
    }

    public void UpdateCityDefense()
    {
        int now = App.ProxyMgr.CityProxy.GetCityNowDefense();
        int max = App.ProxyMgr.CityProxy.GetCityMaxDefense();
        lblDefense.text = now + "/" + max;
        progressDefense.value = App.ProxyMgr.CityProxy.GetCityDefensePercentage();
    }

    public void OnCenterBtnClicked()
    {
        if (hdlCenterBtnClicked != null)
        {
            hdlCenterBtnClicked();
        }
    }
}
