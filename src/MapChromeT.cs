/*
 * Map-screen chrome panel. It reads a coordinate from two text inputs, then moves the map view
 * there or sets the city's position to it. It can also write a coordinate back into the inputs.
 */
using System;
using UnityEngine;

public class MapChromeT : Chrome
{
    public UIInput inpCoordX;   // 输入X坐标
    public UIInput inpCoordY;   // 输入Y坐标
    public UIInput inpJobIdx;   // 输入行动编号
    public UILabel lblJobDesc;  // 行动描述
    public UILabel lblJobCount; // 行动计数

    public override void InitChrome()
    {
        // Assigned before base.InitChrome, so the type is already set when the base setup runs.
        this.type = Chrome.ChromeType.MainChrome;
        base.InitChrome();
    }

    #region Callback from UI

    // 获取指定的坐标
    bool GetCoord(out Coord c)
    {
        int x = 0, y = 0;
        bool pass = false;
        if (int.TryParse(this.inpCoordX.value, out x)
            && int.TryParse(this.inpCoordY.value, out y))
        {
            pass = true;
        }
        c = new Coord(x, y);
        return pass;
    }

    // 设置指定的坐标
    public void SetCoord(Coord c)
    {
        // Adding string.Empty turns each integer into its decimal text.
        this.inpCoordX.value = c.x + string.Empty;
        this.inpCoordY.value = c.y + string.Empty;
    }

    // 前往指定坐标，单击回调
    public void OnBtnGoClicked()
    {
        Coord c;
        if (this.GetCoord(out c))
        {
            MapView.Current.MoveTo(c);
        }
    }

    // 出击指定坐标，单击回调
    public void OnBtnAttackClicked()
    {
        Coord c;
        if (this.GetCoord(out c))
        {
        }
    }

    // 返回城市坐标，单击回调
    public void OnBtnHomeClicked()
    {
        MapView.Current.MoveTo(App.ProxyMgr.CityProxy.city.Coord());
    }

    // 将输入的地方设置为城市，单击回调
    public void OnBtnSetHomeClicked()
    {
        Coord c;
        if (this.GetCoord(out c))
        {
            // Convert.ToUInt16 throws OverflowException for values below 0 or above 65535.
            App.ProxyMgr.CityProxy.city.x = Convert.ToUInt16(c.x);
            App.ProxyMgr.CityProxy.city.y = Convert.ToUInt16(c.y);
        }
    }

    // 将行动编号，单击回调
    public void OnBtnCheckJobClicked()
    {
    }

    #endregion
};
