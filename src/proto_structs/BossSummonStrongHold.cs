/*
 * Describes one monster position for a boss summon: monster id, hit points, x and y coordinates,
 * and a list of unit quantities. The four scalar fields are required. unitQty is a repeated field
 * that protobuf-net fills by adding to the list the object already owns.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto_structs
{
    #region User Defined Struct

    [Serializable, ProtoContract(Name = "BossSummonStrongHold")]
    public partial class BossSummonStrongHold : IExtensible
    {
        #region Standard Class Members
        private IExtension extensionObject;

        public BossSummonStrongHold()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion Standard Class Members

        #region User Member Field
        private string _monsterId;
        private uint _monsterHP;
        private uint _x;
        private uint _y;
        /// <summary>
        /// Readonly and created with the object, so unitQty is never null; callers change it with
        /// Add or Clear rather than replacing it.
        /// </summary>
        private readonly List<uint> _unitQty = new List<uint>();
        #endregion User Member Field

        #region User Member Property
        [ProtoMember(1, IsRequired = true, Name = "monsterId", DataFormat = DataFormat.Default)]
        public string monsterId
        {
            get { return _monsterId; }
            set { _monsterId = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = "monsterHP", DataFormat = DataFormat.TwosComplement)]
        public uint monsterHP
        {
            get { return _monsterHP; }
            set { _monsterHP = value; }
        }

        [ProtoMember(3, IsRequired = true, Name = "x", DataFormat = DataFormat.TwosComplement)]
        public uint x
        {
            get { return _x; }
            set { _x = value; }
        }

        [ProtoMember(4, IsRequired = true, Name = "y", DataFormat = DataFormat.TwosComplement)]
        public uint y
        {
            get { return _y; }
            set { _y = value; }
        }

        /// <summary>
        /// Not packed, so each element goes on the wire with its own field-5 tag; deserializing
        /// into an object that already has items appends rather than replaces.
        /// </summary>
        [ProtoMember(5, Name = "unitQty", DataFormat = DataFormat.TwosComplement)]
        public List<uint> unitQty
        {
            get { return _unitQty; }
        }
        #endregion User Member Property
    }

    #endregion User Defined Struct
}
