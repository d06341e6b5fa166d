/*
 * Holds one building as a protobuf-net message: an optional rpData header followed by required id,
 * level, slot and name fields. rpData is the only optional field, and because its DefaultValue is
 * null it is left out of the output whenever it is unset.
 */
using System;
using ProtoBuf;

namespace proto_structs
{
    #region User Defined Struct

    [Serializable, ProtoContract(Name = "Building")]
    public partial class Building : IExtensible
    {
        #region Standard Class Members
        private IExtension extensionObject;

        public Building()
        {
        }

        /// <summary>
        /// Returns the store for fields this class does not declare, creating it when
        /// createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion Standard Class Members

        #region User Member Field
        /// <summary>
        /// Null by default, so a plain Building carries no rpData; a read fills it only when field
        /// 1 is present.
        /// </summary>
        private RpData _rpData = null;
        private string _id;
        private uint _level;
        private uint _slot;
        private string _name;
        #endregion User Member Field

        #region User Member Property
        [ProtoMember(1, IsRequired = false, Name = "rpData", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(null)]
        public RpData rpData
        {
            get { return _rpData; }
            set { _rpData = value; }
        }

        /// <summary>
        /// id through name use field numbers 2 to 5 and are required, so level and slot are written
        /// even when they are 0.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = "id", DataFormat = DataFormat.Default)]
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }

        [ProtoMember(3, IsRequired = true, Name = "level", DataFormat = DataFormat.TwosComplement)]
        public uint level
        {
            get { return _level; }
            set { _level = value; }
        }

        [ProtoMember(4, IsRequired = true, Name = "slot", DataFormat = DataFormat.TwosComplement)]
        public uint slot
        {
            get { return _slot; }
            set { _slot = value; }
        }

        [ProtoMember(5, IsRequired = true, Name = "name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        #endregion User Member Property
    }

    #endregion User Defined Struct
}
