/*
 * Holds one arena battle record as a protobuf-net message with eight optional fields under tags 1
 * to 8: an id, creation time, an attack flag, a winner value, and the names and signed ranks of
 * both sides. Each field left at its default ("" or 0 or false) is omitted when written, so a
 * missing field and an explicit default cannot be told apart on read. Unknown fields are kept in
 * the extension object.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="ArenaHistory")]
    public class ArenaHistory : IExtensible
    {
        private string _id = "";
        /// <summary>
        /// Signed 64-bit here, while AllianceRaidHistory and Announcement use unsigned createdAt,
        /// so moving a value between them needs a cast.
        /// </summary>
        private long _createdAt;
        /// <summary>
        /// false is the declared default and is not written, so a record read without field 3 has
        /// isAttack false.
        /// </summary>
        private bool _isAttack;
        /// <summary>
        /// An unsigned value that reads as 0 both when field 4 is 0 and when it is absent, so 0
        /// should not be treated as a valid side unless both ends agree on that.
        /// </summary>
        private uint _winner;
        /// <summary>
        /// The attacker and defender fields come in name/rank pairs under tags 5 to 8. They are
        /// independent, so one side's name can be present while its rank reads back as 0.
        /// </summary>
        private string _attName = "";
        /// <summary>
        /// Signed rank written with TwosComplement; a negative rank costs ten bytes on the wire.
        /// </summary>
        private int _attRank;
        private string _defName = "";
        private int _defRank;
        private IExtension extensionObject;
        /// <summary>
        /// Creates the extension store only when createIfMissing is true.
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

        [DefaultValue(0L), ProtoMember(2, IsRequired=false, Name="createdAt", DataFormat=DataFormat.TwosComplement)]
        public long createdAt
        {
            get
            {
                return this._createdAt;
            }
            set
            {
                this._createdAt = value;
            }
        }

        [DefaultValue(false), ProtoMember(3, IsRequired=false, Name="isAttack", DataFormat=DataFormat.TwosComplement)]
        public bool isAttack
        {
            get
            {
                return this._isAttack;
            }
            set
            {
                this._isAttack = value;
            }
        }

        [DefaultValue(0L), ProtoMember(4, IsRequired=false, Name="winner", DataFormat=DataFormat.TwosComplement)]
        public uint winner
        {
            get
            {
                return this._winner;
            }
            set
            {
                this._winner = value;
            }
        }

        [DefaultValue(""), ProtoMember(5, IsRequired=false, Name="attName", DataFormat=DataFormat.Default)]
        public string attName
        {
            get
            {
                return this._attName;
            }
            set
            {
                this._attName = value;
            }
        }

        [DefaultValue(0), ProtoMember(6, IsRequired=false, Name="attRank", DataFormat=DataFormat.TwosComplement)]
        public int attRank
        {
            get
            {
                return this._attRank;
            }
            set
            {
                this._attRank = value;
            }
        }

        [DefaultValue(""), ProtoMember(7, IsRequired=false, Name="defName", DataFormat=DataFormat.Default)]
        public string defName
        {
            get
            {
                return this._defName;
            }
            set
            {
                this._defName = value;
            }
        }

        [DefaultValue(0), ProtoMember(8, IsRequired=false, Name="defRank", DataFormat=DataFormat.TwosComplement)]
        public int defRank
        {
            get
            {
                return this._defRank;
            }
            set
            {
                this._defRank = value;
            }
        }
    }
}
