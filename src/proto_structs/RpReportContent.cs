/*
 * Protobuf-net contract with an optional RpData at tag 1, a required reportNotificationId string
 * and a required ReportContent message, then two optional fields: a reportContentId string and an
 * isShare flag. The two optional fields start equal to their DefaultValue, so they are left off
 * the wire until changed. Unknown tags are kept in the extension holder.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using System;

namespace proto_structs {
  [global::System.Serializable, pb::ProtoContract(Name = @"RpReportContent")]
  public partial class RpReportContent : pb::IExtensible {
    public RpReportContent() {}
    
    private RpData _rpData = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public RpData rpData {
      get { return _rpData; }
      set { _rpData = value; }
    }
    
    private string _reportNotificationId;
    /// <summary>
    /// Required string with no initializer, so it is null on a new instance until set or read from
    /// tag 2.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"reportNotificationId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string reportNotificationId {
      get { return _reportNotificationId; }
      set { _reportNotificationId = value; }
    }
    
    /// <summary>
    /// Required nested message; null until assigned or read from tag 3.
    /// </summary>
    private ReportContent _reportContent;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"reportContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ReportContent reportContent {
      get { return _reportContent; }
      set { _reportContent = value; }
    }
    
    /// <summary>
    /// Starts equal to its DefaultValue, so protobuf-net skips tag 4 while it is unchanged and a
    /// message without tag 4 reads back as an empty string.
    /// </summary>
    private string _reportContentId = string.Empty;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"reportContentId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string reportContentId {
      get { return _reportContentId; }
      set { _reportContentId = value; }
    }
    
    /// <summary>
    /// Optional with a false default: only a true value is written, and a missing tag 5 leaves the
    /// flag false.
    /// </summary>
    private bool _isShare = default(bool);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"isShare", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
    public bool isShare {
      get { return _isShare; }
      set { _isShare = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

#endregion
