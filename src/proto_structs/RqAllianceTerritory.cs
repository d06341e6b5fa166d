/*
 * Asks about one alliance territory by id. Here the RqData block is optional, while id at field 2
 * is required. Unknown fields are kept in extensionObject.
 */
namespace proto_structs {
    using System;
    using System.ComponentModel;

    using ProtoBuf;

    [Serializable, ProtoContract(Name = @"RqAllianceTerritory")]
    public class RqAllianceTerritory : IExtensible {
        private RqData _rqData;
        /// <summary>
        /// With IsRequired false and a null default, protobuf-net writes field 1 only when rqData
        /// has been set. Decoding a message without it leaves the property null.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"rqData", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public RqData rqData {
            get {
                return this._rqData;
            }
            set {
                this._rqData = value;
            }
        }

        private string _id;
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
