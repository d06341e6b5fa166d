/*
 * Five protobuf-net contracts share one namespace block, and each carries an optional RpData at
 * tag 1. RpSevenGoalList aggregates the other two list types: repeated RpSevenGoalType entries at
 * tag 2, repeated SevenGoalStep entries at tag 3, then a required finalGot flag and finalScore.
 * Every nested element is itself a full message with its own rpData slot. RpSevenGoalBool and
 * RpSevenGoalShow both hold a single required show flag, but at different tags, 3 and 2, so their
 * encoded bytes differ even for the same value. All five keep unknown tags in an extension holder.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using System;
using System.Collections.Generic;

namespace proto_structs {
  [global::System.Serializable, pb::ProtoContract(Name = @"SevenGoalStep")]
  public partial class SevenGoalStep : pb::IExtensible {
    public SevenGoalStep() {}
    
    /// <summary>
    /// Optional and null by default, so a SevenGoalStep nested in RpSevenGoalList.steps normally
    /// omits tag 1.
    /// </summary>
    private RpData _rpData = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public RpData rpData {
      get { return _rpData; }
      set { _rpData = value; }
    }
    
    private int _id;
    /// <summary>
    /// Required int at tag 2, written even when zero; a negative id would cost ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id {
      get { return _id; }
      set { _id = value; }
    }
    
    private bool _got;
    /// <summary>
    /// Required bool, so false is still written; a message without tag 3 leaves got at false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"got", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool got {
      get { return _got; }
      set { _got = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, pb::ProtoContract(Name = @"RpSevenGoalType")]
  public partial class RpSevenGoalType : pb::IExtensible {
    public RpSevenGoalType() {}
    
    /// <summary>
    /// RpSevenGoalType pairs a required typeName string with two required ints;
    /// RpSevenGoalList.types holds these as nested messages.
    /// </summary>
    private RpData _rpData = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public RpData rpData {
      get { return _rpData; }
      set { _rpData = value; }
    }
    
    /// <summary>
    /// No initializer, so typeName is null on a new instance until set or read from tag 2.
    /// </summary>
    private string _typeName;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"typeName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string typeName {
      get { return _typeName; }
      set { _typeName = value; }
    }
    
    private int _parameter;
    /// <summary>
    /// Required int at tag 3, written even when zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"parameter", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int parameter {
      get { return _parameter; }
      set { _parameter = value; }
    }
    
    private int _curScore;
    /// <summary>
    /// Required int at tag 4; like parameter it is a TwosComplement varint, so negative values take
    /// ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"curScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int curScore {
      get { return _curScore; }
      set { _curScore = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, pb::ProtoContract(Name = @"RpSevenGoalList")]
  public partial class RpSevenGoalList : pb::IExtensible {
    public RpSevenGoalList() {}
    
    private RpData _rpData = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public RpData rpData {
      get { return _rpData; }
      set { _rpData = value; }
    }
    /// <summary>
    /// Readonly and never null; an empty list emits no tag 2, and deserializing into a populated
    /// instance appends further types.
    /// </summary>
    private readonly global::System.Collections.Generic.List<RpSevenGoalType> _types = new global::System.Collections.Generic.List<RpSevenGoalType>();
    [global::ProtoBuf.ProtoMember(2, Name=@"types", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<RpSevenGoalType> types {
      get { return _types; }
    }
    /// <summary>
    /// A separate list at tag 3 with the same rules as types: created once, filled in place and
    /// appended on repeated reads.
    /// </summary>
    private readonly global::System.Collections.Generic.List<SevenGoalStep> _steps = new global::System.Collections.Generic.List<SevenGoalStep>();
    [global::ProtoBuf.ProtoMember(3, Name=@"steps", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SevenGoalStep> steps {
      get { return _steps; }
    }
    
    private bool _finalGot;
    /// <summary>
    /// Required bool at tag 4, written even when false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"finalGot", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool finalGot {
      get { return _finalGot; }
      set { _finalGot = value; }
    }
    
    private int _finalScore;
    /// <summary>
    /// Required int at tag 5, always written, including zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"finalScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int finalScore {
      get { return _finalScore; }
      set { _finalScore = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, pb::ProtoContract(Name = @"RpSevenGoalBool")]
  public partial class RpSevenGoalBool : pb::IExtensible {
    public RpSevenGoalBool() {}
    
    private RpData _rpData = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public RpData rpData {
      get { return _rpData; }
      set { _rpData = value; }
    }
    
    private bool _show;
    /// <summary>
    /// This contract declares show at tag 3 and nothing at tag 2, so a message that carries show at
    /// tag 2, as RpSevenGoalShow writes it, lands in the extension holder instead of this field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"show", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool show {
      get { return _show; }
      set { _show = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, pb::ProtoContract(Name = @"RpSevenGoalShow")]
  public partial class RpSevenGoalShow : pb::IExtensible {
    public RpSevenGoalShow() {}
    
    private RpData _rpData = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public RpData rpData {
      get { return _rpData; }
      set { _rpData = value; }
    }
    
    private bool _show;
    /// <summary>
    /// Here show sits at tag 2, which is the only difference from RpSevenGoalBool; being required,
    /// it is written even when false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"show", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool show {
      get { return _show; }
      set { _show = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

#endregion
