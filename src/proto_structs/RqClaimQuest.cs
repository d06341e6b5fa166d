/*
 * Request message that claims a quest by numeric id. It pairs the common RqData header at tag 1
 * with the quest id at tag 2, and both are required, so both are always written.
 */
using System;
using ProtoBuf;

namespace proto_structs
{
    [SerializableAttribute()]
    [ProtoContract(Name = @"RqClaimQuest")]
    public class RqClaimQuest : object, IExtensible
    {
        private RqData _rqData;
        private uint _id;
        private IExtension extensionObject;

        public RqClaimQuest() { }


        [ProtoMember(1, IsRequired = true, Name = @"rqData", DataFormat = DataFormat.Default)]
        public RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }

        /// <summary>
        /// The unsigned id is sent as a varint, so values below 128 fit in one byte.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
