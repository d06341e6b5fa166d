/*
 * Protobuf-net message holding two embedded messages, an RpData block and a single MarchTeam, as
 * fields 1 and 2.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpMarchTeamInfo")]
    public class RpMarchTeamInfo : IExtensible
    {
        private RpData _rpData;
        private MarchTeam _marchTeam;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue((string) null), ProtoMember(1, IsRequired=false, Name="rpData", DataFormat=DataFormat.Default)]
        public RpData rpData
        {
            get
            {
                return this._rpData;
            }
            set
            {
                this._rpData = value;
            }
        }

        /// <summary>
        /// A single MarchTeam rather than a list. Null is not written, and when field 2 is absent
        /// the property stays null, so readers must check it before use.
        /// </summary>
        [DefaultValue((string) null), ProtoMember(2, IsRequired=false, Name="marchTeam", DataFormat=DataFormat.Default)]
        public MarchTeam marchTeam
        {
            get
            {
                return this._marchTeam;
            }
            set
            {
                this._marchTeam = value;
            }
        }
    }
}
