/*
 * Ranking row with a rank, name, alliance tag, icon and a 64-bit power value under tags 1 to 5,
 * written as a protobuf-net message. Its first four tags match PlayerLvRkAc, so the two differ
 * only in the width of the value at tag 5.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="PlayerPowerRkAc")]
    public class PlayerPowerRkAc : IExtensible
    {
        /// <summary>
        /// Each field starts at its default, zero for numbers and an empty string for text, and
        /// none of these defaults is sent on the wire.
        /// </summary>
        private uint _rank;
        private string _name = "";
        private string _allianceTag = "";
        private string _icon = "";
        private ulong _power;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue(0L), ProtoMember(1, IsRequired=false, Name="rank", DataFormat=DataFormat.TwosComplement)]
        public uint rank
        {
            get
            {
                return this._rank;
            }
            set
            {
                this._rank = value;
            }
        }

        [DefaultValue(""), ProtoMember(2, IsRequired=false, Name="name", DataFormat=DataFormat.Default)]
        public string name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        [DefaultValue(""), ProtoMember(3, IsRequired=false, Name="allianceTag", DataFormat=DataFormat.Default)]
        public string allianceTag
        {
            get
            {
                return this._allianceTag;
            }
            set
            {
                this._allianceTag = value;
            }
        }

        [DefaultValue(""), ProtoMember(4, IsRequired=false, Name="icon", DataFormat=DataFormat.Default)]
        public string icon
        {
            get
            {
                return this._icon;
            }
            set
            {
                this._icon = value;
            }
        }

        /// <summary>
        /// power is a ulong, so totals above the uint limit of 4294967295 fit; a power of
        /// 5000000000 needs 33 bits and so five varint bytes.
        /// </summary>
        [DefaultValue(0L), ProtoMember(5, IsRequired=false, Name="power", DataFormat=DataFormat.TwosComplement)]
        public ulong power
        {
            get
            {
                return this._power;
            }
            set
            {
                this._power = value;
            }
        }
    }
}
