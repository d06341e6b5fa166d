/*
 * Describes one arena opponent as a protobuf-net message: a string id and name, a signed rank, an
 * unsigned level, a 64-bit power, an icon string and a camp enum under tags 1 to 7. Each field at
 * its declared default is omitted when written and restored to that default on read. Unknown
 * fields are preserved in the extension object. Some property names are capitalised and some are
 * not; in the binary form only the tag numbers count.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="ArenaOpponent")]
    public class ArenaOpponent : IExtensible
    {
        private string _id = "";
        private string _name = "";
        /// <summary>
        /// Capitalised names such as Rank, Level, Power and Icon must match the Name given in
        /// ProtoMember for schema output, but changing them does not affect the binary format.
        /// </summary>
        private int _Rank;
        private uint _Level;
        /// <summary>
        /// An unsigned 64-bit varint; 0 is the default and is not written.
        /// </summary>
        private ulong _Power;
        private string _Icon = "";
        /// <summary>
        /// The camp enum has no DefaultValue attribute, unlike every other member of this class.
        /// </summary>
        private CampType _camp;
        private IExtension extensionObject;
        /// <summary>
        /// Creates the unknown-field store only when asked.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue(""), ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.Default)]
        public string id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        [DefaultValue(""), ProtoMember(2, IsRequired=false, Name="name", DataFormat=DataFormat.Default)]
        public string name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        /// <summary>
        /// Signed, so a negative rank is allowed and takes ten bytes on the wire; 0 is omitted.
        /// </summary>
        [DefaultValue(0), ProtoMember(3, IsRequired=false, Name="Rank", DataFormat=DataFormat.TwosComplement)]
        public int Rank
        {
            get
            {
                return this._Rank;
            }
            set
            {
                this._Rank = value;
            }
        }

        [DefaultValue(0L), ProtoMember(4, IsRequired=false, Name="Level", DataFormat=DataFormat.TwosComplement)]
        public uint Level
        {
            get
            {
                return this._Level;
            }
            set
            {
                this._Level = value;
            }
        }

        [DefaultValue(0L), ProtoMember(5, IsRequired=false, Name="Power", DataFormat=DataFormat.TwosComplement)]
        public ulong Power
        {
            get
            {
                return this._Power;
            }
            set
            {
                this._Power = value;
            }
        }

        [DefaultValue(""), ProtoMember(6, IsRequired=false, Name="Icon", DataFormat=DataFormat.Default)]
        public string Icon
        {
            get
            {
                return this._Icon;
            }
            set
            {
                this._Icon = value;
            }
        }

        [ProtoMember(7, IsRequired=false, Name="camp", DataFormat=DataFormat.TwosComplement)]
        public CampType camp
        {
            get
            {
                return this._camp;
            }
            set
            {
                this._camp = value;
            }
        }
    }
}
