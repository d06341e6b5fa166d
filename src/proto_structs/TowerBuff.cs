/*
 * Holds three signed integer adjustments as a protobuf-net message, each required and tagged 1 to
 * 3.
 */
using ProtoBuf;
using System;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="TowerBuff")]
    public class TowerBuff : IExtensible
    {
        /// <summary>
        /// All three are ints with TwosComplement, which means plain varints rather than zigzag
        /// ones. A negative adjustment therefore encodes in ten bytes, while small positive ones
        /// take one or two.
        /// </summary>
        private int _increaseTowerRange;
        private int _decreaseTowerSpeed;
        private int _increaseTowerAttack;
        /// <summary>
        /// Stores unknown fields lazily. Extensible.GetExtensionObject allocates it only when asked
        /// to create one, so a message with no unknown fields carries no extension object.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=true, Name="increaseTowerRange", DataFormat=DataFormat.TwosComplement)]
        public int increaseTowerRange
        {
            get
            {
                return this._increaseTowerRange;
            }
            set
            {
                this._increaseTowerRange = value;
            }
        }

        [ProtoMember(2, IsRequired=true, Name="decreaseTowerSpeed", DataFormat=DataFormat.TwosComplement)]
        public int decreaseTowerSpeed
        {
            get
            {
                return this._decreaseTowerSpeed;
            }
            set
            {
                this._decreaseTowerSpeed = value;
            }
        }

        [ProtoMember(3, IsRequired=true, Name="increaseTowerAttack", DataFormat=DataFormat.TwosComplement)]
        public int increaseTowerAttack
        {
            get
            {
                return this._increaseTowerAttack;
            }
            set
            {
                this._increaseTowerAttack = value;
            }
        }
    }
}
