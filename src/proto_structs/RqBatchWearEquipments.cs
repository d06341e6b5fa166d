/*
 * Sends several equipment ids in eqids together with the id gid, along with the common RqData
 * block. Unknown fields are kept in extensionObject.
 */
namespace proto_structs {
    using System;
    using System.Collections.Generic;

    using ProtoBuf;

    [Serializable, ProtoContract(Name = @"RqBatchWearEquipments")]
    public class RqBatchWearEquipments : IExtensible {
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

        /// <summary>
        /// The list is get-only and created up front, so callers add ids rather than replace the
        /// list, and decoding appends into it. Each id is written as its own field-2 entry,
        /// duplicates included, and an empty list writes nothing.
        /// </summary>
        private readonly List<string> _eqids = new List<string>();
        [ProtoMember(2, Name = @"eqids", DataFormat = DataFormat.Default)]
        public List<string> eqids {
            get {
                return this._eqids;
            }
        }

        private string _gid;
        [ProtoMember(3, IsRequired = true, Name = @"gid", DataFormat = DataFormat.Default)]
        public string gid {
            get {
                return this._gid;
            }
            set {
                this._gid = value;
            }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
