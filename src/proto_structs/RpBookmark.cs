/*
 * Pairs an optional RpData message with one Bookmark in a two-field protobuf-net message.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpBookmark")]
    public class RpBookmark : IExtensible
    {
        private RpData _rpData;
        /// <summary>
        /// Unlike rpData, bookmark is marked required, so the contract expects it on every message.
        /// rpData defaults to null and is left out when null.
        /// </summary>
        private Bookmark _bookmark;
        private IExtension extensionObject;
        /// <summary>
        /// GetExtensionObject keeps fields outside this contract, so a read, modify and write pass
        /// preserves them.
        /// </summary>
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

        [ProtoMember(2, IsRequired=true, Name="bookmark", DataFormat=DataFormat.Default)]
        public Bookmark bookmark
        {
            get
            {
                return this._bookmark;
            }
            set
            {
                this._bookmark = value;
            }
        }
    }
}
