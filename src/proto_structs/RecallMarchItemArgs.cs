/*
 * Carries one marchTeamId string as protobuf-net field 1. Unknown fields read from the wire are
 * held in the extension object and written back out.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RecallMarchItemArgs")]
    public class RecallMarchItemArgs : IExtensible
    {
        private string _marchTeamId = "";
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// An empty marchTeamId equals the declared default and is left off the wire.
        /// </summary>
        [DefaultValue(""), ProtoMember(1, IsRequired=false, Name="marchTeamId", DataFormat=DataFormat.Default)]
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
    }
}
