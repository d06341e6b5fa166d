/*
 * Records per-unit battle figures as a protobuf-net message: an int pos plus four long counters,
 * all required. BattleStatics holds lists of these for each side.
 */
using ProtoBuf;
using System;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="UnitStatics")]
    public class UnitStatics : IExtensible
    {
        /// <summary>
        /// pos is a 32-bit int while the other four fields are 64-bit longs, so the counters can
        /// exceed int range without overflow. All five use non-zigzag varints, so negative values
        /// cost ten bytes.
        /// </summary>
        private int _pos;
        private long _crit;
        private long _dodge;
        private long _damage;
        private long _takenDamage;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=true, Name="pos", DataFormat=DataFormat.TwosComplement)]
        public int pos
        {
            get
            {
                return this._pos;
            }
            set
            {
                this._pos = value;
            }
        }

        /// <summary>
        /// Tags 2 to 5 follow declaration order here, but readers match tag numbers. A new field
        /// must use a fresh tag; renumbering these breaks existing data.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="crit", DataFormat=DataFormat.TwosComplement)]
        public long crit
        {
            get
            {
                return this._crit;
            }
            set
            {
                this._crit = value;
            }
        }

        [ProtoMember(3, IsRequired=true, Name="dodge", DataFormat=DataFormat.TwosComplement)]
        public long dodge
        {
            get
            {
                return this._dodge;
            }
            set
            {
                this._dodge = value;
            }
        }

        [ProtoMember(4, IsRequired=true, Name="damage", DataFormat=DataFormat.TwosComplement)]
        public long damage
        {
            get
            {
                return this._damage;
            }
            set
            {
                this._damage = value;
            }
        }

        [ProtoMember(5, IsRequired=true, Name="takenDamage", DataFormat=DataFormat.TwosComplement)]
        public long takenDamage
        {
            get
            {
                return this._takenDamage;
            }
            set
            {
                this._takenDamage = value;
            }
        }
    }
}
