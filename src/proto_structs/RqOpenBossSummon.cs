/*
 * Request holding a boss id string in tag 2 and an unsigned consumeType in tag 3 after the common
 * header. The string starts empty and the number starts at 0. Both are defaults, so an untouched
 * field is left off the wire and reads back unchanged.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RqOpenBossSummon")]
    public class RqOpenBossSummon : IExtensible
    {
        private RqData _rqData;
        private string _bossId = "";
        private uint _consumeType;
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

        /// <summary>
        /// A null assigned here replaces the empty-string initializer. Only the shown initializer
        /// guarantees a non-null value on a fresh object.
        /// </summary>
        [DefaultValue(""), ProtoMember(2, IsRequired=false, Name="bossId", DataFormat=DataFormat.Default)]
        public string bossId
        {
            get
            {
                return this._bossId;
            }
            set
            {
                this._bossId = value;
            }
        }

        /// <summary>
        /// A consumeType of 0 is not written; a value such as 3 becomes the single varint byte 0x03
        /// after the tag 3 key.
        /// </summary>
        [DefaultValue(0L), ProtoMember(3, IsRequired=false, Name="consumeType", DataFormat=DataFormat.TwosComplement)]
        public uint consumeType
        {
            get
            {
                return this._consumeType;
            }
            set
            {
                this._consumeType = value;
            }
        }
    }
}
