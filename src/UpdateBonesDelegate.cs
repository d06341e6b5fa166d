// Stand-in for Spine's UpdateBonesDelegate; it lives in src because its parameter, ISkeletonAnimation, is in src.
public delegate void UpdateBonesDelegate(ISkeletonAnimation animated);
