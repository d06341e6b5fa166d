/*
 * A protobuf-net message for an alliance management request: a required request header and
 * management type, then optional level, two flags and three text fields. protobuf-net reads and
 * writes each property by the tag number in its ProtoMember attribute, and the backing fields hold
 * the values in between.
 */
using System;
using global::System.Collections.Generic;
using global::System.IO;

using global::ProtoBuf;

namespace proto_structs
{
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"RqAllianceManagement")]
  public class RqAllianceManagement : global::ProtoBuf.IExtensible
  {
    public RqAllianceManagement() {}

    private RqData _rqData;
    /// <summary>
    /// Tag 1 is marked required, so it is written even when it holds its default.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public RqData rqData
    {
      get { return _rqData; }
      set { _rqData = value; }
    }
    private AllianceManagementType _type;
    /// <summary>
    /// TwosComplement sends the enum as a plain varint of its numeric value.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public AllianceManagementType type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// The field starts at 0, which matches its DefaultValue, so a level of 0 is usually left off
    /// the wire and still reads back as 0.
    /// </summary>
    private uint _requiredLevel = default(uint);
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"requiredLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint requiredLevel
    {
      get { return _requiredLevel; }
      set { _requiredLevel = value; }
    }
    /// <summary>
    /// Both flags start false, the same as their DefaultValue, so false gives the same result
    /// whether or not it is sent.
    /// </summary>
    private bool _openApplication = default(bool);
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"openApplication", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool openApplication
    {
      get { return _openApplication; }
      set { _openApplication = value; }
    }
    private bool _openEnrollment = default(bool);
    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"openEnrollment", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool openEnrollment
    {
      get { return _openEnrollment; }
      set { _openEnrollment = value; }
    }
    /// <summary>
    /// The strings start empty rather than null, matching the "" default, so unset text reads as an
    /// empty string.
    /// </summary>
    private string _desc = string.Empty;
    [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name=@"desc", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string desc
    {
      get { return _desc; }
      set { _desc = value; }
    }
    private string _flag = string.Empty;
    [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name=@"flag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string flag
    {
      get { return _flag; }
      set { _flag = value; }
    }
    private string _announcement = string.Empty;
    [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name=@"announcement", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string announcement
    {
      get { return _announcement; }
      set { _announcement = value; }
    }
    /// <summary>
    /// Holds fields the contract does not define; the call below creates it only when
    /// createIfMissing is true, so unknown data can be kept through a round trip.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
