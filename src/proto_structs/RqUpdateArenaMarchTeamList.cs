/*
 * Request that sends a list of ArenaMarchTeam entries after the common header. protobuf-net writes
 * each entry as its own tag 2 record, in list order.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RqUpdateArenaMarchTeamList")]
    public class RqUpdateArenaMarchTeamList : IExtensible
    {
        private RqData _rqData;
        /// <summary>
        /// Created once and never replaced, so callers fill it through the getter. A list left
        /// empty writes no tag 2 at all.
        /// </summary>
        private readonly List<ArenaMarchTeam> _teamList = new List<ArenaMarchTeam>();
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=true, Name="rqData", DataFormat=DataFormat.Default)]
        public RqData rqData
        {
            get
            {
                return this._rqData;
            }
            set
            {
                this._rqData = value;
            }
        }

        /// <summary>
        /// With no setter, protobuf-net adds decoded teams to this existing list. Reading into an
        /// object that already holds teams therefore appends to it rather than replacing it.
        /// </summary>
        [ProtoMember(2, Name="teamList", DataFormat=DataFormat.Default)]
        public List<ArenaMarchTeam> teamList
        {
            get
            {
                return this._teamList;
            }
        }
    }
}
