/*
 * Describes a PvE boss on the map as a protobuf-net message: a signed boss id, an unsigned level
 * and x/y position, and two signed power values under tags 1 to 6. The class stores the numbers as
 * given; it does not keep currentPower within allPower or check any range.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="MapBossPve")]
    public class MapBossPve : IExtensible
    {
        private int _bossId;
        private uint _level;
        private uint _x;
        private uint _y;
        private int _allPower;
        private int _currentPower;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// bossId is signed; ids from 0 to 127 take one varint byte, while a negative id would be
        /// sign-extended and take ten.
        /// </summary>
        [DefaultValue(0), ProtoMember(1, IsRequired=false, Name="bossId", DataFormat=DataFormat.TwosComplement)]
        public int bossId
        {
            get
            {
                return this._bossId;
            }
            set
            {
                this._bossId = value;
            }
        }

        [DefaultValue(0L), ProtoMember(2, IsRequired=false, Name="level", DataFormat=DataFormat.TwosComplement)]
        public uint level
        {
            get
            {
                return this._level;
            }
            set
            {
                this._level = value;
            }
        }

        [DefaultValue(0L), ProtoMember(3, IsRequired=false, Name="x", DataFormat=DataFormat.TwosComplement)]
        public uint x
        {
            get
            {
                return this._x;
            }
            set
            {
                this._x = value;
            }
        }

        [DefaultValue(0L), ProtoMember(4, IsRequired=false, Name="y", DataFormat=DataFormat.TwosComplement)]
        public uint y
        {
            get
            {
                return this._y;
            }
            set
            {
                this._y = value;
            }
        }

        /// <summary>
        /// allPower and currentPower are independent ints; a caller working out a ratio such as 300
        /// of 1200, a quarter, has to handle allPower being zero, which is its default.
        /// </summary>
        [DefaultValue(0), ProtoMember(5, IsRequired=false, Name="allPower", DataFormat=DataFormat.TwosComplement)]
        public int allPower
        {
            get
            {
                return this._allPower;
            }
            set
            {
                this._allPower = value;
            }
        }

        [DefaultValue(0), ProtoMember(6, IsRequired=false, Name="currentPower", DataFormat=DataFormat.TwosComplement)]
        public int currentPower
        {
            get
            {
                return this._currentPower;
            }
            set
            {
                this._currentPower = value;
            }
        }
    }
}
