/*
 * Describes one alliance territory building as a protobuf-net message with 19 optional fields:
 * identity strings, a grid index and x/y position, completion state, two value/timestamp/int
 * triples for construction and endurance, creator and player display data, a reinforcement count,
 * and an optional nested stronghold. Every scalar or string equal to its default is omitted on
 * write and restored to that default on read. The stronghold stays null when absent. The class
 * only stores values; nothing here keeps the paired counters and timestamps consistent, so
 * whatever sets them must do so together.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    /// <summary>
    /// A building of an alliance's territory (flag, fortress, stronghold...) and its state.
    /// </summary>
    [Serializable, ProtoContract(Name="AllianceTerritory")]
    public class AllianceTerritory : IExtensible
    {
        /// <summary>
        /// The three identity strings start as "" to match DefaultValue(""), so an unset id, aid or
        /// type is neither written nor read back as null.
        /// </summary>
        private string _id = "";
        private string _aid = "";
        private string _type = "";
        private uint _index;
        /// <summary>
        /// Position coordinates are unsigned, so they cannot hold negative values; a 0 coordinate
        /// is not written because of DefaultValue(0L).
        /// </summary>
        private uint _x;
        private uint _y;
        /// <summary>
        /// A false value is omitted on the wire, so a reader cannot tell an explicit false from a
        /// missing field 7.
        /// </summary>
        private bool _completed;
        /// <summary>
        /// The construction value and constructionUpdatedAt are separate fields, and setting one
        /// does not touch the other. A writer that changes the value must also set the timestamp if
        /// readers rely on the pair.
        /// </summary>
        private uint _construction;
        /// <summary>
        /// The timestamps are signed 64-bit, unlike the unsigned createdAt used by
        /// AllianceRaidHistory and Announcement, so values cannot be copied between them without a
        /// cast.
        /// </summary>
        private long _constructionUpdatedAt;
        /// <summary>
        /// A signed int written with TwosComplement, so a negative value costs ten bytes on the
        /// wire, while 0 is omitted entirely.
        /// </summary>
        private int _conBuffIn10K;
        /// <summary>
        /// Endurance follows the same pattern as construction, using tags 11 to 13 instead of 8 to
        /// 10.
        /// </summary>
        private uint _endurance;
        private long _enduranceUpdatedAt;
        private int _enduBuffIn10K;
        /// <summary>
        /// Creator and player display fields (createdBy, pname, picon, plevel) are independent
        /// optional values. An absent one reads back as "" or 0, not null.
        /// </summary>
        private string _createdBy = "";
        private string _pname = "";
        private string _picon = "";
        private uint _plevel;
        private uint _reinCount;
        /// <summary>
        /// Nested stronghold data, which may be null; check it before reading all or garrison.
        /// </summary>
        private AllianceTerritoryStrongHold _stronghold;
        private IExtension extensionObject;
        /// <summary>
        /// Lets protobuf-net keep fields from newer senders that this class does not define, so
        /// they are written back unchanged.
        /// </summary>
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

        [DefaultValue(""), ProtoMember(2, IsRequired=false, Name="aid", DataFormat=DataFormat.Default)]
        public string aid
        {
            get
            {
                return this._aid;
            }
            set
            {
                this._aid = value;
            }
        }

        [DefaultValue(""), ProtoMember(3, IsRequired=false, Name="type", DataFormat=DataFormat.Default)]
        public string type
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

        [DefaultValue(0L), ProtoMember(4, IsRequired=false, Name="index", DataFormat=DataFormat.TwosComplement)]
        public uint index
        {
            get
            {
                return this._index;
            }
            set
            {
                this._index = value;
            }
        }

        [DefaultValue(0L), ProtoMember(5, IsRequired=false, Name="x", DataFormat=DataFormat.TwosComplement)]
        public uint x
        {
            get
            {
                return this._x;
            }
            set
            {
                this._x = value;
            }
        }

        [DefaultValue(0L), ProtoMember(6, IsRequired=false, Name="y", DataFormat=DataFormat.TwosComplement)]
        public uint y
        {
            get
            {
                return this._y;
            }
            set
            {
                this._y = value;
            }
        }

        [DefaultValue(false), ProtoMember(7, IsRequired=false, Name="completed", DataFormat=DataFormat.TwosComplement)]
        public bool completed
        {
            get
            {
                return this._completed;
            }
            set
            {
                this._completed = value;
            }
        }

        [DefaultValue(0L), ProtoMember(8, IsRequired=false, Name="construction", DataFormat=DataFormat.TwosComplement)]
        public uint construction
        {
            get
            {
                return this._construction;
            }
            set
            {
                this._construction = value;
            }
        }

        /// <summary>
        /// Being a long, a 0 here is indistinguishable on the wire from "never updated", since 0 is
        /// the declared default and is not sent.
        /// </summary>
        [DefaultValue(0L), ProtoMember(9, IsRequired=false, Name="constructionUpdatedAt", DataFormat=DataFormat.TwosComplement)]
        public long constructionUpdatedAt
        {
            get
            {
                return this._constructionUpdatedAt;
            }
            set
            {
                this._constructionUpdatedAt = value;
            }
        }

        [DefaultValue(0), ProtoMember(10, IsRequired=false, Name="conBuffIn10K", DataFormat=DataFormat.TwosComplement)]
        public int conBuffIn10K
        {
            get
            {
                return this._conBuffIn10K;
            }
            set
            {
                this._conBuffIn10K = value;
            }
        }

        [DefaultValue(0L), ProtoMember(11, IsRequired=false, Name="endurance", DataFormat=DataFormat.TwosComplement)]
        public uint endurance
        {
            get
            {
                return this._endurance;
            }
            set
            {
                this._endurance = value;
            }
        }

        [DefaultValue(0L), ProtoMember(12, IsRequired=false, Name="enduranceUpdatedAt", DataFormat=DataFormat.TwosComplement)]
        public long enduranceUpdatedAt
        {
            get
            {
                return this._enduranceUpdatedAt;
            }
            set
            {
                this._enduranceUpdatedAt = value;
            }
        }

        [DefaultValue(0), ProtoMember(13, IsRequired=false, Name="enduBuffIn10K", DataFormat=DataFormat.TwosComplement)]
        public int enduBuffIn10K
        {
            get
            {
                return this._enduBuffIn10K;
            }
            set
            {
                this._enduBuffIn10K = value;
            }
        }

        [DefaultValue(""), ProtoMember(14, IsRequired=false, Name="createdBy", DataFormat=DataFormat.Default)]
        public string createdBy
        {
            get
            {
                return this._createdBy;
            }
            set
            {
                this._createdBy = value;
            }
        }

        [DefaultValue(""), ProtoMember(15, IsRequired=false, Name="pname", DataFormat=DataFormat.Default)]
        public string pname
        {
            get
            {
                return this._pname;
            }
            set
            {
                this._pname = value;
            }
        }

        [DefaultValue(""), ProtoMember(16, IsRequired=false, Name="picon", DataFormat=DataFormat.Default)]
        public string picon
        {
            get
            {
                return this._picon;
            }
            set
            {
                this._picon = value;
            }
        }

        [DefaultValue(0L), ProtoMember(17, IsRequired=false, Name="plevel", DataFormat=DataFormat.TwosComplement)]
        public uint plevel
        {
            get
            {
                return this._plevel;
            }
            set
            {
                this._plevel = value;
            }
        }

        [DefaultValue(0L), ProtoMember(18, IsRequired=false, Name="reinCount", DataFormat=DataFormat.TwosComplement)]
        public uint reinCount
        {
            get
            {
                return this._reinCount;
            }
            set
            {
                this._reinCount = value;
            }
        }

        /// <summary>
        /// Tags run 1 to 19 with no gaps; any new field must take an unused number of 20 or above,
        /// or existing data will be misread.
        /// </summary>
        [DefaultValue((string) null), ProtoMember(19, IsRequired=false, Name="stronghold", DataFormat=DataFormat.Default)]
        public AllianceTerritoryStrongHold stronghold
        {
            get
            {
                return this._stronghold;
            }
            set
            {
                this._stronghold = value;
            }
        }
    }
}
