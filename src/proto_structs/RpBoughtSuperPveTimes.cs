/*
 * Protobuf-net contract holding an optional RpData at tag 1 and a repeated list of SuperPveTime
 * entries at tag 2. No scalar fields are declared, so the message's content lives entirely in the
 * list, which deserialization fills in place.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using System;
using System.Collections.Generic;

namespace proto_structs {
  [global::System.Serializable, pb::ProtoContract(Name = @"RpBoughtSuperPveTimes")]
  public partial class RpBoughtSuperPveTimes : pb::IExtensible {
    public RpBoughtSuperPveTimes() {}
    
    private RpData _rpData = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public RpData rpData {
      get { return _rpData; }
      set { _rpData = value; }
    }
    /// <summary>
    /// Readonly list created with the object, so it is never null; zero entries serialize to no tag
    /// 2 at all, and a repeated read adds to whatever is already here.
    /// </summary>
    private readonly global::System.Collections.Generic.List<SuperPveTime> _list = new global::System.Collections.Generic.List<SuperPveTime>();
    [global::ProtoBuf.ProtoMember(2, Name=@"list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SuperPveTime> list {
      get { return _list; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

#endregion
