/*
 * Holds one job as a protobuf-net message: a string id, a runAt value, a duration, a numeric type
 * and an optional args string, with an optional RpData block in front. Tags 2 to 5 are required
 * and written on every serialization, while rpData and args are left out when they hold their
 * declared defaults.
 */
using ProtoBuf;
using System.ComponentModel;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RpJobInfo")]
    public class RpJobInfo : IExtensible
    {
        private proto_structs.RpData _rpData;
        private string _id;
        /// <summary>
        /// runAt and duration are unsigned varints, so a runAt of 300 takes two bytes on the wire.
        /// </summary>
        private ulong _runAt;
        private uint _duration;
        private uint _type;
        /// <summary>
        /// Starts as string.Empty to match the DefaultValue on args, so a message with no args tag
        /// reads back the same as one that sent an empty string.
        /// </summary>
        private string _args = string.Empty;
        private IExtension extensionObject;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public proto_structs.RpData rpData
        {
            get { return _rpData; }
            set { _rpData = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"runAt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong runAt
        {
            get { return _runAt; }
            set { _runAt = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"duration", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint duration
        {
            get { return _duration; }
            set { _duration = value; }
        }

        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"args", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string args
        {
            get { return _args; }
            set { _args = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
