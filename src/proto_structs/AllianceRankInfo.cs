/*
 * Holds one alliance's entry in a ranking list as a protobuf-net message: rank, camp, and four
 * text fields (name, tag, flag, info) under field numbers 1 to 6. Every field is optional, and
 * each one left at its default (0 or "") is left out of the serialized bytes. Unknown incoming
 * fields are kept in the extension object so they round-trip.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="AllianceRankInfo")]
    public class AllianceRankInfo : IExtensible
    {
        /// <summary>
        /// Signed and written with TwosComplement, so a negative value takes ten varint bytes: for
        /// example, -1 takes ten bytes while 5 takes one.
        /// </summary>
        private int _rank;
        private int _camp;
        /// <summary>
        /// Each string starts as "" to match its DefaultValue(""), so a reader never sees null for
        /// a field that was simply absent.
        /// </summary>
        private string _name = "";
        private string _tag = "";
        private string _flag = "";
        private string _info = "";
        private IExtension extensionObject;
        /// <summary>
        /// Gives protobuf-net access to the stored unknown fields, and creates the store only when
        /// createIfMissing is true.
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

        [DefaultValue(""), ProtoMember(4, IsRequired=false, Name="tag", DataFormat=DataFormat.Default)]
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

        [DefaultValue(""), ProtoMember(5, IsRequired=false, Name="flag", DataFormat=DataFormat.Default)]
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

        /// <summary>
        /// Here info is text under tag 6, while the similar AllianceRkAc carries an unsigned number
        /// called info under tag 5. Code converting between the two cannot copy it directly.
        /// </summary>
        [DefaultValue(""), ProtoMember(6, IsRequired=false, Name="info", DataFormat=DataFormat.Default)]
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
    }
}
