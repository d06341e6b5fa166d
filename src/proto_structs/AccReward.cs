/*
 * Protocol-buffer message that pairs a level and a times count with a highlight flag and one
 * nested Reward, read and written by protobuf-net from the attributes below. Each property only
 * passes its backing field through. The ProtoMember tag numbers, not the property order, fix the
 * wire layout, so they must match the peer's schema.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="AccReward")]
    public class AccReward : IExtensible
    {
        private uint _level;
        private uint _times;
        private bool _highlight;
        private Reward _rewards;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// TwosComplement writes a plain varint, so a level of 300 goes out as the key byte 0x08
        /// followed by 0xAC 0x02. A level equal to the DefaultValue 0 is left out of the stream.
        /// </summary>
        [DefaultValue(0L), ProtoMember(1, IsRequired=false, Name="level", DataFormat=DataFormat.TwosComplement)]
        public uint level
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

        [DefaultValue(0L), ProtoMember(2, IsRequired=false, Name="times", DataFormat=DataFormat.TwosComplement)]
        public uint times
        {
            get
            {
                return this._times;
            }
            set
            {
                this._times = value;
            }
        }

        [DefaultValue(false), ProtoMember(3, IsRequired=false, Name="highlight", DataFormat=DataFormat.TwosComplement)]
        public bool highlight
        {
            get
            {
                return this._highlight;
            }
            set
            {
                this._highlight = value;
            }
        }

        /// <summary>
        /// Stays null when field 4 is absent from the stream, so callers must check it before
        /// reading the nested Reward.
        /// </summary>
        [DefaultValue((string) null), ProtoMember(4, IsRequired=false, Name="rewards", DataFormat=DataFormat.Default)]
        public Reward rewards
        {
            get
            {
                return this._rewards;
            }
            set
            {
                this._rewards = value;
            }
        }
    }
}
