/*
 * Places one general, named by a string id, at a signed integer position as a two-field
 * protobuf-net message. ArenaMarchTeam holds a list of these. A "" gid or a 0 pos is left out of
 * the output.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="ArenaGeneral")]
    public class ArenaGeneral : IExtensible
    {
        private string _gid = "";
        /// <summary>
        /// A signed position written with TwosComplement; a negative value would take ten bytes,
        /// and 0 is not sent.
        /// </summary>
        private int _pos;
        private IExtension extensionObject;
        /// <summary>
        /// Stores any unrecognised fields for round-tripping.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue(""), ProtoMember(1, IsRequired=false, Name="gid", DataFormat=DataFormat.Default)]
        public string gid
        {
            get
            {
                return this._gid;
            }
            set
            {
                this._gid = value;
            }
        }

        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="pos", DataFormat=DataFormat.TwosComplement)]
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
    }
}
