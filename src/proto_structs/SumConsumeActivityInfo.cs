/*
 * Describes one activity record as a protobuf-net message: id, start and end values, a list of
 * RewardsInfo entries, a list of uint status values, a current amount, a title and a bgImg string.
 * The scalar fields are required and always written. The two lists are repeated fields that
 * protobuf-net fills by appending to the lists the object owns.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto_structs
{
    #region User Defined Struct

    [Serializable, ProtoContract(Name = "SumConsumeActivityInfo")]
    public partial class SumConsumeActivityInfo : IExtensible
    {
        #region Standard Class Members
        private IExtension extensionObject;

        public SumConsumeActivityInfo()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion Standard Class Members

        #region User Member Field
        private string _id;
        private long _start;
        private long _end;
        private readonly List<RewardsInfo> _rewardsInfoList = new List<RewardsInfo>();
        /// <summary>
        /// Nothing here ties the length of claimStatus to rewardsInfoList; any pairing by index is
        /// left to the code that fills them.
        /// </summary>
        private readonly List<uint> _claimStatus = new List<uint>();
        private uint _currentAmount;
        private string _title;
        private string _bgImg;
        #endregion User Member Field

        #region User Member Property
        [ProtoMember(1, IsRequired = true, Name = "id", DataFormat = DataFormat.Default)]
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// start and end are signed longs stored as given. Nothing here keeps start at or before
        /// end, and a negative value takes ten bytes as a plain varint.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = "start", DataFormat = DataFormat.TwosComplement)]
        public long start
        {
            get { return _start; }
            set { _start = value; }
        }

        [ProtoMember(3, IsRequired = true, Name = "end", DataFormat = DataFormat.TwosComplement)]
        public long end
        {
            get { return _end; }
            set { _end = value; }
        }

        [ProtoMember(4, Name = "rewardsInfoList", DataFormat = DataFormat.Default)]
        public List<RewardsInfo> rewardsInfoList
        {
            get { return _rewardsInfoList; }
        }

        /// <summary>
        /// A repeated uint without packing, so each status is written with its own tag-5 header;
        /// reading into a reused object appends to what is already there.
        /// </summary>
        [ProtoMember(5, Name = "claimStatus", DataFormat = DataFormat.TwosComplement)]
        public List<uint> claimStatus
        {
            get { return _claimStatus; }
        }

        [ProtoMember(6, IsRequired = true, Name = "currentAmount", DataFormat = DataFormat.TwosComplement)]
        public uint currentAmount
        {
            get { return _currentAmount; }
            set { _currentAmount = value; }
        }

        [ProtoMember(7, IsRequired = true, Name = "title", DataFormat = DataFormat.Default)]
        public string title
        {
            get { return _title; }
            set { _title = value; }
        }

        [ProtoMember(8, IsRequired = true, Name = "bgImg", DataFormat = DataFormat.Default)]
        public string bgImg
        {
            get { return _bgImg; }
            set { _bgImg = value; }
        }
        #endregion User Member Property
    }

    #endregion User Defined Struct
}
