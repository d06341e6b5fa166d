/*
 * Records a raid on one map position as a protobuf-net message: unsigned x and y, a PveType, a
 * signed level, an unsigned 64-bit creation stamp and an unsigned raid count under tags 1 to 6.
 * The class only stores these values; it neither increments raidTimes nor ties it to createdAt.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RaidRecord")]
    public class RaidRecord : IExtensible
    {
        private uint _x;
        private uint _y;
        private PveType _type;
        private int _level;
        private ulong _createdAt;
        private uint _raidTimes;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue(0L), ProtoMember(1, IsRequired=false, Name="x", DataFormat=DataFormat.TwosComplement)]
        public uint x
        {
            get
            {
                return this._x;
            }
            set
            {
                this._x = value;
            }
        }

        [DefaultValue(0L), ProtoMember(2, IsRequired=false, Name="y", DataFormat=DataFormat.TwosComplement)]
        public uint y
        {
            get
            {
                return this._y;
            }
            set
            {
                this._y = value;
            }
        }

        /// <summary>
        /// type is sent as the PveType's integer and, with no initializer, starts at the enum's
        /// zero value.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="type", DataFormat=DataFormat.TwosComplement)]
        public PveType type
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

        /// <summary>
        /// level is a signed int here, while MapBossPve keeps its level as a uint; a negative level
        /// would take ten bytes on the wire.
        /// </summary>
        [DefaultValue(0), ProtoMember(4, IsRequired=false, Name="level", DataFormat=DataFormat.TwosComplement)]
        public int level
        {
            get
            {
                return this._level;
            }
            set
            {
                this._level = value;
            }
        }

        [DefaultValue(0L), ProtoMember(5, IsRequired=false, Name="createdAt", DataFormat=DataFormat.TwosComplement)]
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
        /// raidTimes is unsigned, so it cannot go below zero; counts up to 127 take one varint
        /// byte, and 128 takes two.
        /// </summary>
        [DefaultValue(0L), ProtoMember(6, IsRequired=false, Name="raidTimes", DataFormat=DataFormat.TwosComplement)]
        public uint raidTimes
        {
            get
            {
                return this._raidTimes;
            }
            set
            {
                this._raidTimes = value;
            }
        }
    }
}
