/*
 * Gives one shared access point to the utils, platform SDK, data SDK and PN providers. The first
 * read of Instance builds the Android GALDEVIO set of them, sets the channel name, and passes the
 * one utils provider to each service's Init. Channel questions are answered from the platform
 * SDK's runtime type.
 */
using GamePlatform;
using UnityEngine;
public class PlatformManager
{
    public const string DebugChannel = "DEBUG";
    private static PlatformManager mInstance;

    private IUtilsProvider mUtils;
    private PlatformSDK mPlatformSDK;
    private IDataSDKProvider mDataSDK;
	private IPNProvider mPN;
    public PlatformManager()
    {
        mUtils = new GALDEVIOAndroidUtils();
        mPlatformSDK = new GALDEVIOAndroidPlatformSDK();
        mDataSDK = new GALDEVIOAndroidDataSDK();
        mPN = new AndroidPN();



        CurChannel = "GALDEVIOAndroid";

        // The utils object must exist before these calls, since all three services receive it;
        // they start in PN, platform, data order.
        mPN.Init(mUtils);
        mPlatformSDK.Init(mUtils);
        mDataSDK.Init(mUtils);
	}

    public static PlatformManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                // Built on first access; later reads return this same object.
                mInstance = new PlatformManager();
            }
            return mInstance;
        }
    }

    public IUtilsProvider Utils
    {
        get
        {
            return mUtils;
        }
    }

    public PlatformSDK PlatformSDK
    {
        get
        {
            return mPlatformSDK;
        }
    }

    public IDataSDKProvider DataSDK
    {
        get
        {
            return mDataSDK;
        }
    }

	public IPNProvider PN
	{
        get
        {
            return mPN;
        }
	}

    public bool IsInChannel
    {
        get
        {
            // Exact type comparison, so a DebugPlatformSDK subclass counts as in channel;
            // IsNeedLoginView is the negation.
            return mPlatformSDK.GetType() != typeof(DebugPlatformSDK);
        }
    }

    public bool IsNeedLoginView
    {
        get
        {
            return mPlatformSDK.GetType() == typeof(DebugPlatformSDK);
        }
    }

    public bool IsHjSdk
    {
        get
        {
            return mPlatformSDK.GetType() == typeof(HJPlatformSDK);
        }
    }

    public bool IsGALDEVIOAndoridSDK
    {
        get
        {
            // Fixed answer, like CurPlatform, not a check on the SDK type.
            return true;
        }
    }

    public bool IsGALDEVIOIosSdk
    {
        get
        {
            return false;
        }
    }

    public string CurChannel
    {
        get;
        set;
    }

    public string CurPlatform
    {
        get
        {
            return "android";
        }
    }
}
