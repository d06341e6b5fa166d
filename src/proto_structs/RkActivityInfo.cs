/*
 * Protobuf-net message carrying a RankActivityType enum typ (tag 1) and an unsigned 64-bit endat
 * (tag 2). Unknown fields are kept in the extension object.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RkActivityInfo")]
    public class RkActivityInfo : IExtensible
    {
        private RankActivityType _typ;
        private ulong _endat;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// typ goes out as the enum's integer value under key byte 0x08.
        /// </summary>
        [ProtoMember(1, IsRequired=false, Name="typ", DataFormat=DataFormat.TwosComplement)]
        public RankActivityType typ
        {
            get
            {
                return this._typ;
            }
            set
            {
                this._typ = value;
            }
        }

        /// <summary>
        /// endat is a ulong varint of up to ten bytes. A value of 0 is the default and is skipped
        /// on write.
        /// </summary>
        [DefaultValue(0L), ProtoMember(2, IsRequired=false, Name="endat", DataFormat=DataFormat.TwosComplement)]
        public ulong endat
        {
            get
            {
                return this._endat;
            }
            set
            {
                this._endat = value;
            }
        }
    }
}
