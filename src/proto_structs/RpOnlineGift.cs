/*
 * Describes an online gift with four fields: an RpData, an item name, an unsigned amount and a
 * signed 64-bit time, at tags 1 to 4. The string field is initialised so its getter does not
 * return null unless a caller assigns null. A value equal to its DefaultValue is not sent.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpOnlineGift")]
    public class RpOnlineGift : IExtensible
    {
        private RpData _rpData;
        /// <summary>
        /// The starting value matches the DefaultValue on itemName, so a freshly built instance
        /// writes nothing for tag 2.
        /// </summary>
        private string _itemName = "";
        private uint _amount;
        private long _time;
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

        [DefaultValue(""), ProtoMember(2, IsRequired=false, Name="itemName", DataFormat=DataFormat.Default)]
        public string itemName
        {
            get
            {
                return this._itemName;
            }
            set
            {
                this._itemName = value;
            }
        }

        [DefaultValue(0L), ProtoMember(3, IsRequired=false, Name="amount", DataFormat=DataFormat.TwosComplement)]
        public uint amount
        {
            get
            {
                return this._amount;
            }
            set
            {
                this._amount = value;
            }
        }

        /// <summary>
        /// A long written as a varint. No unit is fixed by this class, and a negative value costs
        /// ten bytes on the wire.
        /// </summary>
        [DefaultValue(0L), ProtoMember(4, IsRequired=false, Name="time", DataFormat=DataFormat.TwosComplement)]
        public long time
        {
            get
            {
                return this._time;
            }
            set
            {
                this._time = value;
            }
        }
    }
}
