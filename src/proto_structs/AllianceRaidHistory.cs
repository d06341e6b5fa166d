/*
 * Holds one alliance raid record as a protobuf-net message: an id, march type, battle result,
 * creation time, location, and the attacker and defender player info. Each property is bound to a
 * fixed field number from 1 to 7, and that number, not the property name, identifies it in the
 * binary stream. All members are optional on the wire, so a reader must cope with any of them
 * missing. Fields this class does not know are kept in the extension object, so they survive a
 * read followed by a rewrite.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="AllianceRaidHistory")]
    public class AllianceRaidHistory : IExtensible
    {
        /// <summary>
        /// Starts as "" to match DefaultValue(""), so an empty id is not written, and a message
        /// without field 1 reads back as "" rather than null.
        /// </summary>
        private string _id = "";
        private MarchType _type;
        private BattleResult _result;
        /// <summary>
        /// Unsigned 64-bit value written as a plain varint, and skipped when it is 0 because of
        /// DefaultValue(0L).
        /// </summary>
        private ulong _createdAt;
        private BattleLocation _location;
        private RaidPlayerInfo _attacker;
        private RaidPlayerInfo _defender;
        /// <summary>
        /// Holds fields read from the stream that have no matching ProtoMember here; protobuf-net
        /// fills it during deserialization and writes it back on serialization.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // With createIfMissing false, this can leave the extension store unset when no unknown
            // fields were seen; with true, it creates the store on first use.
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue(""), ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.Default)]
        public string id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        /// <summary>
        /// Unlike the string and numeric members, this enum has no DefaultValue attribute, so
        /// whether a zero value is written depends on the serializer's own rules.
        /// </summary>
        [ProtoMember(2, IsRequired=false, Name="type", DataFormat=DataFormat.TwosComplement)]
        public MarchType type
        {
            get
            {
                return this._type;
            }
            set
            {
                this._type = value;
            }
        }

        [ProtoMember(3, IsRequired=false, Name="result", DataFormat=DataFormat.TwosComplement)]
        public BattleResult result
        {
            get
            {
                return this._result;
            }
            set
            {
                this._result = value;
            }
        }

        [DefaultValue(0L), ProtoMember(4, IsRequired=false, Name="createdAt", DataFormat=DataFormat.TwosComplement)]
        public ulong createdAt
        {
            get
            {
                return this._createdAt;
            }
            set
            {
                this._createdAt = value;
            }
        }

        /// <summary>
        /// Nested message; null is not written, and an absent field 5 leaves it null, so callers
        /// must null-check location, attacker and defender before use.
        /// </summary>
        [DefaultValue((string) null), ProtoMember(5, IsRequired=false, Name="location", DataFormat=DataFormat.Default)]
        public BattleLocation location
        {
            get
            {
                return this._location;
            }
            set
            {
                this._location = value;
            }
        }

        [DefaultValue((string) null), ProtoMember(6, IsRequired=false, Name="attacker", DataFormat=DataFormat.Default)]
        public RaidPlayerInfo attacker
        {
            get
            {
                return this._attacker;
            }
            set
            {
                this._attacker = value;
            }
        }

        [DefaultValue((string) null), ProtoMember(7, IsRequired=false, Name="defender", DataFormat=DataFormat.Default)]
        public RaidPlayerInfo defender
        {
            get
            {
                return this._defender;
            }
            set
            {
                this._defender = value;
            }
        }
    }
}
