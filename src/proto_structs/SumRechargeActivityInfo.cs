/*
 * Describes one activity: an id, a numeric type, title and background strings, and two signed long
 * values under tags 5 and 6. It also holds an unsigned 64-bit currentAmount and two repeated
 * members. The repeated members are a list of uint claim statuses and a list of RewardsInfo
 * messages. Strings start empty, numbers start at 0, and both lists start empty. Any member at its
 * default is omitted when writing.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="SumRechargeActivityInfo")]
    public class SumRechargeActivityInfo : IExtensible
    {
        private string _id = "";
        private uint _type;
        private string _title = "";
        private string _bgImg = "";
        /// <summary>
        /// start and tEnd are plain longs with 0 as the default; this class does not check that
        /// start comes before tEnd.
        /// </summary>
        private long _start;
        private long _tEnd;
        /// <summary>
        /// ulong allows amounts up to 2^64 − 1; 0 is the default and is not written.
        /// </summary>
        private ulong _currentAmount;
        private readonly List<uint> _claimStatus = new List<uint>();
        private readonly List<RewardsInfo> _rewardsInfoList = new List<RewardsInfo>();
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

        [DefaultValue(0L), ProtoMember(2, IsRequired=false, Name="type", DataFormat=DataFormat.TwosComplement)]
        public uint type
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

        [DefaultValue(""), ProtoMember(3, IsRequired=false, Name="title", DataFormat=DataFormat.Default)]
        public string title
        {
            get
            {
                return this._title;
            }
            set
            {
                this._title = value;
            }
        }

        [DefaultValue(""), ProtoMember(4, IsRequired=false, Name="bgImg", DataFormat=DataFormat.Default)]
        public string bgImg
        {
            get
            {
                return this._bgImg;
            }
            set
            {
                this._bgImg = value;
            }
        }

        [DefaultValue(0L), ProtoMember(5, IsRequired=false, Name="start", DataFormat=DataFormat.TwosComplement)]
        public long start
        {
            get
            {
                return this._start;
            }
            set
            {
                this._start = value;
            }
        }

        /// <summary>
        /// TwosComplement on a long gives a varint. A negative value takes ten bytes, and 0 is
        /// skipped.
        /// </summary>
        [DefaultValue(0L), ProtoMember(6, IsRequired=false, Name="tEnd", DataFormat=DataFormat.TwosComplement)]
        public long tEnd
        {
            get
            {
                return this._tEnd;
            }
            set
            {
                this._tEnd = value;
            }
        }

        [DefaultValue(0L), ProtoMember(7, IsRequired=false, Name="currentAmount", DataFormat=DataFormat.TwosComplement)]
        public ulong currentAmount
        {
            get
            {
                return this._currentAmount;
            }
            set
            {
                this._currentAmount = value;
            }
        }

        /// <summary>
        /// Not marked packed, so each element is written with its own tag 8 key. A list [1, 0, 2]
        /// produces three key–value pairs, the 0 included, because default skipping does not apply
        /// to list elements.
        /// </summary>
        [ProtoMember(8, Name="claimStatus", DataFormat=DataFormat.TwosComplement)]
        public List<uint> claimStatus
        {
            get
            {
                return this._claimStatus;
            }
        }

        /// <summary>
        /// Each RewardsInfo becomes a separate length-prefixed tag 9 record in list order. The
        /// class does not tie the length of this list to claimStatus.
        /// </summary>
        [ProtoMember(9, Name="rewardsInfoList", DataFormat=DataFormat.Default)]
        public List<RewardsInfo> rewardsInfoList
        {
            get
            {
                return this._rewardsInfoList;
            }
        }
    }
}
