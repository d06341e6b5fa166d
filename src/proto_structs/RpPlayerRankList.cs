/*
 * A ranking reply: an RpData, the caller's own signed rank and info text, and the repeated
 * RpPlayerRankInfo rows, at tags 1 to 4. The caller's position travels in its own fields beside
 * the list, so reading it does not require searching the rows.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpPlayerRankList")]
    public class RpPlayerRankList : IExtensible
    {
        private RpData _rpData;
        /// <summary>
        /// A rank of 0 matches the default and is not sent, so a reply without tag 2 reads as rank
        /// 0.
        /// </summary>
        private int _rank;
        private string _info = "";
        /// <summary>
        /// Each element is a full RpPlayerRankInfo sub-message. protobuf-net appends them in
        /// arrival order to this one list, which the property exposes without a setter.
        /// </summary>
        private readonly List<RpPlayerRankInfo> _rankList = new List<RpPlayerRankInfo>();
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

        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="rank", DataFormat=DataFormat.TwosComplement)]
        public int rank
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

        [DefaultValue(""), ProtoMember(3, IsRequired=false, Name="info", DataFormat=DataFormat.Default)]
        public string info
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

        [ProtoMember(4, Name="rankList", DataFormat=DataFormat.Default)]
        public List<RpPlayerRankInfo> rankList
        {
            get
            {
                return this._rankList;
            }
        }
    }
}
