/*
 * One ranking row as protobuf-net sees it. Two signed ints, rank and camp, sit at tags 1 and 2.
 * Six strings follow at tags 3 to 8: name, alliance tag, alliance name, alliance flag, info and
 * player id. The row has no RpData of its own and is the element type of
 * RpPlayerRankList.rankList. Every field is optional and is compared with its DefaultValue, so
 * zero ints and unset strings are left off the wire.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    /// <summary>
    /// One row of a player ranking; info is the ranked value as text.
    /// </summary>
    [Serializable, ProtoContract(Name="RpPlayerRankInfo")]
    public class RpPlayerRankInfo : IExtensible
    {
        /// <summary>
        /// Signed and varint-coded. A rank of 1 takes one byte, while any negative value takes ten.
        /// </summary>
        private int _rank;
        /// <summary>
        /// camp is a plain signed number here; no range is checked.
        /// </summary>
        private int _camp;
        /// <summary>
        /// The string fields start non-null, so readers can use them without a null check unless a
        /// caller has assigned null.
        /// </summary>
        private string _name = "";
        private string _allianceTag = "";
        private string _allianceName = "";
        /// <summary>
        /// The flag is carried as an opaque string and is not parsed by this class.
        /// </summary>
        private string _allianceFlag = "";
        /// <summary>
        /// Because the value is text, numeric sorting needs a parse where it is used. Compared as
        /// strings, "1000" sorts before "900".
        /// </summary>
        private string _info = "";
        /// <summary>
        /// Tag 8 is the highest tag this contract defines.
        /// </summary>
        private string _playerId = "";
        private IExtension extensionObject;
        /// <summary>
        /// Tags above 8 sent by a peer end up in this store and are written back unchanged.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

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

        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="camp", DataFormat=DataFormat.TwosComplement)]
        public int camp
        {
            get
            {
                return this._camp;
            }
            set
            {
                this._camp = value;
            }
        }

        [DefaultValue(""), ProtoMember(3, IsRequired=false, Name="name", DataFormat=DataFormat.Default)]
        public string name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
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

        [DefaultValue(""), ProtoMember(5, IsRequired=false, Name="allianceName", DataFormat=DataFormat.Default)]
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

        [DefaultValue(""), ProtoMember(6, IsRequired=false, Name="allianceFlag", DataFormat=DataFormat.Default)]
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

        [DefaultValue(""), ProtoMember(7, IsRequired=false, Name="info", DataFormat=DataFormat.Default)]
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

        [DefaultValue(""), ProtoMember(8, IsRequired=false, Name="playerId", DataFormat=DataFormat.Default)]
        public string playerId
        {
            get
            {
                return this._playerId;
            }
            set
            {
                this._playerId = value;
            }
        }
    }
}
