/*
 * Holds a battle outcome as a protobuf-net message: two required signed counters, two repeated
 * unit lists, an optional unsigned wall value and an optional nested BattleStatics message. The
 * serializer matches each property by its ProtoMember tag number, not its name. Tags therefore fix
 * the wire layout and must stay unchanged for data already written to read back. Fields outside
 * this contract are kept in the extension object, so reading a message and writing it again
 * carries them through.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="BattleResultInfo")]
    public class BattleResultInfo : IExtensible
    {
        private int _total_turns;
        private int _winner_faction_id;
        /// <summary>
        /// Both remains lists are created once and have no setter, so they are never null.
        /// Deserialization adds the decoded SimpleUnit entries to these same instances in wire
        /// order. An empty list writes nothing for tag 3 or tag 4.
        /// </summary>
        private readonly List<SimpleUnit> _attacker_remains = new List<SimpleUnit>();
        private readonly List<SimpleUnit> _defender_remains = new List<SimpleUnit>();
        private uint _wall_hp_remain;
        private BattleStatics _battleStatics;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// TwosComplement encodes the value as a plain varint rather than a zigzag one, so a
        /// negative turn count costs ten bytes. IsRequired makes a zero count still be written.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="total_turns", DataFormat=DataFormat.TwosComplement)]
        public int total_turns
        {
            get
            {
                return this._total_turns;
            }
            set
            {
                this._total_turns = value;
            }
        }

        [ProtoMember(2, IsRequired=true, Name="winner_faction_id", DataFormat=DataFormat.TwosComplement)]
        public int winner_faction_id
        {
            get
            {
                return this._winner_faction_id;
            }
            set
            {
                this._winner_faction_id = value;
            }
        }

        [ProtoMember(3, Name="attacker_remains", DataFormat=DataFormat.Default)]
        public List<SimpleUnit> attacker_remains
        {
            get
            {
                return this._attacker_remains;
            }
        }

        [ProtoMember(4, Name="defender_remains", DataFormat=DataFormat.Default)]
        public List<SimpleUnit> defender_remains
        {
            get
            {
                return this._defender_remains;
            }
        }

        [DefaultValue(0L), ProtoMember(5, IsRequired=false, Name="wall_hp_remain", DataFormat=DataFormat.TwosComplement)]
        public uint wall_hp_remain
        {
            get
            {
                return this._wall_hp_remain;
            }
            set
            {
                this._wall_hp_remain = value;
            }
        }

        [DefaultValue((string) null), ProtoMember(6, IsRequired=false, Name="battleStatics", DataFormat=DataFormat.Default)]
        public BattleStatics battleStatics
        {
            get
            {
                return this._battleStatics;
            }
            set
            {
                this._battleStatics = value;
            }
        }
    }
}
