/*
 * Wraps an ordered list of ArenaGeneral entries as a protobuf-net message with a single repeated
 * field, tag 1. The list is created with the object and exposed without a setter, so
 * deserialization appends into it.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="ArenaMarchTeam")]
    public class ArenaMarchTeam : IExtensible
    {
        /// <summary>
        /// Never null; reading into a reused instance adds to any generals already present.
        /// </summary>
        private readonly List<ArenaGeneral> _list = new List<ArenaGeneral>();
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // Keeps unrecognised fields for round-tripping.
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name="list", DataFormat=DataFormat.Default)]
        public List<ArenaGeneral> list
        {
            get
            {
                return this._list;
            }
        }
    }
}
