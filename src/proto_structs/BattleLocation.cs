/*
 * A protobuf-net message with six required fields (a location type, a city name and level, a
 * resource type and level, a PvE level) and one optional string. The serializer reads and writes
 * the public properties by their tag numbers. The private extension field keeps any fields it does
 * not recognise.
 */
using System;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"BattleLocation")]
    public class BattleLocation : global::ProtoBuf.IExtensible
    {
        public BattleLocation() { }

        private proto_structs.BattleLocationType _locationType;
        /// <summary>
        /// Tag numbers 1 to 7 identify each field on the wire, so renumbering any of them breaks
        /// compatibility with peers using the same schema. The enum is written as a plain varint of
        /// its underlying value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"locationType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public proto_structs.BattleLocationType locationType
        {
            get { return _locationType; }
            set { _locationType = value; }
        }

        private string _cityName;
        /// <summary>
        /// Required members are written on every serialization, even when they hold zero. A new
        /// instance leaves this string null until it is assigned.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"cityName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string cityName
        {
            get { return _cityName; }
            set { _cityName = value; }
        }

        private uint _cityLevel;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"cityLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint cityLevel
        {
            get { return _cityLevel; }
            set { _cityLevel = value; }
        }

        private proto_structs.ResourceType _resourceType;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"resourceType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public proto_structs.ResourceType resourceType
        {
            get { return _resourceType; }
            set { _resourceType = value; }
        }

        private uint _resourceLevel;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"resourceLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint resourceLevel
        {
            get { return _resourceLevel; }
            set { _resourceLevel = value; }
        }

        private uint _pveLevel;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"pveLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint pveLevel
        {
            get { return _pveLevel; }
            set { _pveLevel = value; }
        }

        /// <summary>
        /// Unlike the fields above, this one is optional with an empty default. An empty value is
        /// left off the wire, and a message without tag 7 leaves it empty rather than null.
        /// </summary>
        private string _terrType = string.Empty;
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"terrType", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string terrType
        {
            get { return _terrType; }
            set { _terrType = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Returns the holder for wire fields that have no matching member, so unknown data
        /// survives a read-then-write round trip. The holder is created on first use, and only when
        /// createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
