/*
 * Holds a single jobId string in tag 1; an empty id equals the default and is left off the wire,
 * so an unset message encodes to no bytes.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="SpeedUpItemArgs")]
    public class SpeedUpItemArgs : IExtensible
    {
        private string _jobId = "";
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue(""), ProtoMember(1, IsRequired=false, Name="jobId", DataFormat=DataFormat.Default)]
        public string jobId
        {
            get
            {
                return this._jobId;
            }
            set
            {
                this._jobId = value;
            }
        }
    }
}
