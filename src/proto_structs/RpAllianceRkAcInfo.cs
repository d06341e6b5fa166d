/*
 * Protobuf-net message with an optional RpData (tag 1), an unsigned rank (tag 2) and a repeated
 * AllianceRkAc list under tag 3. Unknown fields go to the extension object.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpAllianceRkAcInfo")]
    public class RpAllianceRkAcInfo : IExtensible
    {
        private RpData _rpData;
        private uint _rank;
        private readonly List<AllianceRkAc> _rankList = new List<AllianceRkAc>();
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

        /// <summary>
        /// rank is a varint, and 0 is the default and omitted. For example, rank 5 encodes as 0x10
        /// 0x05.
        /// </summary>
        [DefaultValue(0L), ProtoMember(2, IsRequired=false, Name="rank", DataFormat=DataFormat.TwosComplement)]
        public uint rank
        {
            get
            {
                return this._rank;
            }
            set
            {
                this._rank = value;
            }
        }

        /// <summary>
        /// This is getter-only and backed by a readonly list, so entries are added in place. An
        /// empty list sends nothing.
        /// </summary>
        [ProtoMember(3, Name="rankList", DataFormat=DataFormat.Default)]
        public List<AllianceRkAc> rankList
        {
            get
            {
                return this._rankList;
            }
        }
    }
}
