/// <summary>
/// Activities that ApplicationProxy.IsFunctionHidden can hide (BindPhoneProxy.IsOpen).
/// </summary>
public enum FunctionHidden
{
    ActivityBindPhone,
}
