/*
 * Drives the phone-binding panel from the bind-phone proxy's status, switching between an entry
 * form and a bound-phone display. InitStatic sets fixed texts and wires both buttons, and Dispose
 * unwires them. InitView lays out the panel for the current status and records it. RefreshView
 * then applies only the changes between that recorded status and the new one, while keeping the
 * validation countdown label current. Button clicks are passed on through the GetCode and
 * BindPhone callbacks.
 */
using UnityEngine;
using proto_structs;

public class ActivityBindPhoneView : GUIView {
    public UILabel title;

    public UIButton btnBindPhone;
    public UILabel lblBindPhone;

    public GameObject bindingRoot;
    public UILabel tipDesc;
    public UILabel tipPhone;
    public UILabel tipCode;
    public UIInput phone;
    public UIInput code;
    public UIButton btnGetCode;
    public UILabel lblGetCode;

    public GameObject bindedRoot;
    public UILabel bindedDesc;
    public UILabel bindedPhone;

    /// <summary>
    /// Status the panel was last laid out for; RefreshView compares against it so it only
    /// rearranges widgets on a change.
    /// </summary>
    MobileBindingStatus lastStatus;

    /// <summary>
    /// Invoked on button clicks when assigned; a null callback makes the click do nothing.
    /// </summary>
    public System.Action GetCode;
    public System.Action BindPhone;

    public void InitStatic()
    {
        title.text = DI18n.T("dialog.activity.bing_phone.title");

        tipDesc.text = DI18n.T("dialog.activity.bing_phone.desc");
        tipPhone.text = DI18n.T("dialog.activity.bing_phone.phone_number");
        tipCode.text = DI18n.T("dialog.activity.bing_phone.identify_code");
        bindedDesc.text = DI18n.T("dialog.activity.bing_phone.bound_phone_number");

        UIEventListener.Get(btnGetCode.gameObject).onClick = OnBtnGetCodeClicked;
        UIEventListener.Get(btnBindPhone.gameObject).onClick = OnBtnBindPhoneClicked;
    }

    public void Dispose()
    {
        UIEventListener.Get(btnGetCode.gameObject).onClick = null;
        UIEventListener.Get(btnBindPhone.gameObject).onClick = null;
    }

    /// <summary>
    /// Sets every widget for the current status rather than comparing with an earlier one, so it
    /// suits first display. A status other than the three handled leaves the widgets as they were,
    /// while lastStatus still records it.
    /// </summary>
    public void InitView()
    {
        MobileBindingStatus stat = App.ProxyMgr.BindPhoneProxy.GetMobileBindingStatus();
        lastStatus = stat;
        if (stat == MobileBindingStatus.BINDING_STATUS_NONE)
        {
            Utils.SetActive(bindedRoot, false);
            Utils.SetActive(bindingRoot, true);
            btnBindPhone.isEnabled = true;
            btnGetCode.isEnabled = true;
            lblBindPhone.text = DI18n.T("button.bind_phone");
            lblGetCode.text = DI18n.T("button.obtain_identify_code");
            phone.value = string.Empty;
            code.value = string.Empty;
        }
        else if (stat == MobileBindingStatus.BINDING_STATUS_BINDED)
        {
            Utils.SetActive(bindedRoot, true);
            Utils.SetActive(bindingRoot, false);
            btnBindPhone.isEnabled = false;
            lblBindPhone.text = DI18n.T("button.bound_phone");
            bindedPhone.text = App.ProxyMgr.BindPhoneProxy.GetMosaicPhoneNumber();
        }
        else if (stat == MobileBindingStatus.BINDING_STATUS_VALIDATING)
        {
            Utils.SetActive(bindedRoot, false);
            Utils.SetActive(bindingRoot, true);
            btnBindPhone.isEnabled = true;
            btnGetCode.isEnabled = false;
            lblBindPhone.text = DI18n.T("button.bind_phone");

            // While validating, the form keeps the phone number already entered, and the get-code
            // button shows the GetCheckLeftTime value followed by S instead of its caption.
            phone.value = App.ProxyMgr.BindPhoneProxy.GetPhoneNumber();
            lblGetCode.text = App.ProxyMgr.BindPhoneProxy.GetCheckLeftTime() + "S";
            code.value = string.Empty;
        }
    }

    /// <summary>
    /// Works from the old and new status in steps: leaving bound restores an empty form, entering
    /// bound shows the GetMosaicPhoneNumber text, and moving between none and validating toggles
    /// the get-code button. For example, bound to none runs only the first step, re-enabling both
    /// buttons and clearing the inputs.
    /// </summary>
    public void RefreshView()
    {
        MobileBindingStatus stat = App.ProxyMgr.BindPhoneProxy.GetMobileBindingStatus();
        if (lastStatus != stat)
        {
            if (lastStatus == MobileBindingStatus.BINDING_STATUS_BINDED)
            {
                Utils.SetActive(bindedRoot, false);
                Utils.SetActive(bindingRoot, true);
                btnBindPhone.isEnabled = true;
                btnGetCode.isEnabled = true;
                lblBindPhone.text = DI18n.T("button.bind_phone");
                phone.value = string.Empty;
                code.value = string.Empty;
            }

            if (stat == MobileBindingStatus.BINDING_STATUS_BINDED)
            {
                Utils.SetActive(bindedRoot, true);
                Utils.SetActive(bindingRoot, false);
                btnBindPhone.isEnabled = false;
                lblBindPhone.text = DI18n.T("button.bound_phone");
                bindedPhone.text = App.ProxyMgr.BindPhoneProxy.GetMosaicPhoneNumber();
            }

            if (lastStatus == MobileBindingStatus.BINDING_STATUS_NONE && stat == MobileBindingStatus.BINDING_STATUS_VALIDATING)
            {
                lblGetCode.text = App.ProxyMgr.BindPhoneProxy.GetCheckLeftTime() + "S";
                btnGetCode.isEnabled = false;
            }
            else if (lastStatus == MobileBindingStatus.BINDING_STATUS_VALIDATING && stat == MobileBindingStatus.BINDING_STATUS_NONE)
            {
                lblGetCode.text = DI18n.T("button.obtain_identify_code");
                btnGetCode.isEnabled = true;
            }

            // Recorded only after all transition steps, since each step tests the previous status.
            lastStatus = stat;
        }

        // Runs on every call, not just on changes, so the countdown text keeps updating while
        // validating.
        if (lastStatus == MobileBindingStatus.BINDING_STATUS_VALIDATING)
        {
            lblGetCode.text = App.ProxyMgr.BindPhoneProxy.GetCheckLeftTime() + "S";
        }
    }

    public void OnBtnGetCodeClicked(GameObject go)
    {
        if (GetCode != null)
        {
            GetCode();
        }
    }

    public void OnBtnBindPhoneClicked(GameObject go)
    {
        if (BindPhone != null)
        {
            BindPhone();
        }
    }
}
