using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="AllianceDonateScore")]
    public class AllianceDonateScore : IExtensible
    {
        private uint _score;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue(0L), ProtoMember(1, IsRequired=false, Name="score", DataFormat=DataFormat.TwosComplement)]
        public uint score
        {
            get
            {
                return this._score;
            }
            set
            {
                this._score = value;
            }
        }
    }
}
