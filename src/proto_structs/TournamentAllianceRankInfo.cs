/*
 * Holds one alliance's row of a tournament ranking as a protobuf-net message: its rank, score,
 * name, tag, flag and camp. Each property is a plain get/set over its backing field. The
 * ProtoMember tag numbers 1 to 6 are what the bytes carry, so they must match the peer's schema.
 * Fields the contract does not know are kept in the extension object, so reading a message and
 * writing it again keeps them.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="TournamentAllianceRankInfo")]
    public class TournamentAllianceRankInfo : IExtensible
    {
        private int _rank;
        private int _score;
        /// <summary>
        /// The string fields start as "" to match their DefaultValue, so a message without tags 3
        /// to 5 reads back as empty strings rather than null.
        /// </summary>
        private string _allianceName = "";
        private string _allianceTag = "";
        private string _allianceFlag = "";
        private CampType _allianceCamp;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// TwosComplement writes a plain varint. A rank of 300 goes out as key byte 0x08 followed
        /// by 0xAC 0x02, and a negative value takes ten bytes. A value equal to the DefaultValue of
        /// 0 is not written at all.
        /// </summary>
        [DefaultValue(0), ProtoMember(1, IsRequired=false, Name="rank", DataFormat=DataFormat.TwosComplement)]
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

        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="score", DataFormat=DataFormat.TwosComplement)]
        public int score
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

        [DefaultValue(""), ProtoMember(3, IsRequired=false, Name="allianceName", DataFormat=DataFormat.Default)]
        public string allianceName
        {
            get
            {
                return this._allianceName;
            }
            set
            {
                this._allianceName = value;
            }
        }

        [DefaultValue(""), ProtoMember(4, IsRequired=false, Name="allianceTag", DataFormat=DataFormat.Default)]
        public string allianceTag
        {
            get
            {
                return this._allianceTag;
            }
            set
            {
                this._allianceTag = value;
            }
        }

        [DefaultValue(""), ProtoMember(5, IsRequired=false, Name="allianceFlag", DataFormat=DataFormat.Default)]
        public string allianceFlag
        {
            get
            {
                return this._allianceFlag;
            }
            set
            {
                this._allianceFlag = value;
            }
        }

        [ProtoMember(6, IsRequired=false, Name="allianceCamp", DataFormat=DataFormat.TwosComplement)]
        public CampType allianceCamp
        {
            get
            {
                return this._allianceCamp;
            }
            set
            {
                this._allianceCamp = value;
            }
        }
    }
}
