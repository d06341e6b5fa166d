/*
 * Sends two lists of Reward entries, list under tag 2 and buyList under tag 3, together with an
 * optional RpData block, as a protobuf-net message.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RpLuckyDrawPondInfoList")]
    public class RpLuckyDrawPondInfoList : IExtensible
    {
        private proto_structs.RpData _rpData;
        /// <summary>
        /// The two lists share a type, so only the tag number keeps them apart: a Reward sent under
        /// tag 3 lands in buyList, and swapping the tags would swap the lists on the reader's side.
        /// </summary>
        private readonly global::System.Collections.Generic.List<proto_structs.Reward> _list = new global::System.Collections.Generic.List<proto_structs.Reward>();
        private readonly global::System.Collections.Generic.List<proto_structs.Reward> _buyList = new global::System.Collections.Generic.List<proto_structs.Reward>();
        private IExtension extensionObject;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public proto_structs.RpData rpData
        {
            get { return _rpData; }
            set { _rpData = value; }
        }

        [global::ProtoBuf.ProtoMember(2, Name = @"list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<proto_structs.Reward> list
        {
            get { return _list; }
        }

        [global::ProtoBuf.ProtoMember(3, Name = @"buyList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<proto_structs.Reward> buyList
        {
            get { return _buyList; }
        }

        /// <summary>
        /// Unknown tags from a different schema are stored here and written back out when the
        /// object is serialized again.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
