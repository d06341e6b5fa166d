/*
 * Protocol-buffer message for one raid record: a string id, a RaidType, a ulong raidAt, a
 * BattleLocation, and two RaidPlayerInfo sub-messages, mapped by protobuf-net from tags 1 through
 * 6. The three sub-messages are nested length-delimited messages that stay null until they are set
 * or read. Every property is a bare pass-through with no checks.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="AllianceRaid")]
    public class AllianceRaid : IExtensible
    {
        private string _id = "";
        private RaidType _type;
        private ulong _raidAt;
        private BattleLocation _location;
        private RaidPlayerInfo _attacker;
        private RaidPlayerInfo _defender;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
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
        /// type has no DefaultValue. When tag 2 is missing, it keeps the zero value of RaidType.
        /// </summary>
        [ProtoMember(2, IsRequired=false, Name="type", DataFormat=DataFormat.TwosComplement)]
        public RaidType type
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

        [DefaultValue(0L), ProtoMember(3, IsRequired=false, Name="raidAt", DataFormat=DataFormat.TwosComplement)]
        public ulong raidAt
        {
            get
            {
                return this._raidAt;
            }
            set
            {
                this._raidAt = value;
            }
        }

        /// <summary>
        /// location, attacker and defender default to null and are skipped when null. A raid read
        /// without tag 4, 5 or 6 leaves that property null, so callers must test it before use.
        /// </summary>
        [DefaultValue((string) null), ProtoMember(4, IsRequired=false, Name="location", DataFormat=DataFormat.Default)]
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

        /// <summary>
        /// attacker and defender share the RaidPlayerInfo type; only their tags, 5 and 6, tell them
        /// apart on the wire.
        /// </summary>
        [DefaultValue((string) null), ProtoMember(5, IsRequired=false, Name="attacker", DataFormat=DataFormat.Default)]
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

        [DefaultValue((string) null), ProtoMember(6, IsRequired=false, Name="defender", DataFormat=DataFormat.Default)]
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
