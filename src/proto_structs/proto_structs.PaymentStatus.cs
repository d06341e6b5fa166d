/*
 * Two protobuf-net message contracts: Offer describes a timed offer with image strings, a
 * percentage string, a payment id, start and end values and a list of Reward entries, and
 * RpPaymentStatus bundles optional RpData, three record lists and a first-recharge status. The
 * ProtoMember tag numbers, not the property names, fix each field's wire position, so changing a
 * tag breaks compatibility with existing peers. Each class keeps an extension object so that
 * fields it does not know are kept on read and written back on write.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto_structs {
[ProtoContract(Name="Offer")][System.Serializable]
public class Offer : global::ProtoBuf.IExtensible
{
    private string _name;
    /// <summary>
    /// IsRequired makes protobuf-net treat this field as mandatory rather than optional when
    /// reading and writing.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name
    {
        get { return _name; }
        set { _name = value; }
    }
    private string _image;
    [ProtoMember(2, IsRequired = true, Name=@"image", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string image
    {
        get { return _image; }
        set { _image = value; }
    }
    private string _backgroundImage;
    [ProtoMember(3, IsRequired = true, Name=@"backgroundImage", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string backgroundImage
    {
        get { return _backgroundImage; }
        set { _backgroundImage = value; }
    }
    private string _paymentImage;
    [ProtoMember(4, IsRequired = true, Name=@"paymentImage", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string paymentImage
    {
        get { return _paymentImage; }
        set { _paymentImage = value; }
    }
    private string _percentage;
    [ProtoMember(5, IsRequired = true, Name=@"percentage", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string percentage
    {
        get { return _percentage; }
        set { _percentage = value; }
    }
    private string _paymentId;
    [ProtoMember(6, IsRequired = true, Name=@"paymentId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string paymentId
    {
        get { return _paymentId; }
        set { _paymentId = value; }
    }
    private long _startedAt;
    /// <summary>
    /// TwosComplement sends the long as a plain varint, so a negative value takes ten bytes, and
    /// IsRequired means zero is still written.
    /// </summary>
    [ProtoMember(7, IsRequired = true, Name=@"startedAt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long startedAt
    {
        get { return _startedAt; }
        set { _startedAt = value; }
    }
    private long _endAt;
    [ProtoMember(8, IsRequired = true, Name=@"endAt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long endAt
    {
        get { return _endAt; }
        set { _endAt = value; }
    }
    /// <summary>
    /// Only a getter exists, so the list is never null; callers add through rewards.Add, and
    /// protobuf-net appends decoded items to this same instance, while an empty list writes nothing
    /// for tag 9.
    /// </summary>
    private readonly List<Reward> _rewards = new List<Reward>();
    [ProtoMember(9, Name=@"rewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<Reward> rewards
    {
        get { return _rewards; }
    }

    /// <summary>
    /// Extensible.GetExtensionObject creates this store on demand only when createIfMissing is
    /// true, and otherwise returns the current value, which may be null.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}

[ProtoContract(Name="RpPaymentStatus")][System.Serializable]
public class RpPaymentStatus : global::ProtoBuf.IExtensible
{
    private RpData _rpData;
    /// <summary>
    /// With DefaultValue(null) and IsRequired false, tag 1 is written only when rpData is non-null
    /// and stays null after reading a message without it.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(null)]
    [ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public RpData rpData
    {
        get { return _rpData; }
        set { _rpData = value; }
    }
    /// <summary>
    /// Tags 2 to 4 follow the Offer.rewards pattern: a read-only list filled in place and omitted
    /// from the wire when empty.
    /// </summary>
    private readonly List<PaymentRechargeRec> _rechargeList = new List<PaymentRechargeRec>();
    [ProtoMember(2, Name=@"rechargeList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<PaymentRechargeRec> rechargeList
    {
        get { return _rechargeList; }
    }

    private readonly List<PaymentGoldMineRec> _goldMineList = new List<PaymentGoldMineRec>();
    [ProtoMember(3, Name=@"goldMineList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<PaymentGoldMineRec> goldMineList
    {
        get { return _goldMineList; }
    }

    private readonly List<PaymentOrderRec> _orderList = new List<PaymentOrderRec>();
    [ProtoMember(4, Name=@"orderList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<PaymentOrderRec> orderList
    {
        get { return _orderList; }
    }

    private FirstRechargeStatusType _frStatus;
    /// <summary>
    /// The enum is sent as the varint of its underlying number, and IsRequired keeps it on the wire
    /// even when that number is zero.
    /// </summary>
    [ProtoMember(5, IsRequired = true, Name=@"frStatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public FirstRechargeStatusType frStatus
    {
        get { return _frStatus; }
        set { _frStatus = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}

}
