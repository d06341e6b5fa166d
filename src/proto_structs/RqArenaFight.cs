/*
 * Sends a player id in pid and a rank, wrapped with the common RqData block. All three fields are
 * required, and unknown fields go to extensionObject.
 */
namespace proto_structs {
    using System;

    using ProtoBuf;

    [Serializable, ProtoContract(Name = @"RqArenaFight")]
    public class RqArenaFight : IExtensible {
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

        private string _pid;
        [ProtoMember(2, IsRequired = true, Name = @"pid", DataFormat = DataFormat.Default)]
        public string pid {
            get {
                return this._pid;
            }
            set {
                this._pid = value;
            }
        }

        private int _rank;
        /// <summary>
        /// rank is a signed int sent as a plain (not zigzag) varint. Small positive ranks take one
        /// byte, but a negative one such as -1 expands to ten bytes on the wire.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"rank", DataFormat = DataFormat.TwosComplement)]
        public int rank {
            get {
                return this._rank;
            }
            set {
                this._rank = value;
            }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
