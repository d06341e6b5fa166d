/*
 * Sends the string id alongside the common RqData block. Both fields are required and written on
 * every serialization, and extensionObject keeps unknown fields.
 */
namespace proto_structs {
    using System;

    using ProtoBuf;

    [Serializable, ProtoContract(Name = @"RqApplyAlliance")]
    public class RqApplyAlliance : IExtensible {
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

        private string _id;
        /// <summary>
        /// Strings go out as length-prefixed UTF-8 under key 0x12; an id "ab" becomes 0x12 0x02
        /// 0x61 0x62.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"id", DataFormat = DataFormat.Default)]
        public string id {
            get {
                return this._id;
            }
            set {
                this._id = value;
            }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
