/*
 * Sends a string id with the common RqData block. Both fields are required at tags 1 and 2, and
 * extensionObject keeps any unknown fields so they are written back unchanged.
 */
namespace proto_structs {
    using System;

    using ProtoBuf;

    [Serializable, ProtoContract(Name = @"RqArenaBattleInfo")]
    public class RqArenaBattleInfo : IExtensible {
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
        /// Field 2 is length-delimited, so an id of any length fits. Because the field is required,
        /// an empty string still goes out as key 0x12 followed by length 0.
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
