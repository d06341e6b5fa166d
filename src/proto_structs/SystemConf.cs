/*
 * Holds one key–value pair: a string key in tag 1 and an unsigned value in tag 2.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="SystemConf")]
    public class SystemConf : IExtensible
    {
        private string _key = "";
        /// <summary>
        /// A value of 0 equals the default and is not written. A reader cannot tell a sent 0 from a
        /// missing value, since both come back as 0.
        /// </summary>
        private uint _value;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// An empty key is also the default and is omitted, so a fresh SystemConf encodes to no
        /// bytes at all.
        /// </summary>
        [DefaultValue(""), ProtoMember(1, IsRequired=false, Name="key", DataFormat=DataFormat.Default)]
        public string key
        {
            get
            {
                return this._key;
            }
            set
            {
                this._key = value;
            }
        }

        [DefaultValue(0L), ProtoMember(2, IsRequired=false, Name="value", DataFormat=DataFormat.TwosComplement)]
        public uint value
        {
            get
            {
                return this._value;
            }
            set
            {
                this._value = value;
            }
        }
    }
}
