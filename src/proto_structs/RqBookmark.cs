/*
 * Carries one map bookmark: its id, a category, x and y coordinates and a description, alongside
 * the common RqData block. All six fields are required, so each is written even when empty or
 * zero. extensionObject holds unknown fields for round trips.
 */
namespace proto_structs {
    using System;

    using ProtoBuf;

    [Serializable, ProtoContract(Name = @"RqBookmark")]
    public class RqBookmark : IExtensible {
        private RqData _rqData;
        [ProtoMember(1, IsRequired = true, Name = @"rqData", DataFormat = DataFormat.Default)]
        public RqData rqData {
            get {
                return this._rqData;
            }
            set {
                this._rqData = value;
            }
        }

        private string _bookmarkId;
        [ProtoMember(2, IsRequired = true, Name = @"bookmarkId", DataFormat = DataFormat.Default)]
        public string bookmarkId {
            get {
                return this._bookmarkId;
            }
            set {
                this._bookmarkId = value;
            }
        }

        private BookmarkCategory _category;
        /// <summary>
        /// The category travels as its integer value in a varint under key 0x18, so the numeric
        /// values of BookmarkCategory members must match on both ends.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"category", DataFormat = DataFormat.TwosComplement)]
        public BookmarkCategory category {
            get {
                return this._category;
            }
            set {
                this._category = value;
            }
        }

        private uint _x;
        /// <summary>
        /// x and y here are required, so a bookmark at 0,0 still sends key 0x20 followed by 0x00
        /// for x.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"x", DataFormat = DataFormat.TwosComplement)]
        public uint x {
            get {
                return this._x;
            }
            set {
                this._x = value;
            }
        }

        private uint _y;
        [ProtoMember(5, IsRequired = true, Name = @"y", DataFormat = DataFormat.TwosComplement)]
        public uint y {
            get {
                return this._y;
            }
            set {
                this._y = value;
            }
        }

        private string _desc;
        /// <summary>
        /// desc is length-prefixed UTF-8, so a description longer than 127 bytes needs a two-byte
        /// length.
        /// </summary>
        [ProtoMember(6, IsRequired = true, Name = @"desc", DataFormat = DataFormat.Default)]
        public string desc {
            get {
                return this._desc;
            }
            set {
                this._desc = value;
            }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
