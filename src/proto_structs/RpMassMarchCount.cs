/*
 * Protobuf-net message carrying an RpData block and two unsigned counters, activeMassMarchCount
 * and passiveMassMarchCount, as fields 1 to 3. Unknown fields are held in the extension object.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpMassMarchCount")]
    public class RpMassMarchCount : IExtensible
    {
        private RpData _rpData;
        private uint _activeMassMarchCount;
        private uint _passiveMassMarchCount;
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

        /// <summary>
        /// The uint is written as a plain varint, so counts up to 127 fit in one byte. A zero count
        /// is not written.
        /// </summary>
        [DefaultValue(0L), ProtoMember(2, IsRequired=false, Name="activeMassMarchCount", DataFormat=DataFormat.TwosComplement)]
        public uint activeMassMarchCount
        {
            get
            {
                return this._activeMassMarchCount;
            }
            set
            {
                this._activeMassMarchCount = value;
            }
        }

        /// <summary>
        /// Kept separate from the active count under field 3; the class does not add the two or
        /// enforce any upper limit.
        /// </summary>
        [DefaultValue(0L), ProtoMember(3, IsRequired=false, Name="passiveMassMarchCount", DataFormat=DataFormat.TwosComplement)]
        public uint passiveMassMarchCount
        {
            get
            {
                return this._passiveMassMarchCount;
            }
            set
            {
                this._passiveMassMarchCount = value;
            }
        }
    }
}
