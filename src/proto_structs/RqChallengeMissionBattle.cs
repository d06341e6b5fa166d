/*
 * Carries a request to fight a challenge mission with one march team, as a protobuf-net message
 * with tags 1 to 3. The serializer reads and writes the public properties by their ProtoMember
 * tags. Any unknown fields met while reading are kept in the extension object.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RqChallengeMissionBattle")]
    public class RqChallengeMissionBattle : IExtensible
    {
        private RqData _rqData;
        private string _marchTeamId = "";
        private int _challengeMissionId;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// Marked required, so tag 1 is written even when the header holds its default.
        /// </summary>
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
        /// An empty string equals the declared default, so it is left out when writing and a
        /// missing tag 2 reads back as empty.
        /// </summary>
        [DefaultValue(""), ProtoMember(2, IsRequired=false, Name="marchTeamId", DataFormat=DataFormat.Default)]
        public string marchTeamId
        {
            get
            {
                return this._marchTeamId;
            }
            set
            {
                this._marchTeamId = value;
            }
        }

        /// <summary>
        /// TwosComplement writes a plain varint, so zero is skipped as the default and a negative
        /// id takes ten bytes on the wire.
        /// </summary>
        [DefaultValue(0), ProtoMember(3, IsRequired=false, Name="challengeMissionId", DataFormat=DataFormat.TwosComplement)]
        public int challengeMissionId
        {
            get
            {
                return this._challengeMissionId;
            }
            set
            {
                this._challengeMissionId = value;
            }
        }
    }
}
