/*
 * Protobuf-net message with an optional RpData (tag 1), a type string (tag 2) and unsigned x and y
 * values (tags 3 and 4). Every field is optional, and values equal to their defaults are dropped
 * on write.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpAllianceTerritoryDestoryed")]
    public class RpAllianceTerritoryDestoryed : IExtensible
    {
        private RpData _rpData;
        private string _type = "";
        private uint _x;
        private uint _y;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// Null is the declared default, so a missing rpData stays null.
        /// </summary>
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

        /// <summary>
        /// Here type is a free string, not an enum. An empty value matches the default and is not
        /// sent.
        /// </summary>
        [DefaultValue(""), ProtoMember(2, IsRequired=false, Name="type", DataFormat=DataFormat.Default)]
        public string type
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
        /// x and y are separate varints. Because x = 0 is omitted, a value of 0 and a missing one
        /// read back alike.
        /// </summary>
        [DefaultValue(0L), ProtoMember(3, IsRequired=false, Name="x", DataFormat=DataFormat.TwosComplement)]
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

        [DefaultValue(0L), ProtoMember(4, IsRequired=false, Name="y", DataFormat=DataFormat.TwosComplement)]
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
    }
}
