/*
 * Protobuf-net contract with an optional RpData at tag 1 and three required signed 64-bit fields,
 * food, silver and stone, at tags 2 to 4. All three are written even when zero.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using System;

namespace proto_structs {
  [global::System.Serializable, pb::ProtoContract(Name = @"RpRes")]
  public partial class RpRes : pb::IExtensible {
    public RpRes() {}
    
    private RpData _rpData = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public RpData rpData {
      get { return _rpData; }
      set { _rpData = value; }
    }
    
    /// <summary>
    /// TwosComplement long: a negative amount is encoded in ten bytes, while small positive amounts
    /// stay short.
    /// </summary>
    private long _food;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"food", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long food {
      get { return _food; }
      set { _food = value; }
    }
    
    private long _silver;
    /// <summary>
    /// Same encoding as food; being required, silver is written even when it is zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"silver", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long silver {
      get { return _silver; }
      set { _silver = value; }
    }
    
    private long _stone;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"stone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long stone {
      get { return _stone; }
      set { _stone = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

#endregion
