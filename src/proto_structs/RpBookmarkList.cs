/*
 * Pairs an optional RpData message with a repeated list of Bookmark messages for protobuf-net.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpBookmarkList")]
    public class RpBookmarkList : IExtensible
    {
        private RpData _rpData;
        /// <summary>
        /// The list is readonly with a getter only, so callers add or remove items in place and
        /// cannot assign a new list. Deserialization appends each tag 2 Bookmark to this instance
        /// in wire order, and an empty list produces no bytes for tag 2.
        /// </summary>
        private readonly List<Bookmark> _bookmarkList = new List<Bookmark>();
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

        [ProtoMember(2, Name="bookmarkList", DataFormat=DataFormat.Default)]
        public List<Bookmark> bookmarkList
        {
            get
            {
                return this._bookmarkList;
            }
        }
    }
}
