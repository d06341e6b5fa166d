/*
 * Holds the player's general-fragment counts from the server and derives which fragments can be
 * composed into a general. Each GENERAL_FRAGMENT_LIST response replaces the count table, posts
 * GeneralFragmentUpdated and then rebuilds the composable flags. Listeners of that event therefore
 * still see the previous flags. The proxy also sends compose and decompose requests, predicts the
 * decomposition total from static data and lists decomposable generals and fragments for the UI.
 * DoInit and DoDestroy add and remove the socket listener.
 */
using System.Collections.Generic;
using System.Linq;
using GDSKit;
using proto_structs;
using common;

public class GeneralFragmentProxy : Proxy {

    /// <summary>
    /// Fragment name to held quantity; replaced as a whole on each list response.
    /// </summary>
    private Dictionary<string, int> _fragment_dict = new Dictionary<string, int>();

    /// <summary>
    /// Fragment name to composable flag, with one entry per name in _fragment_dict after
    /// UpdateComposableFlag.
    /// </summary>
    private Dictionary<string, bool> _composableFlag = new Dictionary<string, bool>();

    public GeneralFragmentProxy() : base() {
    }

    #region properties

    /// <summary>
    /// 所有碎片
    /// </summary>
    public Dictionary<string, int> FragmentDict {
        // Returns the live dictionary, so callers see later updates.
        get {
            return _fragment_dict;
        }
    }
    #endregion

    /// <summary>
    /// 获取某种碎片数量
    /// </summary>
    /// <returns>碎片数量，不存在返回0。</returns>
    public int GetFragmentNumber(string name) {
        int number = 0;
        if (_fragment_dict.TryGetValue(name, out number)) {
            return number;
        }
        return 0;
    }

    /// <summary>
    /// 通过武将名获取碎片数量
    /// </summary>
    public int GetFragmentNumberByGeneralName(string generalName) {
        // Fragment names are the general name plus "_fragment", so "abc" looks up "abc_fragment".
        return GetFragmentNumber(generalName + "_fragment");
    }

    /// <summary>
    /// 通过武将名获取碎片信息
    /// </summary>
    public general_fragment_state GetFragmentInfoByGeneralName(string generalName) {
        var list = general_fragment_state.Find(obj => obj.fragment_matching_general == generalName);
        // Exactly one fragment row must match the general.
        Utils.Assert(1 == list.Count, string.Empty);
        return list[0];
    }

	/*===========================================================*/
    /*                         系统回调
    /*===========================================================*/
	public override void DoInit() {
        App.SocketMgr.AddListener(ResponseId.GENERAL_FRAGMENT_LIST, OnRpGeneralFragmentList);
	}

	public override void DoDestroy() {
        App.SocketMgr.RmListener(ResponseId.GENERAL_FRAGMENT_LIST, OnRpGeneralFragmentList);
	}

	/*===========================================================*/
    /*                         网络
    /*===========================================================*/
    /// <summary>
    /// 武将碎片列表
    /// </summary>
    private void OnRpGeneralFragmentList(object vo) {
        RpGeneralFragmentList response = vo as RpGeneralFragmentList;
        // Cleared first so fragments absent from the response read as 0; Add throws if the
        // response repeats a name.
        _fragment_dict.Clear();
        foreach (var one in response.list) {
            _fragment_dict.Add(one.name, one.quantity);
        }
        App.EventMgr.Post(EventId.GeneralFragmentUpdated, null);
        UpdateComposableFlag();
    }

    /// <summary>
    /// 碎片合成
    /// </summary>
    public void Composite(string fragmentName, int universalFragmentNumber, SocketMgr.SuccessCallback sc) {
        RqCompositeGeneral request = RequestVO.Create<RqCompositeGeneral>();
        request.type = fragmentName;
        request.uniFragQty = (uint)universalFragmentNumber;
        App.SocketMgr.SendProto(RequestId.H_PUT_COMPOSITE_GENERAL, request.rqData.seqNum, request, true, sc);
    }

    /// <summary>
    /// 武将分解
    /// </summary>
    public void Decompose(HashSet<string> generalNames, HashSet<string> fragmentNames, SocketMgr.SuccessCallback sc) {
        var request = RequestVO.Create<RqDeCompositeGeneral>();
        request.fragmentTypes.AddRange(fragmentNames);
        foreach (var name in generalNames) {
            var gVO = App.ProxyMgr.GeneralProxy.GetGeneralByName(name);
            // Each name resolves to the owned general's id; the request sends ids for generals and
            // type names for fragments.
            request.generalIds.Add(gVO.id);
        }
        App.SocketMgr.SendProto(RequestId.H_PUT_DECOMPOSITE_GENERAL, request.rqData.seqNum, request, true, sc);
    }

    #region 武将分解
    /// <summary>
    /// 预测分解（不考虑服务器数据改动）
    /// </summary>
    public int PredictDecompose(HashSet<string> generalNames, HashSet<string> fragmentNames) {
        int gold = 0;
        foreach (var one in generalNames) {
            Utils.Assert(null != App.ProxyMgr.GeneralProxy.GetGeneralByName(one), string.Empty);
            var fstate = GetFragmentInfoByGeneralName(one);
            // A general counts at its full fragment cost: generl_exchange_fragment 10 and
            // general_fragment_value 5 add 50.
            gold += fstate.generl_exchange_fragment * fstate.general_fragment_value;
        }
        foreach (var one in fragmentNames) {
            int number = GetFragmentNumber(one);
            Utils.Assert(number > 0, string.Empty);
            var info = general_fragment_state.GetInstance(one);
            // Fragments count at the held number: 3 held at value 5 add 15, making 65 together
            // with the general above.
            gold += info.general_fragment_value * number;
        }
        return gold;
    }

    /// <summary>
    /// 可被分解的武将&武将碎片数据
    /// </summary>
    public class DecomposableUnitVO {
        /// <summary>
        /// 武将碎片还是武将卡牌
        /// 
        /// 目前主要区别：
        /// 显示数量
        /// 分解后参数获取方式
        /// </summary>
        public bool isFragment;

        public string ico;
        /// <summary>
        /// Left 0 for generals; for fragments it is the held quantity.
        /// </summary>
        public uint count;
        public bool chosen;
        /// <summary>
        /// 武将为 proto_structs.General
        /// 碎片为 GDSKit.general_fragment_state
        /// </summary>
        public object para;
    }

    /// <summary>
    /// 获取所有可被分解的武将&武将碎片
    /// </summary>
    /// <returns></returns>
    public List<DecomposableUnitVO> GetDecomposableUnits() {
        List<DecomposableUnitVO> dVOs = new List<DecomposableUnitVO>();

        // 武将
        var gList = App.ProxyMgr.GeneralProxy.GetGeneralListForDecompose();
        // Generals come first, in the order GeneralProxy returns them.
        foreach (var general in gList) {
            DecomposableUnitVO dVO = new DecomposableUnitVO();
            dVO.chosen = false;
            dVO.isFragment = false;
            dVO.ico = "gnr_icon_" + general.name.ToLower();
            dVO.para = general;
            dVOs.Add(dVO);
        }

        // 碎片
        List<DecomposableUnitVO> fTempList = new List<DecomposableUnitVO>();
        foreach (var kvp in _fragment_dict) {
            DecomposableUnitVO dVO = new DecomposableUnitVO();
            dVO.chosen = false;
            dVO.isFragment = true;
            var fGDS = general_fragment_state.GetInstance(kvp.Key);
            dVO.ico = fGDS.general_fragment_icon;
            dVO.count = (uint)kvp.Value;
            dVO.para = fGDS;
            fTempList.Add(dVO);
        }
        // Fragments follow, ordered by their matching general with the same comparison used for
        // generals.
        fTempList.Sort((f1, f2) => {
            return App.ProxyMgr.GeneralProxy.CompareGeneralForDecompose((f1.para as general_fragment_state).fragment_matching_general, (f2.para as general_fragment_state).fragment_matching_general);
        });
        dVOs.AddRange(fTempList);

        return dVOs;
    }
    #endregion

    /// <summary>
    /// 碎片是否可合成：
    /// 碎片数量足够，但武将不存在
    /// </summary>
    public bool IsFragmentComposable(string fragmentName) {
        bool flag = false;
        if (_composableFlag.TryGetValue(fragmentName, out flag)) {
            return flag;
        }
        return false; // 碎片不存在则数量为0，无法合成；
    }

    /// <summary>
    /// 判断是否有碎片可合成
    /// </summary>
    public bool HasComposableFragment() {
        // Reads the flags from the last UpdateComposableFlag, not the live counts.
        foreach (var kvp in _composableFlag) {
            if (kvp.Value) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 刷新可合成标记集合
    /// </summary>
    public void UpdateComposableFlag() {
        // Rebuilt from scratch from the current counts and owned generals.
        _composableFlag.Clear();
        foreach (var kvp in FragmentDict) {
            string fragmentName = kvp.Key;
            int number = kvp.Value;
            var fragmentGDS = App.GDSMgr.Getgeneral_fragment_state(fragmentName);
            bool exist = null != App.ProxyMgr.GeneralProxy.GetGeneralByName(fragmentGDS.fragment_matching_general);
            // Composable means enough fragments and no owned general: 30 held against an exchange
            // cost of 30 gives true, unless that general is already owned.
            _composableFlag.Add(fragmentName, number >= fragmentGDS.generl_exchange_fragment && !exist);
        }
    }
}
