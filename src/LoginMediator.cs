/*
 * Sets up the login view with a fixed table of labelled server addresses, a default label, the
 * device's mobile id and the names of all FTE save points. When the user connects, the mobile id
 * and the address are stored on ApplicationProxy, and an event carrying the address starts the
 * login.
 */
using proto_structs;
using System;
using System.Collections.Generic;
using UnityEngine;

public class LoginMediator : Mediator<LoginView>
{
    LoginView.ViewModel vm = new LoginView.ViewModel();

    public LoginMediator()
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();

        // Keys are the labels shown in the view and values are the addresses used to connect;
        // GetIPByKey maps a label back to its address.
        vm.ips = new Dictionary<string, string>
        {
            {"GALDEVIO_187","203.0.113.187"},
            {"GALDEVIO_251", "203.0.113.251"},
            {"z.gameserver.example","z.gameserver.example"},
            {"login.global.example","login.global.example"},
            {"login-cn.region.example","login-cn.region.example"},
            {"stress","203.0.113.17"},
            {"测试甲","10.0.6.41"},
            {"测试乙","10.0.8.123"},
            {"测试丙","10.0.6.156"},
            {"本机","127.0.0.1"},
            {"测试丁","10.0.8.121"},
            {"测试戊","10.0.6.96"},
            {"203.0.113.250","203.0.113.250"},
            {"203.0.113.182","203.0.113.182"},
            {"203.0.113.13","203.0.113.13"},
            {"Migration","192.168.0.65"},
        };
        vm.defaultIpKey = "login.global.example";
        // If the last used server address matches an entry, that entry's label becomes the
        // default. The first match in enumeration order wins, and no match keeps the fixed
        // default.
        if (!string.IsNullOrEmpty(App.ProxyMgr.ApplicationProxy.ServerIp))
        {
            string recentServerIp = App.ProxyMgr.ApplicationProxy.ServerIp;
            if (vm.ips.ContainsValue(recentServerIp))
            {
                foreach (var ipPair in vm.ips)
                {
                    if (ipPair.Value.Equals(recentServerIp))
                    {
                        vm.defaultIpKey = ipPair.Key;
                        break;
                    }
                }
            }
        }
        vm.mobileId = App.ProxyMgr.ApplicationProxy.mobileId;
        vm.fteSavePoints = new List<string>();
        // Names are added in the order Enum.GetValues returns the values.
        Array saveEnumValues = Enum.GetValues(typeof(FTEStepSavePoint));
        foreach (FTEStepSavePoint evalue in saveEnumValues)
        {
            vm.fteSavePoints.Add(evalue.ToString());
        }
        View.SetData(vm);
        View.SetLoginStatus("Idle", true);
        View.hdlConnect = OnConnect;
        View.hdlGetIPByKey = GetIPByKey;
    }

    /// <summary>
    /// The address is passed through Utils.GetIpAddressStandardNotation before it is stored, while
    /// the raw value goes with the event. The login button is not re-enabled here.
    /// </summary>
    void OnConnect(string ip, string mobileId)
    {
        App.ProxyMgr.ApplicationProxy.mobileId = mobileId;
        App.ProxyMgr.ApplicationProxy.GetTrampolineIp = Utils.GetIpAddressStandardNotation(ip);
        View.btnLogin.isEnabled = false;
        App.EventMgr.Post(EventId.LoginViewBtnClick, ip);
    }

    string GetIPByKey(string key)
    {
        // Throws KeyNotFoundException for a label not in the table.
        return vm.ips[key];
    }
}
