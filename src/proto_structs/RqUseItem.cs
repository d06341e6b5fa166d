/*
 * Request to use an item, given by a name string and an unsigned quantity, with an optional byte
 * payload. The payload is stored and sent as raw length-delimited bytes. The serializer does not
 * look inside it, so the caller supplies already-encoded content.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RqUseItem")]
    public class RqUseItem : IExtensible
    {
        private RqData _rqData;
        private string _name = "";
        /// <summary>
        /// Starts at 0; a qty of 0 matches the default and is not written.
        /// </summary>
        private uint _qty;
        private byte[] _args;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=true, Name="rqData", DataFormat=DataFormat.Default)]
        public RqData rqData
        {
            get
            {
                return this._rqData;
            }
            set
            {
                this._rqData = value;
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

        [DefaultValue(0L), ProtoMember(3, IsRequired=false, Name="qty", DataFormat=DataFormat.TwosComplement)]
        public uint qty
        {
            get
            {
                return this._qty;
            }
            set
            {
                this._qty = value;
            }
        }

        /// <summary>
        /// A null array is skipped when writing and stays null after reading a message without tag
        /// 4. An empty array is written as tag 4 with length 0.
        /// </summary>
        [DefaultValue((string) null), ProtoMember(4, IsRequired=false, Name="args", DataFormat=DataFormat.Default)]
        public byte[] args
        {
            get
            {
                return this._args;
            }
            set
            {
                this._args = value;
            }
        }
    }
}
