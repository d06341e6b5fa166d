/*
 * Protocol-buffer message carrying an alliance's record in seventeen fields: six strings, five
 * uint values, gold and power as ulong, an enrollment flag, a Locale, and two ulong times. All of
 * them are mapped by protobuf-net from the ProtoMember attributes. Every property simply reads or
 * writes its backing field, so the object is a plain data holder and no field is checked against
 * another. The wire layout is fixed by tags 1 through 17, so adding or renumbering members has to
 * happen in step with the peer's schema.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    /// <summary>
    /// The player's alliance.
    /// </summary>
    [Serializable, ProtoContract(Name="AllianceInfo")]
    public class AllianceInfo : IExtensible
    {
        /// <summary>
        /// The six string fields start as "", matching their DefaultValue. A message that omits any
        /// of them still leaves an empty string rather than null.
        /// </summary>
        private string _id = "";
        private string _name = "";
        private string _tag = "";
        private string _flag = "";
        private string _desc = "";
        private string _announcement = "";
        private uint _level;
        private ulong _gold;
        private ulong _power;
        private uint _memberCount;
        private uint _applicationCount;
        private uint _placedFlag;
        private uint _requiredLevel;
        private bool _openEnrollment;
        private Locale _lang;
        private ulong _upgradeAt;
        private ulong _dismissAt;
        /// <summary>
        /// Stores stream fields with no matching member so they survive a later write.
        /// GetExtensionObject creates it only when createIfMissing is true.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// Tags 1 to 6 are length-delimited strings. A value equal to "" is left out of the stream,
        /// so an empty id and a missing id read back the same.
        /// </summary>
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

        [DefaultValue(""), ProtoMember(2, IsRequired=false, Name="name", DataFormat=DataFormat.Default)]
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

        [DefaultValue(""), ProtoMember(3, IsRequired=false, Name="tag", DataFormat=DataFormat.Default)]
        public string tag
        {
            get
            {
                return this._tag;
            }
            set
            {
                this._tag = value;
            }
        }

        [DefaultValue(""), ProtoMember(4, IsRequired=false, Name="flag", DataFormat=DataFormat.Default)]
        public string flag
        {
            get
            {
                return this._flag;
            }
            set
            {
                this._flag = value;
            }
        }

        [DefaultValue(""), ProtoMember(5, IsRequired=false, Name="desc", DataFormat=DataFormat.Default)]
        public string desc
        {
            get
            {
                return this._desc;
            }
            set
            {
                this._desc = value;
            }
        }

        [DefaultValue(""), ProtoMember(6, IsRequired=false, Name="announcement", DataFormat=DataFormat.Default)]
        public string announcement
        {
            get
            {
                return this._announcement;
            }
            set
            {
                this._announcement = value;
            }
        }

        [DefaultValue(0L), ProtoMember(7, IsRequired=false, Name="level", DataFormat=DataFormat.TwosComplement)]
        public uint level
        {
            get
            {
                return this._level;
            }
            set
            {
                this._level = value;
            }
        }

        /// <summary>
        /// gold and power are ulong varints. A value of 1000 takes two bytes after the key byte
        /// (0xE8 0x07), and the largest ulong takes ten.
        /// </summary>
        [DefaultValue(0L), ProtoMember(8, IsRequired=false, Name="gold", DataFormat=DataFormat.TwosComplement)]
        public ulong gold
        {
            get
            {
                return this._gold;
            }
            set
            {
                this._gold = value;
            }
        }

        [DefaultValue(0L), ProtoMember(9, IsRequired=false, Name="power", DataFormat=DataFormat.TwosComplement)]
        public ulong power
        {
            get
            {
                return this._power;
            }
            set
            {
                this._power = value;
            }
        }

        [DefaultValue(0L), ProtoMember(10, IsRequired=false, Name="memberCount", DataFormat=DataFormat.TwosComplement)]
        public uint memberCount
        {
            get
            {
                return this._memberCount;
            }
            set
            {
                this._memberCount = value;
            }
        }

        [DefaultValue(0L), ProtoMember(11, IsRequired=false, Name="applicationCount", DataFormat=DataFormat.TwosComplement)]
        public uint applicationCount
        {
            get
            {
                return this._applicationCount;
            }
            set
            {
                this._applicationCount = value;
            }
        }

        [DefaultValue(0L), ProtoMember(12, IsRequired=false, Name="placedFlag", DataFormat=DataFormat.TwosComplement)]
        public uint placedFlag
        {
            get
            {
                return this._placedFlag;
            }
            set
            {
                this._placedFlag = value;
            }
        }

        [DefaultValue(0L), ProtoMember(13, IsRequired=false, Name="requiredLevel", DataFormat=DataFormat.TwosComplement)]
        public uint requiredLevel
        {
            get
            {
                return this._requiredLevel;
            }
            set
            {
                this._requiredLevel = value;
            }
        }

        /// <summary>
        /// A bool travels as a varint 0 or 1. false equals the DefaultValue and is omitted, so only
        /// true is ever written.
        /// </summary>
        [DefaultValue(false), ProtoMember(14, IsRequired=false, Name="openEnrollment", DataFormat=DataFormat.TwosComplement)]
        public bool openEnrollment
        {
            get
            {
                return this._openEnrollment;
            }
            set
            {
                this._openEnrollment = value;
            }
        }

        /// <summary>
        /// lang has no DefaultValue attribute, unlike the numeric fields around it. When field 15
        /// is absent, the property holds the zero value of Locale from construction.
        /// </summary>
        [ProtoMember(15, IsRequired=false, Name="lang", DataFormat=DataFormat.TwosComplement)]
        public Locale lang
        {
            get
            {
                return this._lang;
            }
            set
            {
                this._lang = value;
            }
        }

        /// <summary>
        /// From tag 16 on, the key no longer fits in one byte: (16 &lt;&lt; 3) | 0 = 128 needs the
        /// two-byte varint 0x80 0x01. upgradeAt and dismissAt therefore each cost one more key byte
        /// than the fields before them.
        /// </summary>
        [DefaultValue(0L), ProtoMember(16, IsRequired=false, Name="upgradeAt", DataFormat=DataFormat.TwosComplement)]
        public ulong upgradeAt
        {
            get
            {
                return this._upgradeAt;
            }
            set
            {
                this._upgradeAt = value;
            }
        }

        /// <summary>
        /// dismissAt uses tag 17, whose key 136 is written as 0x88 0x01. Like upgradeAt, a zero
        /// value is not sent.
        /// </summary>
        [DefaultValue(0L), ProtoMember(17, IsRequired=false, Name="dismissAt", DataFormat=DataFormat.TwosComplement)]
        public ulong dismissAt
        {
            get
            {
                return this._dismissAt;
            }
            set
            {
                this._dismissAt = value;
            }
        }
    }
}
