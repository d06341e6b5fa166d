/*
 * Holds one announcement as a protobuf-net message: an unsigned id, title and content strings, and
 * an unsigned 64-bit creation time, under tags 1 to 4. Each field left at its default (0 or "") is
 * omitted when written and restored to that default when read. Unknown fields are retained in the
 * extension object.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="Announcement")]
    public class Announcement : IExtensible
    {
        /// <summary>
        /// Numeric id, unlike the string ids of AllianceRaidHistory and ArenaHistory; 0 is the
        /// unset value and is not sent.
        /// </summary>
        private uint _id;
        /// <summary>
        /// Both text fields start as "" to match DefaultValue(""), so neither is null after reading
        /// a message that omits them.
        /// </summary>
        private string _title = "";
        private string _content = "";
        /// <summary>
        /// Unsigned 64-bit and omitted when 0, so a 0 reads back the same as a missing timestamp.
        /// </summary>
        private ulong _createdAt;
        private IExtension extensionObject;
        /// <summary>
        /// Creates the unknown-field store only when createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue(0L), ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
        public uint id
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

        [DefaultValue(""), ProtoMember(2, IsRequired=false, Name="title", DataFormat=DataFormat.Default)]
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

        [DefaultValue(""), ProtoMember(3, IsRequired=false, Name="content", DataFormat=DataFormat.Default)]
        public string content
        {
            get
            {
                return this._content;
            }
            set
            {
                this._content = value;
            }
        }

        [DefaultValue(0L), ProtoMember(4, IsRequired=false, Name="createdAt", DataFormat=DataFormat.TwosComplement)]
        public ulong createdAt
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
    }
}
