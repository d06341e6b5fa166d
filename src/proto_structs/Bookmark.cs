/*
 * Carries one saved map bookmark as a protobuf-net message: a string id, an unsigned x and y
 * position, a numeric type, a category enum and three text strings under tags 1 to 8. The
 * serializer matches public properties by tag number, so the tags, not property names or order,
 * fix the wire layout. Fields left at their default values are not sent, and fields this class
 * does not know are kept in the extension object.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="Bookmark")]
    public class Bookmark : IExtensible
    {
        /// <summary>
        /// Each string starts as an empty string, matching its DefaultValue, so a message that
        /// leaves the field out reads back as an empty string rather than null.
        /// </summary>
        private string _id = "";
        private uint _x;
        private uint _y;
        private uint _type;
        private BookmarkCategory _category;
        private string _title = "";
        private string _desc = "";
        private string _tileInfo = "";
        private IExtension extensionObject;
        /// <summary>
        /// protobuf-net calls this through the interface: with createIfMissing true it allocates
        /// the extension store on first use, and with false it returns the current store, which
        /// stays null until something creates it.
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

        /// <summary>
        /// Coordinates are unsigned, so they run from 0 to 4294967295; as varints a value of 100
        /// takes one byte and 200 takes two.
        /// </summary>
        [DefaultValue(0L), ProtoMember(2, IsRequired=false, Name="x", DataFormat=DataFormat.TwosComplement)]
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

        [DefaultValue(0L), ProtoMember(3, IsRequired=false, Name="y", DataFormat=DataFormat.TwosComplement)]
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

        [DefaultValue(0L), ProtoMember(4, IsRequired=false, Name="type", DataFormat=DataFormat.TwosComplement)]
        public uint type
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

        /// <summary>
        /// The category enum is written as its underlying integer, so the wire carries the number,
        /// not the member name.
        /// </summary>
        [ProtoMember(5, IsRequired=false, Name="category", DataFormat=DataFormat.TwosComplement)]
        public BookmarkCategory category
        {
            get
            {
                return this._category;
            }
            set
            {
                this._category = value;
            }
        }

        [DefaultValue(""), ProtoMember(6, IsRequired=false, Name="title", DataFormat=DataFormat.Default)]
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

        [DefaultValue(""), ProtoMember(7, IsRequired=false, Name="desc", DataFormat=DataFormat.Default)]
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

        /// <summary>
        /// tileInfo is stored as an opaque string; this class does not parse or check it.
        /// </summary>
        [DefaultValue(""), ProtoMember(8, IsRequired=false, Name="tileInfo", DataFormat=DataFormat.Default)]
        public string tileInfo
        {
            get
            {
                return this._tileInfo;
            }
            set
            {
                this._tileInfo = value;
            }
        }
    }
}
