/*
 * Describes one dropped item as a protobuf-net message: its type, name, quantity, position, the
 * distributor's name and an optional recipient name. Fields 1 to 5 are required and always
 * written. Field 6 is optional and skipped when it equals its declared default, so a reader that
 * never sees it keeps the empty-string initial value.
 */
using System;
using ProtoBuf;

namespace proto_structs
{
    #region User Defined Struct

    [Serializable, ProtoContract(Name = "BossDropItem")]
    public partial class BossDropItem : IExtensible
    {
        #region Standard Class Members
        private IExtension extensionObject;

        public BossDropItem()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion Standard Class Members

        #region User Member Field
        private ItemType _type;
        private string _name;
        private uint _qty;
        private uint _pos;
        private string _distributorName;
        /// <summary>
        /// Starts as an empty string to match the DefaultValue on toPlayerName, so a message
        /// without field 6 reads back as empty, not null.
        /// </summary>
        private string _toPlayerName = string.Empty;
        #endregion User Member Field

        #region User Member Property
        /// <summary>
        /// The enum is written as a varint of its numeric value, so renumbering ItemType members
        /// changes what other readers decode.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = "type", DataFormat = DataFormat.TwosComplement)]
        public ItemType type
        {
            get { return _type; }
            set { _type = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = "name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [ProtoMember(3, IsRequired = true, Name = "qty", DataFormat = DataFormat.TwosComplement)]
        public uint qty
        {
            get { return _qty; }
            set { _qty = value; }
        }

        [ProtoMember(4, IsRequired = true, Name = "pos", DataFormat = DataFormat.TwosComplement)]
        public uint pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        [ProtoMember(5, IsRequired = true, Name = "distributorName", DataFormat = DataFormat.Default)]
        public string distributorName
        {
            get { return _distributorName; }
            set { _distributorName = value; }
        }

        /// <summary>
        /// With IsRequired false and DefaultValue "", an empty toPlayerName is left off the wire
        /// entirely.
        /// </summary>
        [ProtoMember(6, IsRequired = false, Name = "toPlayerName", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string toPlayerName
        {
            get { return _toPlayerName; }
            set { _toPlayerName = value; }
        }
        #endregion User Member Property
    }

    #endregion User Defined Struct
}
