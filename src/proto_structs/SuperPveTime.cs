/*
 * Pairs an unsigned lv with a signed times count, both as varints under tags 1 and 2. Zero in
 * either field is the default and is not written.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="SuperPveTime")]
    public class SuperPveTime : IExtensible
    {
        private uint _lv;
        private int _times;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue(0L), ProtoMember(1, IsRequired=false, Name="lv", DataFormat=DataFormat.TwosComplement)]
        public uint lv
        {
            get
            {
                return this._lv;
            }
            set
            {
                this._lv = value;
            }
        }

        /// <summary>
        /// times is signed. A negative value is encoded in ten bytes under TwosComplement, and 0
        /// reads back when the tag is absent.
        /// </summary>
        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="times", DataFormat=DataFormat.TwosComplement)]
        public int times
        {
            get
            {
                return this._times;
            }
            set
            {
                this._times = value;
            }
        }
    }
}
