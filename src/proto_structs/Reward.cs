/*
 * Defines the message that RewardsInfo collects in its rewards list. It holds an ItemType enum
 * under tag 1, a name string under tag 2 and an unsigned num under tag 3, all optional.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    /// <summary>
    /// One reward entry: item kind, item name and amount.
    /// </summary>
    [Serializable, ProtoContract(Name="Reward")]
    public class Reward : IExtensible
    {
        private ItemType _type;
        private string _name = "";
        private uint _num;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// The enum is sent as its underlying integer in varint form, with key byte 0x08.
        /// </summary>
        [ProtoMember(1, IsRequired=false, Name="type", DataFormat=DataFormat.TwosComplement)]
        public ItemType type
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

        /// <summary>
        /// num is a varint, and 0 equals the default and is not written, so a reward with num 0
        /// reads back as 0 either way.
        /// </summary>
        [DefaultValue(0L), ProtoMember(3, IsRequired=false, Name="num", DataFormat=DataFormat.TwosComplement)]
        public uint num
        {
            get
            {
                return this._num;
            }
            set
            {
                this._num = value;
            }
        }
    }
}
