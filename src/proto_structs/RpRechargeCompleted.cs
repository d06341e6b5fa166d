/*
 * Reports a recharge result: an RpData at tag 1, an item id string at tag 2 and a bool rechargeOK
 * at tag 3.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpRechargeCompleted")]
    public class RpRechargeCompleted : IExtensible
    {
        private RpData _rpData;
        /// <summary>
        /// The item id is text that starts out non-null and is sent only when it differs from its
        /// default.
        /// </summary>
        private string _itemId = "";
        private bool _rechargeOK;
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

        [DefaultValue(""), ProtoMember(2, IsRequired=false, Name="itemId", DataFormat=DataFormat.Default)]
        public string itemId
        {
            get
            {
                return this._itemId;
            }
            set
            {
                this._itemId = value;
            }
        }

        /// <summary>
        /// The bool travels as a varint 0 or 1. false matches the default and is not sent, so a
        /// missing tag 3 and an explicit false both read as false.
        /// </summary>
        [DefaultValue(false), ProtoMember(3, IsRequired=false, Name="rechargeOK", DataFormat=DataFormat.TwosComplement)]
        public bool rechargeOK
        {
            get
            {
                return this._rechargeOK;
            }
            set
            {
                this._rechargeOK = value;
            }
        }
    }
}
