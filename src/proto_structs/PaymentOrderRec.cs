/*
 * Wraps a single string id under tag 1 as a protobuf-net message; it defaults to an empty string
 * and any unknown fields from the wire stay in the extension object, so a read followed by a write
 * keeps them.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="PaymentOrderRec")]
    public class PaymentOrderRec : IExtensible
    {
        private string _id = "";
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
    }
}
