/*
 * Describes a march request for protobuf-net that targets map coordinates toX and toY with a team
 * id. All four fields are required, so they are always written.
 */
using System;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RqCityWarMarch")]
    public partial class RqCityWarMarch : global::ProtoBuf.IExtensible
    {
        private RqData _rqData;

        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }

        /// <summary>
        /// The coordinates are unsigned varints. An x of 1000 encodes as 0xE8 0x07 after the 0x10
        /// key, and y follows under key 0x18.
        /// </summary>
        private uint _toX;

        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"toX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint toX
        {
            get { return _toX; }
            set { _toX = value; }
        }

        private uint _toY;

        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name = @"toY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint toY
        {
            get { return _toY; }
            set { _toY = value; }
        }

        /// <summary>
        /// Field 4 is a length-delimited string, written even when empty.
        /// </summary>
        private string _marchTeamId;

        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true, Name = @"marchTeamId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string marchTeamId
        {
            get { return _marchTeamId; }
            set { _marchTeamId = value; }
        }

        /// <summary>
        /// Preserves undeclared fields read from the wire.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
