/*
 * An alliance tournament ranking reply: an RpData, the caller's own signed rank and score, and the
 * repeated TournamentAllianceRankInfo rows, at tags 1 to 4. The caller's standing travels in its
 * own fields, separate from the list.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpTournamentAllianceRankList")]
    public class RpTournamentAllianceRankList : IExtensible
    {
        private RpData _rpData;
        /// <summary>
        /// myRank and myScore default to 0 and are omitted when 0, so a reply without them reads as
        /// rank 0 and score 0.
        /// </summary>
        private int _myRank;
        /// <summary>
        /// Signed and varint-coded. A score of 150 takes two bytes; a negative score takes ten.
        /// </summary>
        private int _myScore;
        /// <summary>
        /// Rows are appended in arrival order to this single list, which has no setter and is never
        /// null.
        /// </summary>
        private readonly List<TournamentAllianceRankInfo> _rankList = new List<TournamentAllianceRankInfo>();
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

        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="myRank", DataFormat=DataFormat.TwosComplement)]
        public int myRank
        {
            get
            {
                return this._myRank;
            }
            set
            {
                this._myRank = value;
            }
        }

        [DefaultValue(0), ProtoMember(3, IsRequired=false, Name="myScore", DataFormat=DataFormat.TwosComplement)]
        public int myScore
        {
            get
            {
                return this._myScore;
            }
            set
            {
                this._myScore = value;
            }
        }

        [ProtoMember(4, Name="rankList", DataFormat=DataFormat.Default)]
        public List<TournamentAllianceRankInfo> rankList
        {
            get
            {
                return this._rankList;
            }
        }
    }
}
