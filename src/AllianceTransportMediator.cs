/*
 * Lets the player pick silver, food and wood amounts to send to the alliance member whose
 * RpPlayerInfo is passed to OnOpen, with slider indices 0 to 2 mapped to resource types 1 to 3.
 * Moving a slider runs changeLoadCount, which turns the slider fraction into an amount and trims
 * the other two when the total passes the market's max load. updateLoadCountInfo then clamps each
 * amount, rewrites the labels and resets the slider positions. Travel time is requested on open
 * and arrives through AllianceTransportTimeEnd, and the transport button checks the job queue
 * before sending.
 */
using System.Collections.Generic;
using UnityEngine;
using proto_structs;

public class AllianceTransportMediator : Mediator<AllianceTransportDialog>
{
    /// <summary>
    /// Target player, set in OnOpen and read when the transport request is built.
    /// </summary>
    private RpPlayerInfo mPlayerInfo;
    public AllianceTransportMediator() { }

    public override void OnRegister()
    {
        base.OnRegister();

        EventDelegate.Add(View.sldResource[0].onChange, onSilverChange);
        EventDelegate.Add(View.sldResource[1].onChange, onFoodChange);
        EventDelegate.Add(View.sldResource[2].onChange, onWoodChange);

        UIEventListener.Get(View.btnTransport.gameObject).onClick =
            new UIEventListener.VoidDelegate(onClickTransport);

        AddListener(EventId.AllianceTransportTimeEnd, onTransportTimeCalcEnd);
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        View.Init();

        mPlayerInfo = param as RpPlayerInfo;

        var data = new Dictionary<string, object>() {
            { "target_playername", string.Format("{0}({1}, {2})",
                mPlayerInfo.playerName, mPlayerInfo.cityX, mPlayerInfo.cityY)}
        };
        View.playerDesc.text = DI18n.T("alliance.transport.select_tip", data);
        // This only sends a request; the formatted time is written later by
        // onTransportTimeCalcEnd.
        App.ProxyMgr.CityProxy.getTransportTime(new Coord((int)mPlayerInfo.cityX, (int)mPlayerInfo.cityY));

        if (string.IsNullOrEmpty(mPlayerInfo.playerIcon) == false)
        {
            View.playerIcon.spriteName =
                App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Head, mPlayerInfo.playerIcon);
        }

        updateLoadCountInfo();
    }

    void updateLoadCountInfo()
    {
        // Market info at index 0 supplies the tax rate and the per-trip maximum load that both
        // calculations use.
        int taxRate = App.ProxyMgr.CityProxy.getMarketGDSInfo(0).tax_rate;
        long maxTransLoad = App.ProxyMgr.CityProxy.getMarketGDSInfo(0).max_resource_transportation;
        long totalLoadCount = 0;

        for (int i = 0; i < 3; i++)
        {
            long resLimit = (long)App.ProxyMgr.CityProxy.GetResource((CityProxy.ResType)(i + 1));

            // choose minimum in load limit and resource count available
            if (maxTransLoad < resLimit)
            {
                resLimit = maxTransLoad;
            }

            // adjust selected transportation amount if exceed limit
            View.mResource[i] = (View.mResource[i] > resLimit) ? resLimit : View.mResource[i];

            View.lblLoadCount[i].text = View.mResource[i].ToString();
            // Tax rate is in parts per 10000, so a rate of 1500 on 1000 selected shows 850 after
            // tax.
            View.lblAfterTaxLoadCount[i].text = ((int)((float)View.mResource[i] * (1 - (float)taxRate / 10000))).ToString();

            totalLoadCount += View.mResource[i];

            // With nothing sendable the slider is set to 0, so the fraction below never divides by
            // zero.
            if (resLimit == 0)
            {
                View.sldResource[i].value = 0.0f;
            }
            else
            {
                // Slider position is the fraction of this resource's own limit, not of the shared
                // maximum.
                View.sldResource[i].value = (float)View.mResource[i] / resLimit;
            }
        }

        View.lblLoadTotalCount.text
            = string.Format(@"[fff8ca]{0} [f0c067]/ {1}",
            UILabel.FormateNumberText(totalLoadCount.ToString(), UILabel.NumShowType.Full),
            UILabel.FormateNumberText(maxTransLoad.ToString(), UILabel.NumShowType.Full));

        // Sending is allowed only with a nonzero total, and the label colour is set only in that
        // case.
        View.btnTransport.isEnabled = totalLoadCount != 0 ? true : false;
        if (totalLoadCount != 0)
        {
            View.lblTransportBtnText.color = Utils.getBtnColor(true);
        }
    }

    void changeLoadCount(int index)
    {
        int taxRate = App.ProxyMgr.CityProxy.getMarketGDSInfo(0).tax_rate;
        long maxTransLoad = App.ProxyMgr.CityProxy.getMarketGDSInfo(0).max_resource_transportation;
        long resLimit = (long)App.ProxyMgr.CityProxy.GetResource((CityProxy.ResType)(index + 1));

        // choose minimum in load limit and resource count available
        if (maxTransLoad < resLimit)
        {
            resLimit = maxTransLoad;
        }

        // Fraction times limit, truncated: a slider at 0.5 with a limit of 3000 selects 1500.
        View.mResource[index] = (long)(View.sldResource[index].value * resLimit);

        // compare camount of trans source with limitation
        long totalLoadCount = 0;
        for (int i = 0; i < 3; i++)
        {
            totalLoadCount += View.mResource[i];
        }

        long overflow = totalLoadCount - maxTransLoad;

        // adjust selected transportation amount if exceed limit
        if (overflow > 0)
        {
            // res_1 and res_2 take the two untouched indices in ascending order, so moving index 1
            // gives 0 and 2; transAmount is their sum.
            int res_1 = -1, res_2 = -1;
            long transAmount = 0;
            for (int i = 0; i < 3; i++)
            {
                if (i != index)
                {
                    if (res_1 < 0)
                    {
                        res_1 = i;
                    }
                    else
                    {
                        res_2 = i;
                    }

                    transAmount += View.mResource[i];
                }
            }

            // Each other resource gives up its proportional share of the overflow. Example: max
            // 3000 and amounts 1000, 2500, 500 after moving index 1 give an overflow of 1000 and
            // an others sum of 1500. Shares of 666 and 333 leave 334 and 167, with 1 still over
            // from truncation.
            long curOverflow1 = (long)((float)View.mResource[res_1] * overflow / transAmount);
            long curOverflow2 = (long)((float)View.mResource[res_2] * overflow / transAmount);

            if (curOverflow1 > View.mResource[res_1])
            {
                overflow -= View.mResource[res_1];
                View.mResource[res_1] = 0;
            }
            else
            {
                overflow -= curOverflow1;
                View.mResource[res_1] -= curOverflow1;
            }

            if (curOverflow2 > View.mResource[res_2])
            {
                overflow -= View.mResource[res_2];
                View.mResource[res_2] = 0;
            }
            else
            {
                overflow -= curOverflow2;
                View.mResource[res_2] -= curOverflow2;
            }

            // The truncation leftover goes to the first other resource that can absorb all of it;
            // in the example, index 0 drops to 333 and the total becomes 3000.
            if (overflow > 0)
            {
                for (int i = 0; i < 3; i++)
                {
                    if ((i != index) && (View.mResource[i] >= overflow))
                    {
                        View.mResource[i] -= overflow;
                        overflow = 0;
                        break;
                    }
                }
            }

            // This last pass may also cut the moved resource itself.
            if (overflow > 0)
            {
                for (int i = 0; i < 3; i++)
                {
                    if (View.mResource[i] >= overflow)
                    {
                        View.mResource[i] -= overflow;
                        break;
                    }
                }
            }
        }

        // update UI
        updateLoadCountInfo();
    }

    /// <summary>
    /// Each handler ties its slider to an index: 0 is silver, 1 is food, 2 is wood.
    /// </summary>
    void onSilverChange()
    {
        changeLoadCount(0);
    }

    void onFoodChange()
    {
        changeLoadCount(1);
    }

    void onWoodChange()
    {
        changeLoadCount(2);
    }

    void onClickTransport(GameObject obj)
    {
        // Check queue max limit
        var job_list = App.ProxyMgr.JobProxy.GetJobsByType(JobVO.JobType.Transport);
        int gds_count = App.ProxyMgr.CityProxy.getMarketGDSInfo(0).squad_count;
        // When transport jobs already equal the market's squad count, this dialog closes first and
        // the error appears after it.
        if (job_list.Count == gds_count)
        {
            var request = new GUIMgr.GUIDialogCloseRequest();
            request.dialogId = GUIDialogId.AllianceTransport;
            request.afterClosed = () =>
            {
                App.GUIMgr.OpenConfirmation(DI18n.T("errors.transport.team_overflow"), null);
            };
            App.GUIMgr.CloseDialog(request);
            return;
        }

        Coord playerCity = App.ProxyMgr.CityProxy.city.Coord();
        Coord aim = new Coord((int)mPlayerInfo.cityX, (int)mPlayerInfo.cityY);
        // Amounts are sent as ulong in index order 0, 1, 2.
        App.ProxyMgr.AllianceProxy.RequestTransport(playerCity, aim, (ulong)View.mResource[0], (ulong)View.mResource[1], (ulong)View.mResource[2], () =>
        {
        });

        // The dialog closes straight after the request, without waiting for a reply.
        View.CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore, null);
    }

    void onTransportTimeCalcEnd(object obj)
    {
        string time = obj as string;
        View.lblTransportTime.text = time;
    }
}
