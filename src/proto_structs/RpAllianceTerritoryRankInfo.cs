/*
 * Protobuf-net message with an optional RpData (tag 1), five unsigned values rank, area, score,
 * lastRank and lastScore (tags 2 to 6), a claimed flag (tag 7) and an AllianceTitle enum (tag 8).
 * Each value is read and written through its property, and unknown tags are kept in the extension
 * object. All five unsigned values follow the same encoding rule.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpAllianceTerritoryRankInfo")]
    public class RpAllianceTerritoryRankInfo : IExtensible
    {
        private RpData _rpData;
        private uint _rank;
        private uint _area;
        private uint _score;
        private uint _lastRank;
        private uint _lastScore;
        private bool _claimed;
        private AllianceTitle _title;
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
        /// Each uint here is a varint of one to five bytes. For example, rank 3 encodes as 0x10
        /// 0x03, and 0 matches the default and is skipped.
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

        [DefaultValue(0L), ProtoMember(3, IsRequired=false, Name="area", DataFormat=DataFormat.TwosComplement)]
        public uint area
        {
            get
            {
                return this._area;
            }
            set
            {
                this._area = value;
            }
        }

        /// <summary>
        /// score 1000 becomes key 0x20 followed by 0xE8 0x07. The largest uint, 4294967295, needs
        /// five bytes.
        /// </summary>
        [DefaultValue(0L), ProtoMember(4, IsRequired=false, Name="score", DataFormat=DataFormat.TwosComplement)]
        public uint score
        {
            get
            {
                return this._score;
            }
            set
            {
                this._score = value;
            }
        }

        /// <summary>
        /// lastRank and lastScore use tags 5 and 6 under the same rules, so both read as 0 when
        /// absent.
        /// </summary>
        [DefaultValue(0L), ProtoMember(5, IsRequired=false, Name="lastRank", DataFormat=DataFormat.TwosComplement)]
        public uint lastRank
        {
            get
            {
                return this._lastRank;
            }
            set
            {
                this._lastRank = value;
            }
        }

        [DefaultValue(0L), ProtoMember(6, IsRequired=false, Name="lastScore", DataFormat=DataFormat.TwosComplement)]
        public uint lastScore
        {
            get
            {
                return this._lastScore;
            }
            set
            {
                this._lastScore = value;
            }
        }

        /// <summary>
        /// A bool varint: false is the default and is not written, and true goes out as key 0x38
        /// followed by 0x01.
        /// </summary>
        [DefaultValue(false), ProtoMember(7, IsRequired=false, Name="claimed", DataFormat=DataFormat.TwosComplement)]
        public bool claimed
        {
            get
            {
                return this._claimed;
            }
            set
            {
                this._claimed = value;
            }
        }

        /// <summary>
        /// The enum travels as its integer under key byte 0x40.
        /// </summary>
        [ProtoMember(8, IsRequired=false, Name="title", DataFormat=DataFormat.TwosComplement)]
        public AllianceTitle title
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
    }
}
