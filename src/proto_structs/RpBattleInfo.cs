/*
 * Wraps an RpData value and a single Battle in a two-field protobuf-net message. Both are optional
 * references, so either may be null after reading if the sender left it out.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpBattleInfo")]
    public class RpBattleInfo : IExtensible
    {
        /// <summary>
        /// Tag 1 holds rpData and tag 2 holds info. These numbers define the wire layout and must
        /// match the other side of the exchange.
        /// </summary>
        private RpData _rpData;
        private Battle _info;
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

        [DefaultValue((string) null), ProtoMember(2, IsRequired=false, Name="info", DataFormat=DataFormat.Default)]
        public Battle info
        {
            get
            {
                return this._info;
            }
            set
            {
                this._info = value;
            }
        }
    }
}
