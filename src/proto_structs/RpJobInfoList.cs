/*
 * Wraps a list of RpJobInfo entries and an optional RpData block as one protobuf-net message, with
 * unknown tags kept in the extension object.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RpJobInfoList")]
    public class RpJobInfoList : IExtensible
    {
        private proto_structs.RpData _rpData;
        private readonly global::System.Collections.Generic.List<proto_structs.RpJobInfo> _jobList = new global::System.Collections.Generic.List<proto_structs.RpJobInfo>();
        private IExtension extensionObject;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public proto_structs.RpData rpData
        {
            get { return _rpData; }
            set { _rpData = value; }
        }
        /// <summary>
        /// jobList goes out under tag 5, which must match the peer's schema; each job is a separate
        /// length-prefixed entry, and an empty list writes no bytes for this tag.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, Name = @"jobList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<proto_structs.RpJobInfo> jobList
        {
            get { return _jobList; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
