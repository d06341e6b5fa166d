/*
 * Protobuf-net message reporting an arena fight: an RpData block, winner, beforeRank, lastRank,
 * rewardGold, attUnitCount, defUnitCount and a repeated list of Battle entries, numbered 1 to 8.
 * Every scalar uses TwosComplement, a plain varint, and is skipped when it equals zero. The battle
 * list is getter-only and filled in place during decoding. An extension object carries any field
 * the contract does not name.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpArenaFightInfo")]
    public class RpArenaFightInfo : IExtensible
    {
        private RpData _rpData;
        private uint _winner;
        private int _beforeRank;
        private int _lastRank;
        private uint _rewardGold;
        private int _attUnitCount;
        private int _defUnitCount;
        /// <summary>
        /// Created with the object, so battleList is never null. An empty list writes no field 8 at
        /// all.
        /// </summary>
        private readonly List<Battle> _battleList = new List<Battle>();
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue((string) null), ProtoMember(1, IsRequired=false, Name="rpData", DataFormat=DataFormat.Default)]
        public RpData rpData
        {
            get
            {
                return this._rpData;
            }
            set
            {
                this._rpData = value;
            }
        }

        [DefaultValue(0L), ProtoMember(2, IsRequired=false, Name="winner", DataFormat=DataFormat.TwosComplement)]
        public uint winner
        {
            get
            {
                return this._winner;
            }
            set
            {
                this._winner = value;
            }
        }

        /// <summary>
        /// Signed int sent as a plain varint. A negative rank would cost ten bytes, because
        /// TwosComplement sign-extends to 64 bits instead of zigzag-encoding.
        /// </summary>
        [DefaultValue(0), ProtoMember(3, IsRequired=false, Name="beforeRank", DataFormat=DataFormat.TwosComplement)]
        public int beforeRank
        {
            get
            {
                return this._beforeRank;
            }
            set
            {
                this._beforeRank = value;
            }
        }

        [DefaultValue(0), ProtoMember(4, IsRequired=false, Name="lastRank", DataFormat=DataFormat.TwosComplement)]
        public int lastRank
        {
            get
            {
                return this._lastRank;
            }
            set
            {
                this._lastRank = value;
            }
        }

        [DefaultValue(0L), ProtoMember(5, IsRequired=false, Name="rewardGold", DataFormat=DataFormat.TwosComplement)]
        public uint rewardGold
        {
            get
            {
                return this._rewardGold;
            }
            set
            {
                this._rewardGold = value;
            }
        }

        /// <summary>
        /// Field numbers 6 and 7 identify attUnitCount and defUnitCount on the wire. Swapping or
        /// renumbering them would make existing payloads decode into the wrong property.
        /// </summary>
        [DefaultValue(0), ProtoMember(6, IsRequired=false, Name="attUnitCount", DataFormat=DataFormat.TwosComplement)]
        public int attUnitCount
        {
            get
            {
                return this._attUnitCount;
            }
            set
            {
                this._attUnitCount = value;
            }
        }

        [DefaultValue(0), ProtoMember(7, IsRequired=false, Name="defUnitCount", DataFormat=DataFormat.TwosComplement)]
        public int defUnitCount
        {
            get
            {
                return this._defUnitCount;
            }
            set
            {
                this._defUnitCount = value;
            }
        }

        [ProtoMember(8, Name="battleList", DataFormat=DataFormat.Default)]
        public List<Battle> battleList
        {
            get
            {
                return this._battleList;
            }
        }
    }
}
