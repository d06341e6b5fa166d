/*
 * Builds a login screen. SetData fills the server, FTE save-point, locale and device-id controls
 * from a ViewModel, and SetLoginStatus locks or unlocks them. Start fetches a JSON list of
 * container server entries, groups them into a branch popup by the text before the first colon,
 * and refills the address popup whenever the branch changes. On login, the chosen locale and FTE
 * settings go to the proxies. The server address comes from hdlGetIPByKey or from the selected
 * container entry, and hdlConnect receives it with the device id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

public class LoginView : GUIDialog
{
	public delegate void EvtLogin(string ip, string mobileId);

	public delegate string GetIPByKey(string key);

	/// <summary>
	/// Input for SetData. ips maps display keys to values that hdlGetIPByKey resolves later.
	/// fteSavePoints needs at least one entry, because the first one is preselected.
	/// </summary>
	public class ViewModel
	{
		public Dictionary<string, string> ips;

		public string defaultIpKey;

		public List<string> fteSavePoints;

		public string mobileId;
	}

	/// <summary>
	/// Shape of the JSON reply fetched in Start. Each url is split on colons, and its first part is
	/// the branch name.
	/// </summary>
	public class DockerServersResonseVO
	{
		public List<string> urls;
	}

	public UIPopupList popServerAddr;

	public UIPopupList popDockerAddr;

	public UIPopupList popDockerBranchList;

	public UIPopupList locales;

	public UIPopupList popFteSteps;

	public UIInput inpDeviceId;

	public UIButton btnLogin;

	public UILabel lblLoginStatus;

	public UILabel lblVersion;

	public UIToggle tglSkipFTE;

	public UIToggle tglUseDocker;

	public LoginView.EvtLogin hdlConnect;

	public LoginView.GetIPByKey hdlGetIPByKey;

	private string DockerServersUrl = "http://buildservers.example/urls?project=throne&branch=allall";

	public void SetData(LoginView.ViewModel vm)
	{
		List<string> list = new List<string>();
		list.AddRange(vm.ips.Keys);
		this.popServerAddr.items = list;
		this.popServerAddr.value = vm.defaultIpKey;
		this.popFteSteps.items = vm.fteSavePoints;
		this.popFteSteps.value = vm.fteSavePoints[0];
		this.locales.items = new List<string>();
		foreach (proto_structs.Locale current in ApplicationProxy.GetGameSupportLangauges())
		{
			this.locales.items.Add(current.ToString());
		}
		// Preselects the current application locale. Its ToString form must match one of the
		// listed languages for the popup to show it.
		this.locales.value = App.ProxyMgr.ApplicationProxy.ApplicationLocale.ToString();
		this.inpDeviceId.value = vm.mobileId;
		this.lblVersion.text = "Version:" + PlatformManager.Instance.Utils.GetAppVersion();
	}

	public void SetLoginStatus(string loginStatus, bool canClick)
	{
		this.lblLoginStatus.text = loginStatus;
		this.popServerAddr.enabled = canClick;
		this.locales.enabled = canClick;
		this.inpDeviceId.enabled = canClick;
		this.btnLogin.isEnabled = canClick;
	}

	public void OnBtnLoginClicked()
	{
		// The popup text is parsed back into the enum by name. This works because the items were
		// built with ToString.
		proto_structs.Locale locale = (proto_structs.Locale)((int)Enum.Parse(typeof(proto_structs.Locale), this.locales.value));
		App.ProxyMgr.ApplicationProxy.ChangeLocale(locale);
		App.ProxyMgr.LoginProxy.SkipFTE = this.tglSkipFTE.value;
		App.ProxyMgr.LoginProxy.FteBeginSavePoint = (FTEStepSavePoint)((int)Enum.Parse(typeof(FTEStepSavePoint), this.popFteSteps.value));
		string serverAddr = string.Empty;
		if (this.hdlGetIPByKey != null)
		{
			serverAddr = this.hdlGetIPByKey(this.popServerAddr.value);
		}
		// A selected container entry replaces any address from hdlGetIPByKey. Only its last
		// colon-separated part is passed on, so a:b:c yields c. The full entry is saved as
		// dockerUrl so Start can restore it.
		if (this.tglUseDocker.value)
		{
			serverAddr = this.popDockerAddr.value;
			if (serverAddr.Contains(":"))
			{
				string[] parts = serverAddr.Split(new char[]
				{
					':'
				}, StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length > 0)
				{
					serverAddr = parts[parts.Length - 1];
				}
			}
			App.ProxyMgr.ApplicationProxy.dockerUrl = this.popDockerAddr.value;
		}
		string deviceId = this.inpDeviceId.value;
		if (this.hdlConnect != null)
		{
			this.hdlConnect(serverAddr, deviceId);
		}
	}

	public void OnBtnClearLogFilesClicked()
	{
		App.DeleteAllLogFiles();
	}

	private IEnumerator Start()
	{
		WWW www = new WWW(this.DockerServersUrl);
		yield return www;
		// Errors while parsing or filling the popups are caught and ignored, which leaves the
		// container popups as they were.
		if (www.text != null)
		{
			try
			{
				LoginView.DockerServersResonseVO responseVO = JsonConvert.DeserializeObject<LoginView.DockerServersResonseVO>(www.text);
				if (responseVO != null && responseVO.urls != null && responseVO.urls.Count > 0)
				{
					List<string> dockerBranchList = new List<string>();
					foreach (string current in responseVO.urls)
					{
						// Branch names are kept once each, in the order they first appear.
						string[] segs = current.Split(new char[]
						{
							':'
						}, StringSplitOptions.RemoveEmptyEntries);
						string branchName = segs[0];
						if (!dockerBranchList.Contains(branchName))
						{
							dockerBranchList.Add(branchName);
						}
					}
					// Registered before the branch value is set below, so that assignment can
					// refill the address popup with the entries of the chosen branch.
					EventDelegate.Add(this.popDockerBranchList.onChange, delegate
					{
						string value = this.popDockerBranchList.value;
						this.popDockerAddr.items.Clear();
						foreach (string current2 in responseVO.urls)
						{
							string[] array = current2.Split(new char[]
							{
								':'
							}, StringSplitOptions.RemoveEmptyEntries);
							string b = array[0];
							if (value == b)
							{
								this.popDockerAddr.items.Add(current2);
							}
						}
						this.popDockerAddr.value = this.popDockerAddr.items[0];
					});
					this.popDockerBranchList.items = dockerBranchList;
					// A saved entry restores both its branch and its exact address. Otherwise the
					// first branch is chosen.
					string dockerUrl = App.ProxyMgr.ApplicationProxy.dockerUrl;
					if (!string.IsNullOrEmpty(dockerUrl))
					{
						string[] segs2 = dockerUrl.Split(new char[]
						{
							':'
						}, StringSplitOptions.RemoveEmptyEntries);
						string branchName2 = segs2[0];
						this.popDockerBranchList.value = branchName2;
						this.popDockerAddr.value = dockerUrl;
					}
					else
					{
						this.popDockerBranchList.value = dockerBranchList[0];
					}
				}
			}
			catch
			{
			}
		}
	}
}
