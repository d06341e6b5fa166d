public enum RelationType
{
    /// <summary>
    /// Relations start at 1, so 0 means no relation set.
    /// </summary>
    my     = 1, //自己自己
    guild  = 2, //同联盟的人
    camp   = 3, //同阵营的人
    otherCamp = 4,  //不同阵营的人
};
