/*
 * Returns a list of LuckyStoneInfo entries, each a type name with a count, plus an optional RpData
 * block, as a protobuf-net message.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RpRetnLuckyStoneInfo")]
    public class RpRetnLuckyStoneInfo : IExtensible
    {
        private proto_structs.RpData _rpData;
        /// <summary>
        /// The list is readonly and starts empty; each LuckyStoneInfo read from tag 2 is appended,
        /// and duplicate type names are kept as separate entries.
        /// </summary>
        private readonly global::System.Collections.Generic.List<proto_structs.LuckyStoneInfo> _list = new global::System.Collections.Generic.List<proto_structs.LuckyStoneInfo>();
        private IExtension extensionObject;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public proto_structs.RpData rpData
        {
            get { return _rpData; }
            set { _rpData = value; }
        }
        /// <summary>
        /// No IsRequired here: repeated members are written only when the list has entries.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<proto_structs.LuckyStoneInfo> list
        {
            get { return _list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
