/*
 * Protobuf-net contract with an optional RpData at tag 1 and a repeated Realm list at tag 2. The
 * list has only a getter, so deserialization adds each Realm to the instance created in the field
 * initializer.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using System;
using System.Collections.Generic;

namespace proto_structs {
  [global::System.Serializable, pb::ProtoContract(Name = @"RpRealmList")]
  public partial class RpRealmList : pb::IExtensible {
    public RpRealmList() {}
    
    private RpData _rpData = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public RpData rpData {
      get { return _rpData; }
      set { _rpData = value; }
    }
    /// <summary>
    /// Never null because it is built with the object; an empty list writes no tag 2, and reading
    /// into a populated instance appends.
    /// </summary>
    private readonly global::System.Collections.Generic.List<Realm> _realmList = new global::System.Collections.Generic.List<Realm>();
    [global::ProtoBuf.ProtoMember(2, Name=@"realmList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Realm> realmList {
      get { return _realmList; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

#endregion
