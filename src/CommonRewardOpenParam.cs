using System;
using proto_structs;

/// <summary>
/// What the common reward dialog shows: the rewards, whether they can be collected
/// ("CanClaim", "Claimed" or "CantClaim"), and what collecting does.
/// </summary>
public class CommonRewardOpenParam
{
    public string ClaimState;
    public Reward[] mRewardList;
    public Action OnCollectFunc;
}
